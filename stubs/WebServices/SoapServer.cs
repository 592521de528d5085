// Stand-in for the SelveRen cloud web services host (/WebServices/*.asmx): a small SOAP 1.1 server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WebServiceStandIn
{
    /// <summary>
    /// Answers the SOAP 1.1 document/literal requests of the project's proxies on 127.0.0.1. The
    /// request path picks the service class, SOAPAction names the operation, and the public method of
    /// that name does the work. Parameters and results go through XmlSerializer, wrapped in the
    /// operation's element in the namespace of the class's WebService attribute.
    /// </summary>
    public class SoapServer
    {
        private const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, object> services = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<MethodInfo, XmlSerializer[]> serializers = new Dictionary<MethodInfo, XmlSerializer[]>();

        public SoapServer(int pPort)
        {
            this.listener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
        }

        /// <summary>
        /// Serves the service at the given path, e.g. /WebServices/PatientServicesWS.asmx.
        /// </summary>
        public void addService(string pPath, object pService)
        {
            this.services[pPath] = pService;
        }

        public void start()
        {
            this.listener.Start();
            Thread thread = new Thread(serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void stop()
        {
            this.listener.Close();
        }

        /// <summary>
        /// Requests are answered one at a time, so the services need no locking.
        /// </summary>
        private void serve()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    handle(context);
                }
                catch (Exception)
                {
                    // The answer could not be written (listener closed, caller gone): only this exchange ends.
                }
            }
        }

        private void handle(HttpListenerContext pContext)
        {
            object service;
            if (!this.services.TryGetValue(pContext.Request.Url.AbsolutePath, out service))
            {
                pContext.Response.StatusCode = 404;
                pContext.Response.Close();
                return;
            }
            byte[] reply;
            try
            {
                reply = invoke(service, pContext.Request);
            }
            catch (Exception exception)
            {
                if (exception is TargetInvocationException && exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }
                Console.Error.WriteLine(pContext.Request.Headers["SOAPAction"] + ": " + exception.Message);
                pContext.Response.StatusCode = 500;
                reply = buildEnvelope(writer =>
                {
                    writer.WriteStartElement("soap", "Fault", SOAP_NS);
                    writer.WriteElementString("faultcode", "soap:Server");
                    // The fault string is only the exception's message. ASP.NET web services put
                    // the message of an exception that is not a SoapException after "Server was
                    // unable to process request. --->".
                    writer.WriteElementString("faultstring", exception.Message);
                    writer.WriteElementString("detail", String.Empty);
                    writer.WriteEndElement();
                });
            }
            pContext.Response.ContentType = "text/xml; charset=utf-8";
            pContext.Response.ContentLength64 = reply.Length;
            pContext.Response.OutputStream.Write(reply, 0, reply.Length);
            pContext.Response.Close();
        }

        private byte[] invoke(object pService, HttpListenerRequest pRequest)
        {
            string action = (pRequest.Headers["SOAPAction"] ?? String.Empty).Trim('"');
            // The operation is taken from the text after the last slash of SOAPAction, and the
            // rest of the action is not checked. ASP.NET web services, by contrast, match the
            // whole action against the service namespace and the method name.
            string operation = action.Substring(action.LastIndexOf('/') + 1);
            MethodInfo method = pService.GetType().GetMethod(operation, BindingFlags.Public | BindingFlags.Instance);
            if (method == null)
            {
                throw new Exception("Unknown operation: " + action);
            }
            XmlSerializer[] pair = getSerializers(pService.GetType(), method);

            XmlDocument request = new XmlDocument();
            request.Load(pRequest.InputStream);
            XmlReader reader = new XmlNodeReader(request.DocumentElement["Body", SOAP_NS].SelectSingleNode("*"));
            reader.MoveToContent();
            object[] args = (object[]) pair[0].Deserialize(reader);

            object result = method.Invoke(pService, args);
            object[] results = method.ReturnType == typeof(void) ? new object[0] : new object[] { result };
            return buildEnvelope(writer => pair[1].Serialize(writer, results));
        }

        /// <summary>
        /// The request and response serializers of an operation: the parameters as members of the
        /// operation element, the result as operationResult in operationResponse, each with the XML
        /// attributes the service method gives it (as the proxy's method does).
        /// </summary>
        private XmlSerializer[] getSerializers(Type pServiceType, MethodInfo pMethod)
        {
            XmlSerializer[] pair;
            if (!this.serializers.TryGetValue(pMethod, out pair))
            {
                WebServiceAttribute webService = (WebServiceAttribute) Attribute.GetCustomAttribute(pServiceType, typeof(WebServiceAttribute));
                string ns = webService != null ? webService.Namespace : WebServiceAttribute.DefaultNamespace;
                List<XmlReflectionMember> inMembers = new List<XmlReflectionMember>();
                foreach (ParameterInfo parameter in pMethod.GetParameters())
                {
                    XmlReflectionMember member = new XmlReflectionMember();
                    member.MemberName = parameter.Name;
                    member.MemberType = parameter.ParameterType;
                    member.XmlAttributes = new XmlAttributes(parameter);
                    inMembers.Add(member);
                }
                List<XmlReflectionMember> outMembers = new List<XmlReflectionMember>();
                if (pMethod.ReturnType != typeof(void))
                {
                    XmlReflectionMember member = new XmlReflectionMember();
                    member.MemberName = pMethod.Name + "Result";
                    member.MemberType = pMethod.ReturnType;
                    member.XmlAttributes = new XmlAttributes(pMethod.ReturnTypeCustomAttributes);
                    outMembers.Add(member);
                }
                XmlReflectionImporter importer = new XmlReflectionImporter();
                XmlMembersMapping inMapping = importer.ImportMembersMapping(pMethod.Name, ns, inMembers.ToArray(), true);
                XmlMembersMapping outMapping = importer.ImportMembersMapping(pMethod.Name + "Response", ns, outMembers.ToArray(), true);
                pair = XmlSerializer.FromMappings(new XmlMapping[] { inMapping, outMapping });
                this.serializers[pMethod] = pair;
            }
            return pair;
        }

        private static byte[] buildEnvelope(Action<XmlWriter> pWriteBody)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("soap", "Envelope", SOAP_NS);
                writer.WriteAttributeString("xmlns", "xsi", null, XmlSchema.InstanceNamespace);
                writer.WriteAttributeString("xmlns", "xsd", null, XmlSchema.Namespace);
                writer.WriteStartElement("soap", "Body", SOAP_NS);
                pWriteBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return stream.ToArray();
        }
    }
}
