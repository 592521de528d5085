/*
 * A SOAP extension that captures the raw request and response envelopes of client web service
 * calls, logs them at Debug level and keeps the latest pair in static properties. ChainStream
 * swaps in a MemoryStream. After serialization the request is parsed from that stream and copied
 * to the real one; before deserialization the real response is copied into it and then parsed. The
 * two documents are static and shared by all instances, so they hold whichever call wrote them
 * last.
 */
using System;
using System.Linq;
using System.IO;
using System.Web.Services.Protocols;
using System.Xml;

namespace Module.Classes.Utils
{
    /// <summary>
    /// Utility class for processing SOAP messages
    /// </summary>
    public class SoapHelper : SoapExtension
    {
        /// <summary>
        /// oldStream is the stream the framework handed in; newStream is the buffer that the
        /// framework writes the request to and reads the response from.
        /// </summary>
        Stream oldStream;
        Stream newStream;
        static XmlDocument xmlRequest;
        static XmlDocument xmlResponse;

        public static XmlDocument XmlRequest { get { return xmlRequest; } }
        public static XmlDocument XmlResponse { get { return xmlResponse; } }

        public override Stream ChainStream(Stream stream)
        {
            oldStream = stream;
            newStream = new MemoryStream();
            return newStream;
        }

        public override void ProcessMessage(SoapMessage message)
        {
            switch (message.Stage) {
                case SoapMessageStage.BeforeSerialize:
                    break;

                case SoapMessageStage.AfterSerialize:
                    // GetSoapEnvelope leaves newStream at position 0, which lets CopyStream read
                    // the whole request before it goes out on oldStream.
                    xmlRequest = GetSoapEnvelope(newStream);
                    CopyStream(newStream, oldStream);
                    // Debug output is discarded once LogHelper.initialize has set the threshold to
                    // Warn.
                    LogHelper.LOG.Debug("XML Request: " + xmlRequest.InnerXml);
                    break;

                case SoapMessageStage.BeforeDeserialize:
                    // Copy old stream to new stream..  ie. Copy SOAP Response message
                    CopyStream(oldStream, newStream);
                    // After the copy, newStream sits at its end. GetSoapEnvelope rewinds it,
                    // parses it and leaves it at 0, so deserialization reads the full response.
                    xmlResponse = GetSoapEnvelope(newStream);
                    LogHelper.LOG.Debug("XML Response: " + xmlResponse.InnerXml);                    
                    break;

                case SoapMessageStage.AfterDeserialize:
                default:
                    break;
            }
        }

        private XmlDocument GetSoapEnvelope(Stream stream)
        {
            XmlDocument _document = new XmlDocument();
            stream.Position = 0;
            StreamReader _reader = new StreamReader(stream);
            _document.LoadXml(_reader.ReadToEnd());
            stream.Position = 0;

            return _document;
        }

        private void CopyStream(Stream from, Stream to)
        {
            TextReader _streamReader = new StreamReader(from);
            StreamWriter _streamWriter = new StreamWriter(to);
            // WriteLine appends a line terminator after the copied text. Neither the reader nor
            // the writer is disposed, so both underlying streams stay open.
            _streamWriter.WriteLine(_streamReader.ReadToEnd());
            _streamWriter.Flush();
        }

        /// <summary>
        /// No per-method state is kept, so both initializers are null and Initialize does nothing.
        /// </summary>
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        public override object GetInitializer(Type WebServiceType)
        {
            return null;
        }

        public override void Initialize(object initializer)
        {

        }
    }
}
