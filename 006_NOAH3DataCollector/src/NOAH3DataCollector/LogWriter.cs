using System;
using System.IO;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for LogWriter.
	/// </summary>
	internal class LogWriter : IDisposable
	{
		/// <summary>
		/// Close and Dispose both end use of this writer, so no WriteLine may follow either.
		/// </summary>
		private StreamWriter wr;
		internal LogWriter()
		{}

		internal void Close()
		{}	
	
		internal void WriteLine(string message)
		{
		}
	
		#region IDisposable Members

		public void Dispose()
		{
        }

        #endregion
    }
}
