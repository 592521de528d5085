/*
 * Provides static helpers for two jobs. The first is converting between byte arrays and
 * fixed-layout structs through unmanaged memory. The second is reading typed attribute values from
 * XmlNode elements. Each Get* method returns a fixed fallback when the node, its attribute
 * collection, the named attribute or its value is missing, and otherwise parses with Convert,
 * which throws on malformed text. The fallbacks differ per type: null, false, 0, DateTime.Now, and
 * a new random Guid.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace SelveRen.Noah.GPDP.Classes.Utils
{
    public class NhaxUtils
    {
        /// <summary>
        /// Copies the first Marshal.SizeOf(anytype) bytes to unmanaged memory and marshals them
        /// into a new instance. Null input, or fewer bytes than that size, gives null. For
        /// RootSection the size is 32.
        /// </summary>
        public static object RawDeserialize(byte[] rawdatas, Type anytype)
        {
            int rawsize = Marshal.SizeOf(anytype);
            if (rawdatas == null || rawsize > rawdatas.Length)
                return null;
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawdatas, 0, buffer, rawsize);
            var retobj = Marshal.PtrToStructure(
                buffer, anytype);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }

        /// <summary>
        /// The inverse of RawDeserialize. It copies the struct into a fresh unmanaged buffer in
        /// native byte order and returns exactly Marshal.SizeOf bytes, so a RootSection yields 32
        /// bytes. fDeleteOld is false because the buffer holds nothing to release.
        /// </summary>
        public static byte[] RawSerialize(object anything)
        {
            int rawSize = Marshal.SizeOf(anything);
            var buffer = Marshal.AllocHGlobal(rawSize);
            Marshal.StructureToPtr(anything, buffer, false);
            byte[] rawDatas = new byte[rawSize];
            Marshal.Copy(buffer, rawDatas, 0, rawSize);
            Marshal.FreeHGlobal(buffer);
            return rawDatas;
        }

        /// <summary>
        /// Returns the attribute text as is, including an empty string.
        /// </summary>
        public static string GetString(XmlNode node, string attributename)
        {
            if (node != null && node.Attributes != null
                && node.Attributes[attributename] != null
                && node.Attributes[attributename].Value != null)
            {
                return node.Attributes[attributename].Value;
            }
            return null;
        }

        /// <summary>
        /// Returns true for "1" and false for "0". Any other text goes to Convert.ToBoolean, which
        /// accepts "True" or "false" in any case and throws FormatException for text such as "yes".
        /// A missing attribute gives false.
        /// </summary>
        public static bool GetBool(XmlNode node, string attributename)
        {
            bool res = false;
            if (node != null && node.Attributes != null
                && node.Attributes[attributename] != null
                && node.Attributes[attributename].Value != null)
            {
                if (node.Attributes[attributename].Value == "1")
                {
                    res = true;
                }
                else if (node.Attributes[attributename].Value=="0")
                { 
                    res = false;
                }
                else
                {
                    res = Convert.ToBoolean(node.Attributes[attributename].Value);
                }
            }
            return res;
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for "" or "abc" and OverflowException beyond the
        /// int range. A missing attribute gives 0, the same as a stored "0".
        /// </summary>
        public static int GetInt(XmlNode node, string attributename)
        {
            if (node != null && node.Attributes != null
                && node.Attributes[attributename] != null
                && node.Attributes[attributename].Value != null)
            {
                return Convert.ToInt32(node.Attributes[attributename].Value);
            }
            return 0;
        }

        /// <summary>
        /// Values outside -32768..32767, such as "40000", throw OverflowException.
        /// </summary>
        public static Int16 GetShort(XmlNode node, string attributename)
        {
            if (node != null && node.Attributes != null
                && node.Attributes[attributename] != null
                && node.Attributes[attributename].Value != null)
            {
                return Convert.ToInt16(node.Attributes[attributename].Value);
            }
            return 0;
        }


        /// <summary>
        /// The parse uses the current culture. A missing attribute gives the current time, so two
        /// reads of the same missing attribute differ.
        /// </summary>
        public static DateTime GetDateTime(XmlNode node, string attributename)
        {
            if (node != null && node.Attributes != null
                && node.Attributes[attributename] != null
                && node.Attributes[attributename].Value != null)
            {
                return Convert.ToDateTime(node.Attributes[attributename].Value);
            }
            return DateTime.Now;
        }

        /// <summary>
        /// A missing attribute produces a new random Guid on each call. Malformed text throws
        /// FormatException.
        /// </summary>
        public static Guid GetGUID(XmlNode node, string attributename)
        {
            if (node != null && node.Attributes != null
                && node.Attributes[attributename] != null
                && node.Attributes[attributename].Value != null)
            {
                return new Guid(node.Attributes[attributename].Value);
            }
            return Guid.NewGuid();
        }

        /// <summary>
        /// Reads the element's inner text as Base64, not an attribute. Empty text gives null, and
        /// invalid Base64 throws FormatException.
        /// </summary>
        public static byte[] GetBytes(XmlNode node)
        {
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                return Convert.FromBase64String(node.InnerText);
            }
            return null;
        }
    }


}
