/*
 * Records a message and its exception in the shared log at ERROR level.
 */
using System;
using it.dratefen.logger;

namespace vpn_center_client
{
    static class Logging
    {
        public static void Dump(string message, Exception ex)
        {
            Logger.Add(LogLevel.ERROR, message, ex);
        }
    }
}
