using System;
using System.IO;

namespace it.dratefen.logger
{
    /// <summary>
    /// The files use more than one spelling of each level: the aliases share its value.
    /// </summary>
    public enum LogLevel
    {
        DEBUG, L_DEBUG = DEBUG,
        INFO, Informational = INFO,
        ERROR, L_ERROR = ERROR, ERR = ERROR
    }

    /// <summary>
    /// Appends timestamped lines to one log file in the temporary folder.
    /// </summary>
    public static class Logger
    {
        public static readonly string FileName = Path.Combine(Path.GetTempPath(), "vpn_center_client.log");
        static readonly object _lock = new object();

        public static void Add(LogLevel level, string message)
        {
            Add(level, message, null);
        }

        public static void Add(LogLevel level, string message, Exception ex)
        {
            lock (_lock)
            {
                File.AppendAllText(FileName, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}{4}",
                    DateTime.Now, level, message, ex == null ? "" : " " + ex, Environment.NewLine));
            }
        }
    }
}
