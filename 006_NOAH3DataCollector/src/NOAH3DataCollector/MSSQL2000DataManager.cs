/*
 * Connects to SQL Server using settings read from the registry and writes whole tables out as text
 * files of SQL-literal rows. Initialize must run first: it loads the connection fields, opens
 * m_Connection with retries, checks that the database is online and sets m_bServerUpAndRunning,
 * which CollectData requires. CollectTablesRecordCount then sets TotalRecords so that each
 * CollectData call can report overall progress through ProgressEvent alongside the per-table
 * percentage. CollectData fills a DataTable, writes a header line and the rows to the given
 * temporary file, logs each failed row, and returns the file reopened for reading, which the
 * caller owns.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Text;

using Microsoft.Win32;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for MSSQL2000DataManager.
	/// </summary>
	public class MSSQL2000DataManager
	{
		#region Private Members
		
		/// <summary>
		/// Both percentages run from 0 to 100; CollectData shows how they are computed.
		/// </summary>
		public delegate void ProgressDelegate(int totalpct,string currentTable,int currentpct);
		public event ProgressDelegate ProgressEvent = null;

		/// <summary>
		/// Set by CollectTablesRecordCount and advanced by CollectData across all tables.
		/// </summary>
		public int TotalRecords = 0;
		public int currentRecord = 0; 

		private static Compression.ZipCompressionAssembly m_ZipType = Compression.ZipCompressionAssembly.None;

		private string	m_szDatabasePath		= "";
		private string	m_szServerName			= "";
		private string	m_szWorkstationID		= "";
		private string	m_szStationID			= "";
		private string	m_szNOAH_User			= "";
		private string	m_szPassword			= "";
		/// <summary>
		/// In milliseconds; it is divided by 1000 where it is used, giving 240-second command
		/// timeouts.
		/// </summary>
		private int		m_CommandTimeoutStd		= 240000;
		private int		m_ConnectRetryCount		= 5;
		/// <summary>
		/// The number of seconds to wait between connection attempts.
		/// </summary>
		private int		m_ConnectRetryInterval	= 15;
		private SqlConnection	m_Connection		= null;
		private bool	m_bServerUpAndRunning	= false;

		/// <summary>
		/// The NOAH 3 installation's connection details: ServerName, DatabasePath (the database),
		/// WorkstationID, StationID, User, Password and Provider.
		/// </summary>
		internal const string NOAH3_REGISTRY_KEY = @"SOFTWARE\HIMSA\Installationinfo\Noah\v3";
		#endregion

		#region Constructor / Destructor
		public MSSQL2000DataManager()
		{}	

		private void deinitialize()
		{
			CloseConnection();
			m_bServerUpAndRunning = false;
		}	
		#endregion

		#region Public Methods
		/// <summary>
		/// Reads the connection details from the registry and connects. 0 means the server is up;
		/// 1: no NOAH 3 settings, 2: no provider named, 3: the database is not online,
		/// -1: an error, written to the log.
		/// </summary>
		public int Initialize()
		{
			try
			{
				// This is the Registry namespace's wrapper; OpenSubKey returns null when the key
				// cannot be opened for reading.
				using (Registry.RegistryKey key = Registry.LocalMachine.OpenSubKey(NOAH3_REGISTRY_KEY))
				{
					if (key == null)
						return 1;
					// A missing value falls back to the default shown, and WorkstationID falls
					// back to the machine name. A value stored as a non-string type makes the cast
					// throw, and the catch turns that into -1.
					m_szServerName		= (string)key.GetValue("ServerName", "");
					m_szDatabasePath	= (string)key.GetValue("DatabasePath", "");
					m_szWorkstationID	= (string)key.GetValue("WorkstationID", System.Environment.MachineName);
					m_szStationID		= (string)key.GetValue("StationID", "");
					m_szNOAH_User		= (string)key.GetValue("User", "");
					m_szPassword		= (string)key.GetValue("Password", "");
				}
				string provider = "";
				// GetProvider opens the same key again; the provider name is only checked and then
				// logged.
				if (!GetProvider(ref provider))
					return 2;
				OpenConnection();
				// The check runs on the newly opened connection; if the database is not online,
				// the connection is closed again.
				if (TestDatabaseUpAndRunning(m_Connection) != 0)
				{
					deinitialize();
					return 3;
				}
				m_bServerUpAndRunning = true;
				using (LogWriter log = new LogWriter())
					log.WriteLine(string.Format("Connected to {0} ({1}), station {2}", m_szServerName, provider, m_szStationID));
				return 0;
			}
			catch (Exception ex)
			{
				// Any failure, including the last failed connection attempt, closes the connection
				// and leaves m_bServerUpAndRunning false, so CollectData returns null.
				deinitialize();
				using (LogWriter log = new LogWriter())
					log.WriteLine("Initialize failed: " + ex);
				return -1;
			}
		}

		public void CollectTablesRecordCount(string[] tablenames)
		{
			// Both counters are reset, so a second collection starts its overall percentage at
			// zero.
			TotalRecords = 0;
			currentRecord = 0;
			foreach (string tablename in tablenames)
				TotalRecords += GetTableRowCount(tablename);
		}

		public int GetTableRowCount(string tablename)
		{
			// PutInDatabaseAndOwner brackets the table name and prefixes it with the database and
			// dbo; COUNT(*) returns an int, which the cast expects.
			using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM " + PutInDatabaseAndOwner(tablename), m_Connection))
			{
				cmd.CommandTimeout = m_CommandTimeoutStd / 1000;
				return (int)cmd.ExecuteScalar();
			}
		}
		public Stream CollectData(string tablename, string tmpfilename,out int okRecords, out int failedRecords)
		{
			okRecords = 0;
			failedRecords = 0;
			// Without a successful Initialize this returns null, with both counts at zero.
			if (!m_bServerUpAndRunning)
				return null;
			DataTable table = new DataTable(tablename);
			using (SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM " + PutInDatabaseAndOwner(tablename), m_Connection))
			{
				BuildCommands(da);
				// The whole table is loaded into memory before anything is written.
				da.Fill(table);
			}
			// One line of column names, then one line per record, each value as Utility writes it.
			using (StreamWriter wr = new StreamWriter(tmpfilename, false, Encoding.Unicode))
			using (LogWriter log = new LogWriter())
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataColumn col in table.Columns)
					Utility.AddColumnValue(sb, col.ColumnName);
				wr.WriteLine(sb.ToString());
				// Starts at -1 so that the first row always reports progress.
				int lastpct = -1;
				for (int i = 0; i < table.Rows.Count; i++)
				{
					DataRow row = table.Rows[i];
					sb.Length = 0;
					try
					{
						foreach (DataColumn col in table.Columns)
						{
							byte[] data = null;
							if (col.ColumnName == "PublicData")
								GetPublicActionData(ref data, ref row);
							else if (col.ColumnName == "PrivateData")
								GetPrivateActionData(ref data, ref row);
							// data is non-null only for the PublicData and PrivateData columns; a
							// NULL cell also goes through the byte[] overload, which writes NULL.
							if (data != null || row[col] == DBNull.Value)
								Utility.AddColumnValue(sb, data);
							else
								Utility.AddColumnValue(sb, row[col]);
						}
						// A row is written only when every column was formatted; sb is reset for
						// each row, so a failing row leaves no partial line.
						wr.WriteLine(sb.ToString());
						okRecords++;
					}
					catch (Exception ex)
					{
						failedRecords++;
						log.WriteLine(string.Format("{0} record {1} failed: {2}", tablename, i, ex.Message));
					}
					currentRecord++;
					// The per-table percentage comes from the row index; for example, i=2 of 8
					// rows gives 300/8 = 37. Events fire only when it changes, so there are at
					// most 101 per table.
					int pct = (i + 1) * 100 / table.Rows.Count;
					// The overall percentage is capped at 100 and is 100 when TotalRecords is 0;
					// for example, 250 of 1000 records gives 25.
					if (ProgressEvent != null && pct != lastpct)
						ProgressEvent(TotalRecords > 0 ? System.Math.Min(100, currentRecord * 100 / TotalRecords) : 100, tablename, pct);
					lastpct = pct;
				}
				log.WriteLine(string.Format("{0}: {1} records collected, {2} failed", tablename, okRecords, failedRecords));
			}
			// The StreamWriter is already closed, so the file is complete. The caller must dispose
			// the returned stream, and the file stays on disk until the caller deletes it.
			return new FileStream(tmpfilename, FileMode.Open, FileAccess.Read);
		}
		#endregion

		#region Internal Helper Methods

		private string GetLoginAccount(bool UseSqlAuthentication)
		{ 
			SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
			// A SQL login uses the stored user and password; otherwise the connection uses
			// integrated Windows security.
			if (UseSqlAuthentication)
			{
				csb.UserID = m_szNOAH_User;
				csb.Password = m_szPassword;
			}
			else
				csb.IntegratedSecurity = true;
			return csb.ConnectionString;
		}

		/// <summary>
		/// An empty name or "." is the local default instance.
		/// </summary>
		private string GetDataSource(string servername)
		{ 
			if (servername == null || servername.Length == 0 || servername == ".")
				return "(local)";
			return servername;
		}
		
		private bool GetProvider(ref string provider)
		{
			using (Registry.RegistryKey key = Registry.LocalMachine.OpenSubKey(NOAH3_REGISTRY_KEY))
			{
				if (key == null)
					return false;
				provider = (string)key.GetValue("Provider", "");
			}
			// An empty or missing Provider value gives false.
			return provider.Length > 0;
		}	

		private void BuildCommands(SqlDataAdapter da)
		{
			da.SelectCommand.CommandTimeout = m_CommandTimeoutStd / 1000;
		}

		/// <summary>
		/// 0 when the database is online, 1 when it is not.
		/// </summary>
		private int TestDatabaseUpAndRunning(SqlConnection conn)
		{
			using (SqlCommand cmd = new SqlCommand("SELECT DATABASEPROPERTYEX(@db, 'Status')", conn))
			{
				cmd.Parameters.AddWithValue("@db", m_szDatabasePath);
				// DATABASEPROPERTYEX returns NULL for an unknown database; Convert.ToString turns
				// that into an empty string, so the result is 1.
				return System.Convert.ToString(cmd.ExecuteScalar()) == "ONLINE" ? 0 : 1;
			}
		}

		/// <summary>
		/// Tries m_ConnectRetryCount times, m_ConnectRetryInterval seconds apart; the last failure
		/// is thrown.
		/// </summary>
		private void OpenConnection()
		{
			string instance = "MSSQLSERVER";
			// A server name such as HOST\INST gives the instance INST; without a backslash the
			// default instance MSSQLSERVER is looked up.
			int slash = m_szServerName.IndexOf('\\');
			if (slash >= 0)
				instance = m_szServerName.Substring(slash + 1);
			SqlServerInfo info = GetSqlServerInfo(instance);
			// SQL Server logins need mixed mode (2); a server not on this machine is taken to allow them.
			bool useSqlAuthentication = m_szNOAH_User.Length > 0 && (info == null || info.m_LoginMode == 2);
			SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(GetLoginAccount(useSqlAuthentication));
			csb.DataSource = GetDataSource(m_szServerName);
			csb.InitialCatalog = m_szDatabasePath;
			csb.WorkstationID = m_szWorkstationID;
			csb.ApplicationName = "NOAH3DataCollector";
			for (int attempt = 1; ; attempt++)
			{
				// Each attempt gets a new SqlConnection; CloseConnection closes a failed one and
				// clears the field.
				m_Connection = new SqlConnection(csb.ConnectionString);
				try
				{
					m_Connection.Open();
					return;
				}
				catch (SqlException)
				{
					CloseConnection();
					// With 5 attempts 15 seconds apart, a server that never answers fails after
					// four 15-second waits plus each attempt's connection timeout.
					if (attempt >= m_ConnectRetryCount)
						throw;
					System.Threading.Thread.Sleep(m_ConnectRetryInterval * 1000);
				}
			}
		}

		private void CloseConnection()
		{
			if (m_Connection != null)
			{
				m_Connection.Close();
				m_Connection = null;
			}
		}	

		private string PutInDatabaseAndOwner(string instr)
		{
			// For example, database Data and table Users give [Data].[dbo].[Users].
			return "[" + m_szDatabasePath + "].[dbo].[" + instr + "]";
		}	
		#endregion

		#region Public Static Methods 
		
		/// <summary>
		/// The object forms hand the action data on as signed bytes (sbyte[]), the byte[] forms as
		/// bytes; both decompressed, and null for a NULL column.
		/// </summary>
		public static void GetPublicActionData(ref object PublicData, ref DataRow row)
		{
			byte[] data = null;
			GetPublicActionData(ref data, ref row);
			// The sbyte array holds the same bits as the byte array; for example, 0xFF becomes -1.
			PublicData = data == null ? null : ToSbyteArray(data);
		}
		/// <summary>
		/// Behaves the same as the ref-row form; row is only read.
		/// </summary>
		public static void GetPublicActionData(ref object PublicData, DataRow row)
		{
			GetPublicActionData(ref PublicData, ref row);
		}
		public static void GetPublicActionData(ref byte[] PublicData, ref DataRow row)
		{
			PublicData = row["PublicData"] == DBNull.Value ? null : Decompress((byte[])row["PublicData"]);
		}

		public static void GetPrivateActionData(ref object PrivateData, ref DataRow row)
		{
			byte[] data = null;
			GetPrivateActionData(ref data, ref row);
			PrivateData = data == null ? null : ToSbyteArray(data);
		}
		public static void GetPrivateActionData(ref byte[] PrivateData, ref DataRow row)
		{
			PrivateData = row["PrivateData"] == DBNull.Value ? null : Decompress((byte[])row["PrivateData"]);
		}

		
		private static sbyte[] ToSbyteArray(byte[] inp)
		{
			sbyte[] res = new sbyte[inp.Length];
			// Buffer.BlockCopy copies raw bytes, so no value conversion or overflow check takes
			// place.
			Buffer.BlockCopy(inp, 0, res, 0, inp.Length);
			return res;
		}		

		private static byte[] ToByteArray(sbyte[] inp)
		{
			byte[] res = new byte[inp.Length];
			Buffer.BlockCopy(inp, 0, res, 0, inp.Length);
			return res;
		}	
		
		/// <summary>
		/// The action data is stored as m_ZipType says: with None it is passed on as it is.
		/// </summary>
		private static byte[] DecompressWithSharpZipLib(byte[] s)
		{
			MemoryStream ms = new MemoryStream();
			using (ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream zin = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(new MemoryStream(s)))
				zin.CopyTo(ms);
			return ms.ToArray();
		}

		private static byte[] Decompress(byte[] s)
		{
			return m_ZipType == Compression.ZipCompressionAssembly.ICSharpLib ? DecompressWithSharpZipLib(s) : s;
		}

		private static byte[] CompressWithSharpZipLib(byte[] s)
		{
			MemoryStream ms = new MemoryStream();
			using (ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream zout = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(ms))
				zout.Write(s, 0, s.Length);
			return ms.ToArray();
		}

		private static byte[] Compress(byte[] s)
		{
			return m_ZipType == Compression.ZipCompressionAssembly.ICSharpLib ? CompressWithSharpZipLib(s) : s;
		}
		#endregion

		/// <summary>
		/// Reads this machine's SQL Server registry for the instance; null when it is not here.
		/// </summary>
		private SqlServerInfo GetSqlServerInfo(string InstanceName)
		{
			// The default instance lives under a fixed key, and a named instance lives under
			// Microsoft SQL Server\<name>.
			string root = InstanceName == "MSSQLSERVER" ? @"SOFTWARE\Microsoft\MSSQLServer" : @"SOFTWARE\Microsoft\Microsoft SQL Server\" + InstanceName;
			SqlServerInfo info = new SqlServerInfo();
			info.m_ServerName = InstanceName;
			using (Registry.RegistryKey key = Registry.LocalMachine.OpenSubKey(root + @"\MSSQLServer"))
			{
				if (key == null)
					return null;
				// LoginMode defaults to 1 when it is absent; OpenConnection allows SQL logins only
				// when the value is 2.
				info.m_LoginMode = (int)key.GetValue("LoginMode", 1);
			}
			using (Registry.RegistryKey key = Registry.LocalMachine.OpenSubKey(root + @"\MSSQLServer\CurrentVersion"))
			{
				// Only the major part of the version is kept; for example, 10.50.1600 gives 10.
				if (key != null)
					info.m_Version = int.Parse(((string)key.GetValue("CurrentVersion", "0")).Split('.')[0]);
			}
			using (Registry.RegistryKey key = Registry.LocalMachine.OpenSubKey(root + @"\Setup"))
			{
				if (key != null)
					info.m_DataPath = (string)key.GetValue("SQLDataRoot", "");
			}
			return info;
		}
    }

	/// <summary>
	/// Filled by GetSqlServerInfo; the connection logic reads only m_LoginMode.
	/// </summary>
	internal class SqlServerInfo
	{
		public string m_ServerName;
		public int m_Version;
		public string m_DataPath;
		public int m_LoginMode;

		public override string ToString()
		{
			return string.Format("{0} (version {1}, login mode {2}, data in {3})", m_ServerName, m_Version, m_LoginMode, m_DataPath);
		}
	}
}
