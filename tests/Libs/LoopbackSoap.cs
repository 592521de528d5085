/*
 * Serves one HTTP request on the loopback address from a background task the constructor starts.
 * The test's reply body is wrapped in a SOAP envelope, and the request's SOAPAction header and
 * body are kept for the test to check after its call.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Tests.Libs
{
    /// <summary>
    /// Answers one SOAP request on 127.0.0.1 with the reply the test gives, and keeps the request's
    /// SOAPAction and body.
    /// </summary>
    sealed class LoopbackSoap : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Task serving;
        public readonly string Url;
        public string SoapAction, Body;

        public LoopbackSoap(string replyBody)
        {
            // Binding a TCP listener to port 0 lets the OS pick a free port, which is read and
            // then released for the HttpListener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/ws/NoahWebService";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            serving = Task.Run(() =>
            {
                var context = listener.GetContext();
                SoapAction = context.Request.Headers["SOAPAction"];
                // Body is assigned before any reply bytes are written, so it is already set when
                // the client's call returns.
                Body = new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + replyBody + "</soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });
        }

        public void Dispose()
        {
            // Gives the serving task up to five seconds to finish before the listener is closed.
            serving.Wait(5000);
            listener.Close();
        }
    }
}
