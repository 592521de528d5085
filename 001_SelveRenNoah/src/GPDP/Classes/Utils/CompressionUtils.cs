/*
 * Picks a compression back end once per process and routes Compress and Decompress through it.
 * DetectCompressionMethod runs lazily from ZipType, Compress and Decompress. It tries to load the
 * SharpZipLib assembly by name, choosing ICSharpLib on success and the built-in GZipStream
 * otherwise. The choice lives in the static m_ZipType and is not revisited. The two back ends
 * write different formats (SharpZipLib's Deflater stream versus a GZip stream), so data compressed
 * under one choice cannot be decompressed by the other. Password decompression reads a zip archive
 * and is reachable only when SharpZipLib loaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace SelveRen.Noah.GPDP.Classes.Utils
{
    public class CompressionUtils
    {
        public enum ZipCompressionAssembly
        {
            NotInitialized,		//Initialization startup state
            None,		        //There is no compression or decompression routines
            Java,		        //Java routines (not available)
            ICSharpLib,		    //IC# Lib from http://icsharpcode.net/OpenSource/SharpZipLib/
            GZip,               //Native .NET library
        }

        /// <summary>
        /// Starts as NotInitialized (enum value 0), which is what makes the first call run
        /// detection.
        /// </summary>
        private static ZipCompressionAssembly m_ZipType;

        public static ZipCompressionAssembly ZipType
        {
            get
            {
                DetectCompressionMethod();
                return CompressionUtils.m_ZipType;
            }
        }

        /// <summary>
        /// Detect and initialize m_ZipType to one of the available routines
        /// </summary>
        public static void DetectCompressionMethod()
        {
            // Once set, detection is skipped, so the assembly probe happens at most once.
            if (m_ZipType != ZipCompressionAssembly.NotInitialized) return;
            // IC# Lib Test
            try
            {
                // None is set before the probe and stays None when the load returns null or
                // throws; the GZip fallback below then takes its place.
                m_ZipType = ZipCompressionAssembly.None;
                // AssemblyLoader catches only FileNotFoundException. Other load failures reach the
                // catch below, which traces them and leaves None.
                var AsmNew = AssemblyLoader("ICSharpCode.SharpZipLib");
                if (AsmNew != null)
                {
                    m_ZipType = ZipCompressionAssembly.ICSharpLib;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            // Detection therefore only ever ends at ICSharpLib or GZip.
            if (m_ZipType == ZipCompressionAssembly.None)
            {
                m_ZipType = ZipCompressionAssembly.GZip;
            }
        }

        /// <summary>
        /// Loads an assembly by simple name and traces its identity and location. It returns null
        /// only when the file is not found; other exceptions propagate to the caller.
        /// </summary>
        private static Assembly AssemblyLoader(string LoadedAssemblyName)
        {
            Assembly LoadedAssembly;

            try
            {
                Trace.WriteLine(string.Format("Loading Assembly {0}",
                  LoadedAssemblyName));


                // Load assembly 
                LoadedAssembly = Assembly.Load(LoadedAssemblyName);

                // Test if Loaded
                Trace.WriteLine(string.Format("Full Name: {0}",
                  LoadedAssembly.FullName));

                Trace.WriteLine(string.Format("Location: {0}",
                  LoadedAssembly.Location));

                Trace.WriteLine(string.Format("Code Base: {0}",
                  LoadedAssembly.CodeBase));

                Trace.WriteLine(string.Format("Escaped Code Base: {0}",
                  LoadedAssembly.EscapedCodeBase));

                Trace.WriteLine(string.Format("Loaded from GAC: {0}",
                  LoadedAssembly.GlobalAssemblyCache));
                return LoadedAssembly;
            }
            catch (System.IO.FileNotFoundException)
            {
                Trace.WriteLine(string.Format("EXCEPTION: Cannot load assembly." ));
            }
            return null;
        }
        /// <summary>
        /// Behavior on null or empty input depends on the back end. SharpZipLib returns null or
        /// empty input unchanged, while the GZip path throws on null and turns an empty array into
        /// a GZip header and trailer.
        /// </summary>
        public static byte[] Compress(byte[] s)
        {
            DetectCompressionMethod();
            switch (m_ZipType)
            {
                case ZipCompressionAssembly.Java:
                    return CompressWithJava(s);

                case ZipCompressionAssembly.ICSharpLib:
                    return CompressWithSharpZipLib(s);
                case ZipCompressionAssembly.GZip:
                    return CompressWithGZipLib(s);
                default:
                    return s;
            }
        }

        /// <summary>
        /// On the GZip path the password is ignored. A null return can come from the default
        /// branch, or from the GZip path when the input is not valid GZip data.
        /// </summary>
        public static byte[] Decompress(byte[] s, string password = null)
        {
            DetectCompressionMethod();
            switch (m_ZipType)
            {
                case ZipCompressionAssembly.Java:
                    return DecompressWithJava(s);
                case ZipCompressionAssembly.ICSharpLib:
                    // A null or empty password means plain inflate of a deflate stream. Any other
                    // password means the input is treated as a password-protected zip archive.
                    if (string.IsNullOrEmpty(password))
                    {
                        return DecompressWithSharpZipLib(s);
                    }
                    else
                    {
                        return DecompressWithSharpZipLibWithPassword(s, password);
                    }
                case ZipCompressionAssembly.GZip:
                    return DecompressWithGZipLib(s);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Casts reinterpret the bits, so byte 200 becomes sbyte -56, and ToByteArray turns -56
        /// back into 200.
        /// </summary>
        private static sbyte[] ToSbyteArray(byte[] inp)
        {
            var res = new sbyte[inp.Length];
            for (int i=0;i<inp.Length;i++)
            {
                res[i] = (sbyte)inp[i];
            }
            return res;
        }
        private static byte[] ToByteArray(sbyte[] inp)
        {
            var res = new byte[inp.Length];
            for (int i = 0; i < inp.Length; i++)
            {
                res[i] = (byte)inp[i];
            }
            return res;
        }
        private static byte[] DecompressWithJava(byte[] s)
        {
            return null;
         }
        private static byte[] CompressWithJava(byte[] s)
        {
            return null;
        }

        /// <summary>
        /// Writes one zip entry named "Data" at level 9 with 256-bit AES, using the given password.
        /// IsStreamOwner = false lets Close finish the archive without closing OutMemoryStream.
        /// </summary>
        private static byte[] CompressWithSharpZipLibWithPassword(byte[] s, string password)
        {
            MemoryStream OutMemoryStream = new MemoryStream();

            using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream Zipper = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(OutMemoryStream))
            {
                Zipper.Password = password;
                Zipper.SetLevel(9); // 0-best speed, 9-best compression

                ICSharpCode.SharpZipLib.Zip.ZipEntry ZipEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("Data");
                ZipEntry.DateTime = DateTime.Now;
                ZipEntry.AESKeySize = 256;

                Zipper.PutNextEntry(ZipEntry);

                Zipper.Write(s, 0, s.Length);

                Zipper.CloseEntry();
                Zipper.IsStreamOwner = false;
                Zipper.Close();
            }
            OutMemoryStream.Position = 0;
            return OutMemoryStream.ToArray();
        }

        /// <summary>
        /// Concatenates the contents of every file entry in archive order into one array and skips
        /// directory entries. A wrong password surfaces as an exception from GetInputStream.
        /// </summary>
        private static byte[] DecompressWithSharpZipLibWithPassword(byte[] s, string password)
        {
            using (MemoryStream InMemoryStream = new MemoryStream(s))
            {
                using (MemoryStream OutMemoryStream = new MemoryStream())
                {
                    var Zipper = new ICSharpCode.SharpZipLib.Zip.ZipFile(InMemoryStream);
                    Zipper.Password = password;

                    foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in Zipper)
                    {
                        if (entry.IsFile)
                        {
                            Zipper.GetInputStream(entry).CopyTo(OutMemoryStream);
                        }
                    }
                    return OutMemoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Inflates in 1024-byte chunks until the stream end. For a 3000-byte result, the loop
        /// writes 1024, 1024 and 952 bytes before IsFinished is true. The break on a zero-size
        /// chunk stops the loop when input runs out before the end marker, which returns whatever
        /// was inflated so far.
        /// </summary>
        private static byte[] DecompressWithSharpZipLib(byte[] s)
        {
            if (s == null || s.Length == 0)
                return s;

            using (var memory = new MemoryStream())
            {
                var Zipper = new ICSharpCode.SharpZipLib.Zip.Compression.Inflater();

                Zipper.SetInput(s);

                byte[] writeData = new byte[1024];
                while (!Zipper.IsFinished)
                {
                    int size = Zipper.Inflate(writeData);
                    memory.Write(writeData, 0, size);
                    if (size == 0)
                        break;
                }

                return memory.ToArray();
            }
        }

        /// <summary>
        /// Deflater(-1) uses the default level. Finish must come before the loop: it marks the
        /// input complete so Deflate can emit the final block and IsFinished can become true.
        /// Without it the loop would stop at the first zero-size chunk with an unterminated stream.
        /// </summary>
        private static byte[] CompressWithSharpZipLib(byte[] s)
        {
            if (s == null || s.Length == 0)
                return s;

            using (var memory = new MemoryStream())
            {
                var Zipper = new ICSharpCode.SharpZipLib.Zip.Compression.Deflater(-1);
                
                Zipper.SetInput(s);
                Zipper.Finish();
                byte[] writeData = new byte[1024];
                while (!Zipper.IsFinished)
                {
                    int size = Zipper.Deflate(writeData);
                    memory.Write(writeData, 0, size);
                    if (size == 0)
                        break;
                }
               
                return memory.ToArray();
            }
        }

        /// <summary>
        /// The inner using must close before reading msi. Disposing the GZipStream writes the final
        /// block and trailer, and leaveOpen true keeps msi usable for the rewind and read that
        /// follow.
        /// </summary>
        private static byte[] CompressWithGZipLib(byte[] bytes)
        {            
            using (var msi = new MemoryStream())
            {
                using (var mso = new GZipStream(msi, CompressionMode.Compress
                    , true))
                {
                    mso.Write(bytes, 0, bytes.Length);
                }
                msi.Position = 0;

                return ToByteArray(msi);
            }
        }
        /// <summary>
        /// Input is copied into msi and rewound before the first read. GZipStream only reads from
        /// msi once ToByteArray calls Read, so setting Position after constructing it still works.
        /// </summary>
        private static byte[] DecompressWithGZipLib (byte[] bytes)
        {
            using (var msi = new MemoryStream())
            {
                msi.Write(bytes, 0, bytes.Length);
                using (var mso = new GZipStream(msi, CompressionMode.Decompress,
                    true))
                {
                    msi.Position = 0;
                    return ToByteArray(mso);
                }
            }
        }

        /// <summary>
        /// Reads in 131072-byte (0x20000) chunks until Read returns 0. For example, 300000 bytes
        /// arrive as 131072, 131072 and 37856. Any exception, such as invalid GZip data, yields
        /// null rather than the bytes read so far.
        /// </summary>
        private static byte[] ToByteArray(Stream stream)
        {
            var dataList = new System.Collections.Generic.List<byte>();
            try
            {
                byte[] buffer = new byte[0x20000];
                int count = 0;
                while ((count = stream.Read(buffer, 0, 0x20000)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        dataList.Add(buffer[i]);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return dataList.ToArray();
        }



    }
}
