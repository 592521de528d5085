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
			m_fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
			m_rdr = new BinaryReader(m_fs);
		}

		internal void Close()
		{
			if (m_rdr != null)
			{
				m_rdr.Close();
				m_rdr = null;
				m_fs = null;
			}
		}

		#region IDisposable
		public void Dispose()
		{
			InternalDispose(true);
		}

		private void InternalDispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					GC.SuppressFinalize(this);
					Close();
				}
				_disposed = true;
			}
		}
		#endregion

		#region Internal Methods / Properties
		/// <summary>
		/// The offset is a file position held as a long, the same type that
		/// BlobWriterBase.WriteBlob returns.
		/// </summary>
		// A block with no data gives null; a compressed block comes back decompressed.
		internal byte[] ReadBlob(long offset)
		{
			m_fs.Position = offset;
			int length = m_rdr.ReadInt32();
			if (length - 8 < 1)
				return null;
			uint type = m_rdr.ReadUInt32();
			if ((type & 0x80000000) != 0)
			{
				m_rdr.ReadInt32();
				return Compression.Decompress(m_rdr.ReadBytes(length - 4 - 4 - 4));
			}
            return m_rdr.ReadBytes(length - 4 - 4);
        }
        internal long Position
		{
			get{ return m_fs.Position; }
			set{ m_fs.Position = value; }
		}
		#endregion
	}
}
