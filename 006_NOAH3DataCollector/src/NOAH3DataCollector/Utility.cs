using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;

namespace NOAH3DataCollector
{
    /// <summary>
    /// This keeps the class hidden from COM clients even though it is public.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class Utility
    {
        // Column values are written as SQL literals, separated by commas; NULL stands for no value.
        public static void AddColumnValue(StringBuilder sb, int value)
        {
            AddSeparator(sb);
            sb.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        private static void AddSeparator(StringBuilder sb)
        {
            if (sb.Length > 0)
                sb.Append(',');
        }

        /// <summary>
        /// Adds a column value, formatting the string appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, string value)
        {
            AddSeparator(sb);
            if (value == null)
                sb.Append("NULL");
            else
                sb.Append('\'').Append(value.Replace("'", "''")).Append('\'');
        }

        /// <summary>
        /// Adds a column value, formatting the date appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, DateTime value, bool bIncludeTime)
        {
            AddSeparator(sb);
            if (bIncludeTime)
                sb.Append(value.ToString("\\'yyyyMMdd HH:mm:ss.fff\\'", CultureInfo.InvariantCulture));
            else
                sb.Append(TruncToDateOnly(value).ToString("\\'yyyyMMdd\\'", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Adds a column value, formatting the Guid appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, Guid value)
        {
            AddSeparator(sb);
            sb.Append('\'').Append(value.ToString().ToUpper()).Append('\'');
        }

        /// <summary>
        /// Adds a column value, formatting the object appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                AddSeparator(sb);
                sb.Append("NULL");
            }
            else if (value is int)
                AddColumnValue(sb, (int)value);
            else if (value is string)
                AddColumnValue(sb, (string)value);
            else if (value is DateTime)
                AddColumnValue(sb, FromSqlDateTime(value), true);
            else if (value is Guid)
                AddColumnValue(sb, (Guid)value);
            else if (value is byte[])
                AddColumnValue(sb, (byte[])value);
            else if (value is bool)
                AddColumnValue(sb, (bool)value ? 1 : 0);
            else
            {
                AddSeparator(sb);
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Adds a column value, formatting the byte[] appropriately along the way
        /// </summary>
        public static void AddColumnValue(StringBuilder sb, byte[] value)
        {
            AddSeparator(sb);
            if (value == null)
            {
                sb.Append("NULL");
                return;
            }
            sb.Append("0x");
            foreach (byte b in value)
                sb.Append(b.ToString("X2"));
        }

        public static DateTime TruncToDateOnly(DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// The parameter is object so that a raw column value, which may be DBNull, can be passed
        /// without a cast.
        /// </summary>
        public static DateTime FromSqlDateTime(object o)
        {
            if (o == null || o == DBNull.Value)
                return DateTime.MinValue;
            if (o is SqlDateTime)
                return ((SqlDateTime)o).IsNull ? DateTime.MinValue : ((SqlDateTime)o).Value;
            return Convert.ToDateTime(o, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a C# DateTime to a sql datetime format
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static object ToSqlDateTime(DateTime dt)
        {
            // A date outside SQL Server's datetime range (DateTime.MinValue among them) is stored as NULL.
            if (dt < SqlDateTime.MinValue.Value || dt > SqlDateTime.MaxValue.Value)
                return DBNull.Value;
            return new SqlDateTime(dt).Value;
        }
    }
}
