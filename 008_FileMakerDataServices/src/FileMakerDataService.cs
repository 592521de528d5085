/*
 * Runs SQL against a FileMaker database over ODBC, choosing one of two driver connection templates
 * by FileMaker version and filling in host, port, credentials and data source. Each call opens its
 * own connection, runs a single command and closes the connection in a finally block. No
 * connection state is shared between calls, and driver errors pass straight to the caller.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Text;

namespace FileMakerDataServices
{
    public class FileMakerDataService
    {
        /// <summary>
        /// Bracketed tokens are placeholders that getConnectionString replaces with the matching
        /// parameter values.
        /// </summary>
        private const string CONNECTSTRING910   = "DRIVER=DataDirect 32-BIT SequeLink 5.5;HST=[HOST];PRT=[PORT];UID=[UID];PWD=[PWD];SDSN=[DSN]";
        private const string CONNECTSTRING11    = "DRIVER=FileMaker ODBC;HST=[HOST];PRT=[PORT];UID=[UID];PWD=[PWD];SDSN=[DSN]";
        
        /// <summary>
        /// Only the first table the adapter fills is returned, so any further result sets from the
        /// same statement are dropped.
        /// </summary>
        public static DataTable execute(FileMakerOdbcParams pParams, string pSQL)
        {
            DataTable result = null;

            OdbcConnection conn = new OdbcConnection(getConnectionString(pParams));

            try
            {	
                conn.Open();
                OdbcCommand                          cmd = new OdbcCommand(pSQL, conn);
                OdbcDataAdapter                       da = new OdbcDataAdapter(cmd);
                DataSet                              ds = new DataSet();

                da.Fill(ds);

                result = ds.Tables[0];
            }
            finally 
            {
                conn.Close();
            }

            return result;
        }

        public static int executeUpdate(FileMakerOdbcParams pParams, string pSQL)
        {
            int result = 0;

            OdbcConnection conn = new OdbcConnection(getConnectionString(pParams));

            try
            {	
                conn.Open();
                OdbcCommand cmd = new OdbcCommand(pSQL, conn);

                result = cmd.ExecuteNonQuery();
            }
            finally 
            {
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL string literal; for
        /// example, O'Brien becomes O''Brien. Null and empty input come back unchanged.
        /// </summary>
        public static string escapeValue(string pValue)
        {
            if(!string.IsNullOrEmpty(pValue))
            {
                pValue = pValue.Replace("'", "''");
            }
            return pValue;
        }

        private static string getConnectionString(FileMakerOdbcParams pParams)
        {
            StringBuilder strConn = null;
            // Only the two version 11 values select the FileMaker ODBC template; every other
            // version falls back to the SequeLink template.
            if ( pParams.version == FileMakerOdbcParams.FilemakerVersions.FILEMAKER_11
              || pParams.version == FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_11)
            {
                strConn = new StringBuilder(CONNECTSTRING11);
            }
            else
            {
                strConn = new StringBuilder(CONNECTSTRING910);
            }

            strConn.Replace("[HOST]", pParams.host);
            strConn.Replace("[PORT]", pParams.port);
            strConn.Replace("[UID]",  pParams.userID);
            strConn.Replace("[PWD]",  pParams.password);
            strConn.Replace("[DSN]",  pParams.dataSource);
            
            return strConn.ToString();
        }
    }


}
