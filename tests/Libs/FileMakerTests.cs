using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization;
using FileMakerDataServices;
using Xunit;

namespace Tests.Libs
{
    public class FileMakerRemoteObjectTests
    {
        // The remote object as HFServices reaches it: a well-known object on a TCP channel, given
        // the connection values by value. With no FileMaker ODBC driver here the query fails on the
        // server side, and that failure (not a transport one) must come back to the caller.
        [Fact]
        public void QueryReachesTheRemoteObjectAndItsFailureComesBack()
        {
            var channel = new TcpChannel(new Hashtable { { "port", 0 }, { "name", "fm" + Guid.NewGuid() } }, null, null);
            ChannelServices.RegisterChannel(channel, false);
            try
            {
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(FileMakerRemoteObject), "FileMakerRemoteObject.rem", WellKnownObjectMode.SingleCall);
                var remote = (FileMakerRemoteObject)Activator.GetObject(typeof(FileMakerRemoteObject), channel.GetUrlsForUri("FileMakerRemoteObject.rem")[0]);
                var connection = new FileMakerOdbcParams
                {
                    version = FileMakerOdbcParams.FilemakerVersions.FILEMAKER_SERVER_11,
                    host = "localhost", port = "2399", userID = "admin", password = "pw", dataSource = "Patients"
                };

                var error = Assert.ThrowsAny<Exception>(() => remote.executeUpdate(connection, "Update \"Patients\" Set \"NameLast\" = 'Lee'"));
                Assert.IsNotType<SerializationException>(error);
                Assert.IsNotType<RemotingException>(error);
            }
            finally
            {
                ChannelServices.UnregisterChannel(channel);
            }
        }
    }
}
