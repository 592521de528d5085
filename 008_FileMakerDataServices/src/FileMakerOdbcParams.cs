using System;

namespace FileMakerDataServices
{
    /// <summary>
    /// Connection values of a FileMaker ODBC data source. Serializable, as it travels by value to
    /// the FileMakerRemoteObject over .NET Remoting.
    /// </summary>
    [Serializable]
    public class FileMakerOdbcParams
    {
        /// <summary>
        /// The FileMaker editions. Version 11 of either edition connects through the FileMaker ODBC
        /// driver, the others through SequeLink.
        /// </summary>
        public enum FilemakerVersions
        {
            FILEMAKER_9,
            FILEMAKER_10,
            FILEMAKER_11,
            FILEMAKER_SERVER_9,
            FILEMAKER_SERVER_10,
            FILEMAKER_SERVER_11
        }

        private FilemakerVersions Version;
        private string Host;
        private string Port;
        private string UserID;
        private string Password;
        private string DataSource;

        public FilemakerVersions version
        {
            get { return Version; }
            set { Version = value; }
        }

        public string host
        {
            get { return Host; }
            set { Host = value; }
        }

        public string port
        {
            get { return Port; }
            set { Port = value; }
        }

        public string userID
        {
            get { return UserID; }
            set { UserID = value; }
        }

        public string password
        {
            get { return Password; }
            set { Password = value; }
        }

        public string dataSource
        {
            get { return DataSource; }
            set { DataSource = value; }
        }
    }
}
