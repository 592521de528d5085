/*
 * Appends timestamped lines to a log file that defaults to gateway.log in the entry assembly's
 * directory and can be redirected through logFilePath.
 */
using System;
using System.IO;
using System.Reflection;

namespace FileMakerDataServices
{
    public class FileMakerLogger
    {
        private const string LOG_FILENAME = "gateway.log";

        private static string LogFilePath;

        // Remote calls run on several threads; one entry is appended at a time.
        private static readonly object LogLock = new object();

        public static string logFilePath
        {
            get
            {
                return LogFilePath;
            }
            set
            {
                LogFilePath = value;
            }
        }

        /// <summary>
        /// Runs once before the class is first used, so the default path is in place before any
        /// entry is written; a later set replaces it.
        /// </summary>
        static FileMakerLogger()
        {
            logFilePath = getApplicationPath() + "\\" + LOG_FILENAME;
        }

        private static string getApplicationPath()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        public static void logEntry(string pLine)
        {
            lock (LogLock)
            {
                // Each entry is the local time, a tab, the given text and a newline.
                File.AppendAllText(logFilePath, DateTime.Now.ToString() + "\t" + pLine + Environment.NewLine);
            }
        }
    }
}
