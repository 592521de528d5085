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
		}

		internal long Position
		{
			get{return 0;}
			set{}
		}

		internal void Flush()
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

		private bool _disposed = false;

		/// <summary>
		/// The byte-array and stream overloads both return a long position, so a caller can hand it
		/// to BlobReaderBase.ReadBlob later.
		/// </summary>
		internal long WriteBlob(byte[] data, uint type, bool compressed)
		{return 0;}

		private void ReadWrite(System.IO.Stream istream, System.IO.BinaryWriter ostream)
		{}

		internal long WriteBlob(System.IO.Stream istream, uint type, bool compressed)
		{return 0;}
	}
}
