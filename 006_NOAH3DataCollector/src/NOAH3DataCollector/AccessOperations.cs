/*
 * Finds the database file path in a local-machine registry key (the same key MSSQL2000DataManager
 * reads) and copies that file. The constructor opens the key once and keeps it in noah3Key.
 * GetDatabasePath reads the path from it, and CheckForAccess uses that path to decide whether it
 * names an existing .mdb file. CopyDB reports IO and access failures as false, while CopyDB2
 * copies in 64 KB chunks, reports progress and lets exceptions through to the caller.
 */
using System.IO;

namespace NOAH3DataCollector
{
	/// <summary>
	/// Receives the source file's length and the running count of bytes copied so far, as CopyDB2
	/// passes them.
	/// </summary>
	public delegate void delCopyProgress(int totalbytes, int read);

	/// <summary>
	/// Summary description for AccessOperations.
	/// </summary>
	public partial class AccessOperations
	{
        /// <summary>
        /// Null when the key is missing or cannot be opened; GetDatabasePath then returns null.
        /// </summary>
        Microsoft.Win32.RegistryKey noah3Key;
		public AccessOperations()
		{
			noah3Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MSSQL2000DataManager.NOAH3_REGISTRY_KEY);
		}

		#region Public Methods
		/// <summary>
		/// True when the NOAH 3 database is an Access (.mdb) file on this machine.
		/// </summary>
		public bool CheckForAccess()
		{
            string dbPath = GetDatabasePath();
            // The null test must come first because it guards Path.GetExtension; the extension
            // test ignores case, so X.MDB also counts.
            return dbPath != null && Path.GetExtension(dbPath).ToLower() == ".mdb" && File.Exists(dbPath);
        }
		
        public string GetDatabasePath()
		{
            if (noah3Key == null)
                return null;
            return noah3Key.GetValue("DatabasePath") as string;
        }
        public bool CopyDB(string dbPath, string destination)
		{
            try
            {
                // The third argument lets an existing destination file be overwritten.
                File.Copy(dbPath, destination, true);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
        public void CopyDB2(string dbPath, string destination, delCopyProgress CopyProgress)
		{
            // FileShare.ReadWrite lets the source be opened while other handles already hold it
            // for reading or writing.
            using (FileStream src = new FileStream(dbPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (FileStream dst = new FileStream(destination, FileMode.Create, FileAccess.Write))
            {
                byte[] buffer = new byte[0x10000];
                int read = 0;
                int count;
                while ((count = src.Read(buffer, 0, buffer.Length)) > 0)
                {
                    dst.Write(buffer, 0, count);
                    read += count;
                    // Progress goes out after every chunk; for example, a 150000-byte file reports
                    // 65536, then 131072, then 150000.
                    if (CopyProgress != null)
                        CopyProgress((int)src.Length, read);
                }
            }
        }
        #endregion

    }
}
