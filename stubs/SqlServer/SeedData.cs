// Stand-in for the SQL Server 2000 of a NOAH 3 installation: its databases, read from databases.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace SqlServerStandIn
{
    /// <summary>
    /// A table: its columns (name and SQL type) and rows, a value per column (null for NULL).
    /// </summary>
    public class Table
    {
        public string[] names;
        public string[] types;
        public List<object[]> rows = new List<object[]>();
    }

    /// <summary>
    /// The databases and their dbo tables, names matched ignoring case (as SQL Server's default
    /// collation does). Read only: the server answers queries alone.
    /// </summary>
    public class SeedData
    {
        private readonly Dictionary<string, Dictionary<string, Table>> databases =
            new Dictionary<string, Dictionary<string, Table>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// database elements hold table elements, each with column elements (name, type: int, bit,
        /// uniqueidentifier, datetime, nvarchar or varbinary) and row elements whose attributes
        /// are the values by column name; a column a row leaves out is NULL.
        /// </summary>
        public static SeedData load(string pPath)
        {
            SeedData seed = new SeedData();
            XmlDocument document = new XmlDocument();
            document.Load(pPath);
            foreach (XmlElement database in document.SelectNodes("/databases/database"))
            {
                Dictionary<string, Table> tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
                foreach (XmlElement element in database.SelectNodes("table"))
                {
                    Table table = new Table();
                    XmlNodeList columns = element.SelectNodes("column");
                    table.names = new string[columns.Count];
                    table.types = new string[columns.Count];
                    for (int i = 0; i < columns.Count; i++)
                    {
                        table.names[i] = ((XmlElement) columns[i]).GetAttribute("name");
                        table.types[i] = ((XmlElement) columns[i]).GetAttribute("type");
                    }
                    foreach (XmlElement row in element.SelectNodes("row"))
                    {
                        object[] values = new object[columns.Count];
                        for (int i = 0; i < columns.Count; i++)
                        {
                            XmlAttribute value = row.Attributes[table.names[i]];
                            values[i] = value == null ? null : parse(table.types[i], value.Value);
                        }
                        table.rows.Add(values);
                    }
                    tables[element.GetAttribute("name")] = table;
                }
                seed.databases[database.GetAttribute("name")] = tables;
            }
            return seed;
        }

        private static object parse(string pType, string pValue)
        {
            switch (pType)
            {
                case "int":
                    return Int32.Parse(pValue, CultureInfo.InvariantCulture);
                case "bit":
                    return XmlConvert.ToBoolean(pValue);
                case "uniqueidentifier":
                    return new Guid(pValue);
                case "datetime":
                    return DateTime.Parse(pValue, CultureInfo.InvariantCulture);
                case "nvarchar":
                    return pValue;
                case "varbinary":
                    byte[] bytes = new byte[(pValue.Length - 2) / 2];
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        bytes[i] = Convert.ToByte(pValue.Substring(2 + 2 * i, 2), 16);
                    }
                    return bytes;
                default:
                    throw new Exception("Unknown column type in the seed: " + pType);
            }
        }

        public bool hasDatabase(string pName)
        {
            return pName != null && this.databases.ContainsKey(pName);
        }

        /// <returns>The table, or null when the database or table is not there.</returns>
        public Table getTable(string pDatabase, string pTable)
        {
            Dictionary<string, Table> tables;
            Table table;
            return this.databases.TryGetValue(pDatabase, out tables) && tables.TryGetValue(pTable, out table) ? table : null;
        }
    }
}
