/*
 * Appends timestamped lines to a log file in the application's base directory. Each instance opens
 * the file for appending and flushes every line, so short-lived instances in using blocks write
 * their lines at once.
 */
using System;
using System.IO;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for LogWriter.
	/// </summary>
	internal class LogWriter : IDisposable
	{
		private StreamWriter wr;
		/// <summary>
		/// Form1 also shows this path to the user in its error message.
		/// </summary>
		internal static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NOAH3DataCollector.log");

		// Appends to LogFile beside the program.
		internal LogWriter()
		{
			wr = new StreamWriter(LogFile, true);
			wr.AutoFlush = true;
		}

		internal void Close()
		{
			wr.Close();
		}	
	
		internal void WriteLine(string message)
		{
			wr.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message);
		}
	
		#region IDisposable Members

		public void Dispose()
		{
			Close();
        }

        #endregion
    }
}
