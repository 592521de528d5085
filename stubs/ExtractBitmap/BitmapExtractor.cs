// Stand-in for the ExtractBitmap library: reads a named bitmap resource (RT_BITMAP) out of a
// Windows DLL file by walking its PE resource directory.
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace ExtractBitmap
{
    public static class BitmapExtractor
    {
        private const int RT_BITMAP = 2;

        /// <summary>The logo names a module DLL may hold, large logo first.</summary>
        public static string[] GetBitmapSearchOrder()
        {
            return new string[] { "LOGO004", "LOGO003", "LOGO002", "LOGO001" };
        }

        /// <summary>The first of the named bitmaps found in the DLL, or null when it holds none.</summary>
        public static Bitmap GetBitmap(string fileName, string[] names)
        {
            byte[] pe = File.ReadAllBytes(fileName);
            int nt = BitConverter.ToInt32(pe, 0x3C);
            int sections = BitConverter.ToUInt16(pe, nt + 6);
            int optional = nt + 24;
            int dirs = optional + (BitConverter.ToUInt16(pe, optional) == 0x20B ? 112 : 96);
            int resRva = BitConverter.ToInt32(pe, dirs + 2 * 8);
            int table = optional + BitConverter.ToUInt16(pe, nt + 20);
            int res = -1, delta = 0;
            for (int i = 0; i < sections; i++)
            {
                int s = table + 40 * i, va = BitConverter.ToInt32(pe, s + 12), size = BitConverter.ToInt32(pe, s + 16);
                if (resRva >= va && resRva < va + Math.Max(size, BitConverter.ToInt32(pe, s + 8)))
                {
                    delta = va - BitConverter.ToInt32(pe, s + 20);
                    res = resRva - delta;
                }
            }
            if (resRva == 0 || res < 0)
                return null;
            int types = findEntry(pe, res, res, null, RT_BITMAP);
            foreach (string name in names)
            {
                int named = types < 0 ? -1 : findEntry(pe, res, types, name, 0);
                if (named < 0)
                    continue;
                int data = res + (BitConverter.ToInt32(pe, named + 16 + 4) & 0x7FFFFFFF);
                int dib = BitConverter.ToInt32(pe, data) - delta, length = BitConverter.ToInt32(pe, data + 4);
                int colors = BitConverter.ToInt32(pe, dib + 32), bits = BitConverter.ToUInt16(pe, dib + 14);
                if (colors == 0 && bits <= 8)
                    colors = 1 << bits;
                MemoryStream bmp = new MemoryStream();
                BinaryWriter w = new BinaryWriter(bmp);
                w.Write((ushort)0x4D42); w.Write(14 + length); w.Write(0);
                w.Write(14 + BitConverter.ToInt32(pe, dib) + 4 * colors);
                w.Write(pe, dib, length);
                bmp.Position = 0;
                return new Bitmap(bmp);
            }
            return null;
        }

        /// <summary>Offset of the sub-directory or data entry of a resource directory entry, or -1.</summary>
        private static int findEntry(byte[] pe, int res, int dir, string name, int id)
        {
            int count = BitConverter.ToUInt16(pe, dir + 12) + BitConverter.ToUInt16(pe, dir + 14);
            for (int i = 0; i < count; i++)
            {
                int e = dir + 16 + 8 * i, key = BitConverter.ToInt32(pe, e);
                bool match = name == null ? key == id
                    : key < 0 && name.Equals(Encoding.Unicode.GetString(pe, res + (key & 0x7FFFFFFF) + 2,
                        2 * BitConverter.ToUInt16(pe, res + (key & 0x7FFFFFFF))), StringComparison.OrdinalIgnoreCase);
                if (match)
                    return res + (BitConverter.ToInt32(pe, e + 4) & 0x7FFFFFFF);
            }
            return -1;
        }
    }
}
