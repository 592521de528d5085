/*
 * Copies blittable structs to and from byte arrays through a pinned buffer. RawSerialize sizes the
 * array with Marshal.SizeOf, so Form1's root record becomes exactly 40 bytes. RawDeserialize
 * reverses the copy and returns null for missing or too-short input.
 */
using System;
using System.Runtime.InteropServices;

namespace NOAH3DataCollector
{
	internal class utils
	{
		// Fewer bytes than the type's size give null.
		internal static object RawDeserialize(byte[] rawdatas, Type anytype)
		{
			int rawsize = Marshal.SizeOf(anytype);
			if (rawdatas == null || rawsize > rawdatas.Length)
				return null;
			// The array is pinned so its address stays valid while the marshaler copies; the
			// finally block frees it even if the copy throws.
			GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
			try
			{
				return Marshal.PtrToStructure(handle.AddrOfPinnedObject(), anytype);
			}
			finally
			{
				handle.Free();
			}
		}

		internal static byte[] RawSerialize(object anything)
		{
			byte[] rawdatas = new byte[Marshal.SizeOf(anything)];
			GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
			try
			{
				// false, because the buffer is new and holds no earlier structure that would need
				// releasing.
				Marshal.StructureToPtr(anything, handle.AddrOfPinnedObject(), false);
			}
			finally
			{
				handle.Free();
			}
			return rawdatas;
		}

		public utils()
		{
		}
	}
}
