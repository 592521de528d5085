using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Data.SqlClient;

namespace NOAH3DataCollector
{
    /// <summary>
    /// This keeps the class hidden from COM clients even though it is public.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class Utility
    {
        public static void AddColumnValue(StringBuilder sb, int value)
        {
        }

        /// <summary>
        /// Adds a column value, formatting the string appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, string value)
        {
        }

        /// <summary>
        /// Adds a column value, formatting the date appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, DateTime value, bool bIncludeTime)
        {
        }

        /// <summary>
        /// Adds a column value, formatting the Guid appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, Guid value)
        {
        }

        /// <summary>
        /// Adds a column value, formatting the object appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, object value)
        {
        }

        /// <summary>
        /// Adds a column value, formatting the byte[] appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, byte[] value)
        {
        }

        public static DateTime TruncToDateOnly(DateTime date)
        {
            return date;
        }

        /// <summary>
        /// The parameter is object so that a raw column value, which may be DBNull, can be passed
        /// without a cast.
        /// </summary>
        public static DateTime FromSqlDateTime(object o)
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Converts a C# DateTime to a sql datetime format
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static object ToSqlDateTime(DateTime dt)
        {
            return null;
        }
    }
}
