using System;

namespace NOAH3DataCollector
{
	/// <summary>
	/// RawSerialize and RawDeserialize are a pair: the Type given to one must match the layout the
	/// other used.
	/// </summary>
	internal class utils
	{
		internal static object RawDeserialize(byte[] rawdatas, Type anytype)
		{
			return null;
		}

		internal static byte[] RawSerialize(object anything)
		{
			return null;
		}

		public utils()
		{
		}
	}
}
