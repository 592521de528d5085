using System;
using System.IO;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for BlobWritterBase.
	/// </summary>
	internal class BlobWriterBase : IDisposable
	{
		private FileStream m_fs;
		private BinaryWriter m_wrt;
		internal BlobWriterBase(string filename)
		{
			m_fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);
			m_wrt = new BinaryWriter(m_fs);
		}

		internal long Position
		{
			get{return m_fs.Position;}
			set{m_wrt.Flush(); m_fs.Position = value;}
		}

		internal void Flush()
		{
			m_wrt.Flush();
		}

		internal void Close()
		{
			if (m_wrt != null)
			{
				m_wrt.Close();
				m_wrt = null;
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

		private bool _disposed = false;

		/// <summary>
		/// The byte-array and stream overloads both return a long position, so a caller can hand it
		/// to BlobReaderBase.ReadBlob later.
		/// </summary>
		// Block layout as 001's BlobReader reads it: a 4-byte length counting the whole block, a
		// 4-byte type whose top bit marks compression, for compressed blocks the 4-byte
		// uncompressed length, then the data. Empty data is never compressed.
		internal long WriteBlob(byte[] data, uint type, bool compressed)
		{
			long offset = m_fs.Position;
			if (compressed && data.Length > 0)
			{
				byte[] packed = Compression.Compress(data);
				m_wrt.Write(4 + 4 + 4 + packed.Length);
				m_wrt.Write(type | 0x80000000);
				m_wrt.Write(data.Length);
				m_wrt.Write(packed);
			}
			else
			{
				m_wrt.Write(4 + 4 + data.Length);
				m_wrt.Write(type);
				m_wrt.Write(data);
			}
			return offset;
		}

		private void ReadWrite(System.IO.Stream istream, System.IO.BinaryWriter ostream)
		{
			byte[] buffer = new byte[0x10000];
			int read;
			while ((read = istream.Read(buffer, 0, buffer.Length)) > 0)
				ostream.Write(buffer, 0, read);
		}

		/// <summary>
		/// Writes the rest of istream as one block; the length fields are filled in once the data
		/// is written.
		/// </summary>
		internal long WriteBlob(System.IO.Stream istream, uint type, bool compressed)
		{
			long offset = m_fs.Position;
			long dataLength = istream.Length - istream.Position;
			compressed = compressed && dataLength > 0;
			m_wrt.Write(0);
			m_wrt.Write(compressed ? type | 0x80000000 : type);
			if (compressed)
			{
				m_wrt.Write((int)dataLength);
				m_wrt.Flush();
				Compression.Compress(istream, m_fs);
			}
			else
			{
				ReadWrite(istream, m_wrt);
			}
			m_wrt.Flush();
			long end = m_fs.Position;
			m_fs.Position = offset;
			m_wrt.Write((int)(end - offset));
			m_wrt.Flush();
			m_fs.Position = end;
			return offset;
		}
	}
}
