/*
 * Reads length-prefixed blobs from a file at given offsets. ReadBlob seeks to an offset, reads an
 * Int32 length and a UInt32 flag word. If the flag's high bit is set, it reads another Int32 and
 * passes the following bytes to CompressionUtils.Decompress; otherwise it returns the bytes as
 * read. A single BinaryReader, opened read-only in the constructor, backs all reads. Close or
 * Dispose releases it, after which ReadBlob and Position throw NullReferenceException. RootSection
 * describes a 32-byte header of four longs that NhaxUtils.RawDeserialize can decode.
 */
using System;
using System.IO;

namespace SelveRen.Noah.GPDP.Classes.Utils
{
    public class BlobReader : IDisposable
    {
        public enum NHAxFileSections : int
        {
            ROOTSECTION = 0x201,
            PATIENTDIRECTORY = 0x202,
            USERSECTION = 0x203,
            MISCSECTION = 0x204,
            PATIENTSECTION = 0x205
        };

        public const long MagicNumber = 0xAABBCCDD009988;
        private BinaryReader m_rdr;
        private bool _disposed;
        /// <summary>
        /// Size = 4 * 8 = 32 bytes. The four 8-byte integers are laid out in declaration order with
        /// no padding.
        /// </summary>
        [System.Serializable]
        [System.Runtime.InteropServices.StructLayout(
            System.Runtime.InteropServices.LayoutKind.Sequential,
            Size = 4 * 8)]
        public struct RootSection
        {
            [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.I8)]
            public long MagicNumber;

            [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.I8)]
            public long PatientDirectoryOffset;

            [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.I8)]
            public long UserOffset;

            [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.I8)]
            public long MiscOffset;
        };

        public BlobReader(string filename)
        {
            m_rdr = new BinaryReader(new FileStream(filename, FileMode.Open,FileAccess.Read));
        }

        public void Dispose()
        {
            InternalDispose(true);
        }

        private void InternalDispose(bool disposing)
        {
            // Close nulls m_rdr without setting _disposed, so a later Dispose finds m_rdr null and
            // only sets the flag.
            if (!this._disposed)
            {
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                    if (this.m_rdr != null)
                    {
                        this.m_rdr.Dispose();
                        this.m_rdr = null;
                    }
                }
                this._disposed = true;
            }
        }

        public void Close()
        {
            if (m_rdr != null)
            {
                m_rdr.Close();
                m_rdr = null;
            }
        }

        public byte[] ReadBlob(long offset, string password = null)
        {
            byte[] Blob;

            m_rdr.BaseStream.Position = offset;
            int Length = m_rdr.ReadInt32();
            // Any Length of 12 or less returns null before the flag word is read. For example,
            // Length 12 gives 0, while Length 13 gives 1 and continues.
            if ((Length - 8 - 4) < 1)
            {
                return null;
            }
            uint isCompressed = m_rdr.ReadUInt32();
            // Only bit 31 is tested. For a Length of 100, the compressed branch reads 88 bytes
            // after the flag and the extra Int32, and the plain branch reads 92 bytes after the
            // flag.
            if ((isCompressed & 0x80000000) != 0)
            {
                int decompressedLen = m_rdr.ReadInt32();
                Blob = ReadAvailableBytes(Length - 8 - 4);
                // The password matters only on the SharpZipLib path. Decompress can return null,
                // and that null is passed on to the caller.
                Blob = CompressionUtils.Decompress(Blob, password);
            }
            else
            {
                Blob = ReadAvailableBytes(Length - 8);
            }

            return Blob;
        }

        /// <summary>
        /// Caps the read at the bytes left in the stream. With 10 bytes left and a count of 92, it
        /// returns 10 bytes rather than throwing.
        /// </summary>
        private byte[] ReadAvailableBytes(int count)
        {
            long remaining = m_rdr.BaseStream.Length - m_rdr.BaseStream.Position;
            if (remaining < 0)
            {
                remaining = 0;
            }
            return m_rdr.ReadBytes((int)Math.Min(count, remaining));
        }

        /// <summary>
        /// Exposes the stream position directly, so setting it moves where the next ReadBlob would
        /// read only if ReadBlob did not seek itself. ReadBlob always seeks to its offset.
        /// </summary>
        public long Position
        {
            get
            {
                return m_rdr.BaseStream.Position;
            }
            set
            {
                m_rdr.BaseStream.Position = value;
            }

        }
    };
}
