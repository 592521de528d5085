namespace NOAH3DataCollector
{
	/// <summary>
	/// Summary description for AccessOperations.
	/// </summary>
	public partial class AccessOperations
	{
        /// <summary>
        /// This is the framework registry type, written out in full because the Registry namespace
        /// in this project declares its own RegistryKey.
        /// </summary>
        Microsoft.Win32.RegistryKey privevexKey;
		public AccessOperations()
		{
		}

		#region Public Methods
		public bool CheckForAccess()
		{
            return true;
        }
		
        public string GetDatabasePath()
		{
            return null;
        }
        public bool CopyDB(string dbPath, string destination)
		{
            return true;
        }
        /// <summary>
        /// Unlike CopyDB, this reports progress through the callback and returns no result.
        /// </summary>
        public void CopyDB2(string dbPath, string destination, delCopyProgress CopyProgress)
		{
        }
        #endregion

    }
}
