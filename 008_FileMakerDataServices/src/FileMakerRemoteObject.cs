/*
 * Exposes the data service to remoting clients: the object stays in the host process and callers
 * reach it through a proxy. Failures are logged together with their SQL and then rethrown, except
 * a missing-record error on queries.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace FileMakerDataServices
{
    public class FileMakerRemoteObject : MarshalByRefObject
    {
        public DataTable execute(FileMakerOdbcParams pConnectionParams, string pSQL)
        {
            DataTable result = null;
            try
            {
                result = FileMakerDataService.execute(pConnectionParams, pSQL);
            }
            catch(Exception ex)
            {
                // A FileMaker "Record missing (101)" error is treated as no rows, so the caller
                // gets an empty table with no columns instead of an exception.
                if(!string.IsNullOrEmpty(ex.Message) && ex.Message.IndexOf("Record missing (101)") >= 0)
                {
                    result = new DataTable();
                }
                else
                {
                    FileMakerLogger.logEntry("Error processing FileMakerRemoteObject.execute(" + pSQL + ")");
                    FileMakerLogger.logEntry(ex.Message);
                    throw ex;
                }
            }
            return result;
        }

        public int executeUpdate(FileMakerOdbcParams pConnectionParams, string pSQL)
        {
            int result = -1;
            try
            {
                result = FileMakerDataService.executeUpdate(pConnectionParams, pSQL);
            }
            catch(Exception ex)
            {
                // The SQL text is logged before the error message so the failing statement can be
                // matched to its error in the log.
                FileMakerLogger.logEntry("Error processing FileMakerRemoteObject.executeUpdate(" + pSQL + ")");
                FileMakerLogger.logEntry(ex.Message);
                throw ex;
            }
            return result;
        }
    }
}
