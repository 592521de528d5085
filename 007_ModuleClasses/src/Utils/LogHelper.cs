/*
 * Logging setup built on log4net. LOG is the shared logger that other classes write to. initialize
 * points the appender named FileAppender at a fixed file under the common application data folder,
 * then raises the repository threshold to Warn, so Debug and Info calls on LOG are dropped from
 * then on. It only changes an appender that already exists in the repository; if there is none,
 * the file path stays unset.
 */
using log4net;
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using log4net.Appender;

namespace Module.Classes.Utils {
    /// <summary>
    /// Class for logging.
    /// </summary>
    public class LogHelper {
        public static readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly string LOG_FILE_NAME = "Synergy.log";

        public static void initialize() {
            changeLogFileName("FileAppender", getLogFilePath());
            log4net.LogManager.GetRepository().Threshold = log4net.Core.Level.Warn;
        }

        public static string getApplicationDir()
        {
            string assemblyLocation = System.Reflection.Assembly.GetEntryAssembly().Location;
            // Keeps the entry assembly's directory with its trailing backslash, then replaces a
            // \bin\Debug segment so that a debug build resolves to the project folder.
            string _returnValue = assemblyLocation.Substring(0, assemblyLocation.LastIndexOf("\\") + 1);
            if (_returnValue.IndexOf("\\bin\\Debug") >= 0) {
                _returnValue = _returnValue.Replace("\\bin\\Debug", "\\");
            }
            return _returnValue;
        }

        public static string getLogFilePath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + 
                "\\SelveRen\\" + LOG_FILE_NAME;
        }

        /// <summary>
        /// Only the first appender that has this name and is a FileAppender is changed, and
        /// ActivateOptions reopens it on the new file. Returns false when nothing matches, a result
        /// that initialize ignores.
        /// </summary>
        private static bool changeLogFileName(string AppenderName, string NewFilename)
        {
            foreach (log4net.Appender.IAppender tAppender in log4net.LogManager.GetRepository().GetAppenders())
            {
                if (tAppender.Name.CompareTo(AppenderName) == 0 && tAppender is log4net.Appender.FileAppender)
                {
                    log4net.Appender.FileAppender tFileAppender = (log4net.Appender.FileAppender)tAppender;
                    tFileAppender.File = NewFilename;
                    tFileAppender.ActivateOptions();
                    return true;
                }
            }

            return false;
        }
    }
}
