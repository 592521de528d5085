using System.Collections.Generic;

namespace SelveRen.Noah.Classes.Utils
{
	/// <summary>
	/// Process-wide cache of web service results, keyed by the prefixes CEDataServices builds.
	/// </summary>
	public class CacheHelper
	{
		private static readonly Dictionary<string, object> items = new Dictionary<string, object>();

		/// <returns>The cached item, or null when nothing is cached under pKey.</returns>
		public static object getItem(string pKey)
		{
			lock (items)
			{
				object result;
				items.TryGetValue(pKey, out result);
				return result;
			}
		}

		public static void setItem(string pKey, object pItem)
		{
			lock (items)
			{
				items[pKey] = pItem;
			}
		}

		public static void removeItem(string pKey)
		{
			lock (items)
			{
				items.Remove(pKey);
			}
		}
	}
}
