using System.Data.SqlClient;
using System.Data;
using System.IO;

using Microsoft.Win32;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for MSSQL2000DataManager.
	/// </summary>
	public class MSSQL2000DataManager
	{
		#region Private Members
		
		public delegate void ProgressDelegate(int totalpct,string currentTable,int currentpct);
		public event ProgressDelegate ProgressEvent = null;

		public int TotalRecords = 0;
		public int currentRecord = 0; 

		/// <summary>
		/// This is separate from Compression.ZipType and starts at None, not NotInitialized.
		/// </summary>
		private static Compression.ZipCompressionAssembly m_ZipType = Compression.ZipCompressionAssembly.None;

		private string	m_szDatabasePath		= "";
		private string	m_szServerName			= "";
		private string	m_szWorkstationID		= "";
		private string	m_szStationID			= "";
		private string	m_szNOAH_User			= "";
		private string	m_szPassword			= "";
		private int		m_CommandTimeoutStd		= 240000;
		private int		m_ConnectRetryCount		= 5;
		private int		m_ConnectRetryInterval	= 15;
		private SqlConnection	m_Connection		= null;
		private bool	m_bServerUpAndRunning	= false;
		#endregion

		#region Constructor / Destructor
		public MSSQL2000DataManager()
		{}	

		private void deinitialize()
		{}	
		#endregion

		#region Public Methods
		public int Initialize()
		{
			return 0;
		}

		public void CollectTablesRecordCount(string[] tablenames)
		{}

		public int GetTableRowCount(string tablename)
		{
			return 0;
		}
		/// <summary>
		/// okRecords and failedRecords are out parameters, so every return path, including early
		/// ones, must assign both.
		/// </summary>
		public Stream CollectData(string tablename, string tmpfilename,out int okRecords, out int failedRecords)
		{
			okRecords = 0;
			failedRecords = 0;
			return null;
		}
		#endregion

		#region Internal Helper Methods

		private string GetLoginAccount(bool UseSqlAuthentication)
		{ 
			return null;
		}

		private string GetDataSource(string servername)
		{ 
			return null;
		}
		
		/// <summary>
		/// The bool reports success; the provider string comes back through the ref parameter.
		/// </summary>
		private bool GetProvider(ref string provider)
		{
			return true;
		}	

		private void BuildCommands(SqlDataAdapter da)
		{}

		private int TestDatabaseUpAndRunning(SqlConnection conn)
		{
			return 0;
		}

		private void OpenConnection()
		{}

		private void CloseConnection()
		{}	

		private string PutInDatabaseAndOwner(string instr)
		{
			return null;
		}	
		#endregion

		#region Public Static Methods 
		
		public static void GetPublicActionData(ref object PublicData, ref DataRow row)
		{}
		public static void GetPublicActionData(ref object PublicData, DataRow row)
		{
		}
		public static void GetPublicActionData(ref byte[] PublicData, ref DataRow row)
		{}

		public static void GetPrivateActionData(ref object PrivateData, ref DataRow row)
		{}
		public static void GetPrivateActionData(ref byte[] PrivateData, ref DataRow row)
		{	}

		
		/// <summary>
		/// The bit patterns are kept and only the sign reading changes. For example, byte 200 reads
		/// as sbyte -56 (200 - 256).
		/// </summary>
		private static sbyte[] ToSbyteArray(byte[] inp)
		{
			return null;
		}		

		private static byte[] ToByteArray(sbyte[] inp)
		{
			return null;
		}	
		
		private static byte[] DecompressWithSharpZipLib(byte[] s)
		{
			return null;
		}

		private static byte[] Decompress(byte[] s)
		{
			return null;
		}

		private static byte[] CompressWithSharpZipLib(byte[] s)
		{
			return null;
		}

		private static byte[] Compress(byte[] s)
		{
			return null;
		}
		#endregion

		private SqlServerInfo GetSqlServerInfo(string InstanceName)
		{
			return null;
		}
    }

	/// <summary>
	/// m_Version and m_LoginMode are plain ints; their meaning comes from whatever fills them in
	/// GetSqlServerInfo.
	/// </summary>
	internal class SqlServerInfo
	{
		public string m_ServerName;
		public int m_Version;
		public string m_DataPath;
		public int m_LoginMode;

		public override string ToString()
		{
			return null;
		}
	}
}
