/*
 * Appends one line per call to a single log file shared by the whole program; each Add opens,
 * writes and closes the file under one lock, so lines from several threads never interleave.
 */
using System;
using System.IO;

namespace it.dratefen.logger
{
    public enum LogLevel
    {
        DEBUG,
        INFO,
        ERROR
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
                // Local time, level name, message, then a space and the exception's full ToString
                // text when one is given.
                File.AppendAllText(FileName, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}{4}",
                    DateTime.Now, level, message, ex == null ? "" : " " + ex, Environment.NewLine));
            }
        }
    }
}
