using System;
using System.IO;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Reads blobs back from a single file, so a blob is found by its position in that file.
	/// </summary>
	internal class BlobReaderBase : IDisposable
	{
		private FileStream m_fs;
		private BinaryReader m_rdr;
		private bool _disposed = false;
		internal BlobReaderBase(string filename)
		{
		}

		internal void Close()
		{
		}

		#region IDisposable
		public void Dispose()
		{
		}

		private void InternalDispose(bool disposing)
		{
		}
		#endregion

		#region Internal Methods / Properties
		/// <summary>
		/// The offset is a file position held as a long, the same type that
		/// BlobWriterBase.WriteBlob returns.
		/// </summary>
		internal byte[] ReadBlob(long offset)
		{
            return null;
        }
        internal long Position
		{
			get{ return 0; }
			set{}
		}
		#endregion
	}
}
