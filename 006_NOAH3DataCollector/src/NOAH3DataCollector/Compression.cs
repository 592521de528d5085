using System.Data.SqlClient;
using System.IO;
using Registry;

using Microsoft.Win32;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for Compression.
	/// </summary>
	internal class Compression
	{
		/// <summary>
		/// NotInitialized comes first, so the field below starts there until
		/// DetectCompressionMethod picks a method.
		/// </summary>
		internal enum ZipCompressionAssembly
		{
			NotInitialized,
			None,
			Java,
			ICSharpLib,
			GZip
		}

		private static ZipCompressionAssembly m_ZipType=ZipCompressionAssembly.NotInitialized;
		internal static ZipCompressionAssembly ZipType
		{
			get{return ZipCompressionAssembly.NotInitialized;}
		}
		internal static bool CanCompress
		{
			get
			{
				return true;
			}
		}

		internal static void DetectCompressionMethod()
		{}		

		private static System.Reflection.Assembly AssemblyLoader(string LoadedAssemblyName)
		{
			return null;
		}

		internal static byte[] Compress(byte[] s)
		{
			return null;
		}

		internal static byte[] Decompress(byte[] s)
		{
			return null;
		}

		/// <summary>
		/// Data written by Compress must be read back with Decompress using the same ZipType.
		/// </summary>
		internal static void Compress(Stream instream, Stream ostream)
		{
		}

		internal static void Decompress(Stream instream, Stream ostream)
		{
		}	

		private static byte[] DecompressWithSharpZipLib(byte[] s)
		{
			return null;
		}	

		private static byte[] CompressWithSharpZipLib(byte[] s)
		{
            return null;
        }

		private static void DecompressWithSharpZipLib(Stream instream, Stream ostream)
		{
		}	

		private static void CompressWithSharpZipLib(Stream instream, Stream ostream)
		{
		}	
	}
}
