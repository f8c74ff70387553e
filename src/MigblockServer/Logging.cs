using System;
using System.IO;

namespace MigblockServer
{
    /// <summary>
    /// Writes timestamped lines to the console and, once StartNewLog has run, to this run's log
    /// file in the current folder.
    /// </summary>
    public static class Logging
    {
        private static readonly object writeLock = new object();
        private static StreamWriter logFile;

        public static void StartNewLog()
        {
            lock (writeLock)
            {
                logFile?.Dispose();
                logFile = new StreamWriter("log_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".txt") { AutoFlush = true };
            }
        }

        public static void Log(string tag, string message)
        {
            Log("[" + tag + "] " + message);
        }

        public static void Log(string message)
        {
            string line = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " + message;
            lock (writeLock)
            {
                Console.WriteLine(line);
                logFile?.WriteLine(line);
            }
        }
    }
}
