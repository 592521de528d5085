/*
 * Chooses one compression method per process and routes both byte-array and stream compression
 * through it. The first read of ZipType runs DetectCompressionMethod, which sets the shared static
 * m_ZipType to ICSharpLib when the SharpZipLib assembly loads and to GZip otherwise; later reads
 * reuse that value. Compress and Decompress each switch on the value, and their GZip byte-array
 * cases wrap the arrays in MemoryStreams and call the stream forms. The zlib and GZip formats
 * differ, so data can be read back only under the method that wrote it.
 */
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
		internal enum ZipCompressionAssembly
		{
			NotInitialized,
			None,
			Java,
			ICSharpLib,
			GZip
		}

		/// <summary>
		/// Shared by every caller in the process; it stays NotInitialized only until ZipType is
		/// first read.
		/// </summary>
		private static ZipCompressionAssembly m_ZipType=ZipCompressionAssembly.NotInitialized;
		internal static ZipCompressionAssembly ZipType
		{
			get
			{
				DetectCompressionMethod();
				return m_ZipType;
			}
		}
		/// <summary>
		/// Detection as written always ends with ICSharpLib or GZip, so this is true once detection
		/// has run.
		/// </summary>
		internal static bool CanCompress
		{
			get
			{
				return ZipType != ZipCompressionAssembly.None;
			}
		}

		/// <summary>
		/// Picks SharpZipLib when its assembly loads, else the framework's GZip; runs once.
		/// </summary>
		internal static void DetectCompressionMethod()
		{
			if (m_ZipType != ZipCompressionAssembly.NotInitialized) return;
			try
			{
				if (AssemblyLoader("ICSharpCode.SharpZipLib") != null)
					m_ZipType = ZipCompressionAssembly.ICSharpLib;
			}
			catch (System.Exception ex)
			{
				// An exception other than a missing file ends up here; it is traced and leaves the
				// value NotInitialized, so the fallback below picks GZip.
				System.Diagnostics.Trace.WriteLine(ex);
			}
			if (m_ZipType == ZipCompressionAssembly.NotInitialized)
				m_ZipType = ZipCompressionAssembly.GZip;
		}		

		private static System.Reflection.Assembly AssemblyLoader(string LoadedAssemblyName)
		{
			try
			{
				// Assembly.Load takes a display name, so the assembly is found by the normal
				// binding rules rather than by a file path.
				System.Reflection.Assembly LoadedAssembly = System.Reflection.Assembly.Load(LoadedAssemblyName);
				System.Diagnostics.Trace.WriteLine(string.Format("Loaded {0} from {1}", LoadedAssembly.FullName, LoadedAssembly.Location));
				return LoadedAssembly;
			}
			catch (FileNotFoundException)
			{
				// Only FileNotFoundException is caught here; any other load error goes to
				// DetectCompressionMethod, which traces it.
				System.Diagnostics.Trace.WriteLine("EXCEPTION: Cannot load assembly " + LoadedAssemblyName);
			}
			return null;
		}

		internal static byte[] Compress(byte[] s)
		{
			switch (ZipType)
			{
				case ZipCompressionAssembly.ICSharpLib:
					return CompressWithSharpZipLib(s);
				case ZipCompressionAssembly.GZip:
					MemoryStream ms = new MemoryStream();
					// The array is wrapped in a MemoryStream and sent through the stream form's
					// GZip path.
					Compress(new MemoryStream(s), ms);
					return ms.ToArray();
				// Reached only for None or NotInitialized; the bytes are returned unchanged.
				default:
					return s;
			}
		}

		internal static byte[] Decompress(byte[] s)
		{
			switch (ZipType)
			{
				case ZipCompressionAssembly.ICSharpLib:
					return DecompressWithSharpZipLib(s);
				case ZipCompressionAssembly.GZip:
					MemoryStream ms = new MemoryStream();
					Decompress(new MemoryStream(s), ms);
					return ms.ToArray();
				default:
					return s;
			}
		}

		internal static void Compress(Stream instream, Stream ostream)
		{
			switch (ZipType)
			{
				case ZipCompressionAssembly.ICSharpLib:
					CompressWithSharpZipLib(instream, ostream);
					break;
				case ZipCompressionAssembly.GZip:
					// leaveOpen is true so ostream survives the GZipStream. Disposing the
					// GZipStream writes the final GZip block, so ostream is complete only once the
					// using ends.
					using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(ostream, System.IO.Compression.CompressionMode.Compress, true))
						instream.CopyTo(gz);
					break;
				default:
					instream.CopyTo(ostream);
					break;
			}
		}

		internal static void Decompress(Stream instream, Stream ostream)
		{
			switch (ZipType)
			{
				case ZipCompressionAssembly.ICSharpLib:
					DecompressWithSharpZipLib(instream, ostream);
					break;
				case ZipCompressionAssembly.GZip:
					// leaveOpen is true, so instream stays open after the GZipStream is disposed.
					using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(instream, System.IO.Compression.CompressionMode.Decompress, true))
						gz.CopyTo(ostream);
					break;
				default:
					instream.CopyTo(ostream);
					break;
			}
		}	

		private static byte[] DecompressWithSharpZipLib(byte[] s)
		{
			// Null or empty input is returned as it is, so an empty array stays empty instead of
			// becoming an empty zlib stream.
			if (s == null || s.Length == 0)
				return s;
			MemoryStream ms = new MemoryStream();
			DecompressWithSharpZipLib(new MemoryStream(s), ms);
			return ms.ToArray();
		}	

		private static byte[] CompressWithSharpZipLib(byte[] s)
		{
			if (s == null || s.Length == 0)
				return s;
			MemoryStream ms = new MemoryStream();
			CompressWithSharpZipLib(new MemoryStream(s), ms);
			return ms.ToArray();
        }

		/// <summary>
		/// Zlib inflate and deflate (the library's default level), the same data the byte-array
		/// forms give; ostream and instream stay open.
		/// </summary>
		private static void DecompressWithSharpZipLib(Stream instream, Stream ostream)
		{
			using (ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream zin = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(instream))
			{
				// IsStreamOwner is false, so disposing zin leaves instream open.
				zin.IsStreamOwner = false;
				zin.CopyTo(ostream);
			}
		}	

		private static void CompressWithSharpZipLib(Stream instream, Stream ostream)
		{
			// Deflater(-1) asks for the library's default level. Disposing zout finishes the
			// deflate stream, and IsStreamOwner being false keeps ostream open.
			using (ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream zout = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(ostream, new ICSharpCode.SharpZipLib.Zip.Compression.Deflater(-1)))
			{
				zout.IsStreamOwner = false;
				instream.CopyTo(zout);
			}
		}	
	}
}
