// Stand-in: Mono's WCF MTOM encoder writes its MIME headers inside the body and gives an HTTP Content-Type without
// boundary, which neither Mono's nor .NET's MTOM reader accepts. This factory (ClickOnceService.svc's Factory) keeps
// the binding of web.config and only swaps its MTOM encoder for one that reads both forms and writes the standard one.
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace ZalbeRia.VSDM.Deployment.Site
{
    /// <summary>
    /// Rebuilds each endpoint's binding so that its MTOM encoder is wrapped by MtomEncodingElement,
    /// and leaves the rest of the binding as configured.
    /// </summary>
    public class MonoMtomServiceHostFactory : ServiceHostFactory
    {
        // Mono's SvcHttpHandler calls this overload with the service type's full name.
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // Resolves the service type from the constructor string; the true argument makes a
            // missing type throw rather than return null.
            ServiceHost host = new ServiceHost(System.Web.Compilation.BuildManager.GetType(constructorString, true), baseAddresses);
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                // The CustomBinding copies the endpoint binding's elements, and the endpoint gets
                // it only when an MTOM element was found, so endpoints without MTOM keep their own
                // binding.
                CustomBinding binding = new CustomBinding(endpoint.Binding);
                MtomMessageEncodingBindingElement mtom = binding.Elements.Find<MtomMessageEncodingBindingElement>();
                if (mtom != null)
                {
                    // Putting the wrapper at the same index keeps the original element order.
                    binding.Elements[binding.Elements.IndexOf(mtom)] = new MtomEncodingElement(mtom);
                    endpoint.Binding = binding;
                }
            }
            return host;
        }
    }

    /// <summary>
    /// Forwards the message version and properties to the wrapped MTOM element; only the encoder
    /// factory it hands out differs.
    /// </summary>
    class MtomEncodingElement : MessageEncodingBindingElement
    {
        private readonly MtomMessageEncodingBindingElement _inner;

        public MtomEncodingElement(MtomMessageEncodingBindingElement inner) { _inner = inner; }

        public override MessageVersion MessageVersion { get { return _inner.MessageVersion; } set { _inner.MessageVersion = value; } }

        public override MessageEncoderFactory CreateMessageEncoderFactory() { return new Factory(_inner.CreateMessageEncoderFactory()); }

        /// <summary>
        /// Clones the inner element too, so a copy of the binding does not share it with this one.
        /// </summary>
        public override BindingElement Clone() { return new MtomEncodingElement((MtomMessageEncodingBindingElement)_inner.Clone()); }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            // Registers this element in the binding parameters so the transport below finds this
            // encoder instead of the original one.
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context) { return context.CanBuildInnerChannelListener<TChannel>(); }

        public override T GetProperty<T>(BindingContext context) { return _inner.GetProperty<T>(context); }

        class Factory : MessageEncoderFactory
        {
            private readonly MessageEncoder _encoder;
            /// <summary>
            /// The encoder is created once per factory, so every message written through it uses
            /// the same boundary.
            /// </summary>
            public Factory(MessageEncoderFactory inner) { _encoder = new Encoder(inner.Encoder); }
            public override MessageEncoder Encoder { get { return _encoder; } }
            public override MessageVersion MessageVersion { get { return _encoder.MessageVersion; } }
        }
    }

    class Encoder : MessageEncoder
    {
        private const string Start = "http://tempuri.org/0";
        private readonly MessageEncoder _inner;
        /// <summary>
        /// One boundary per encoder, used both in ContentType and by WriteMessage, so the
        /// advertised header matches the body.
        /// </summary>
        private readonly string _boundary = "uuid:" + Guid.NewGuid() + "+id=1";

        public Encoder(MessageEncoder inner) { _inner = inner; }

        public override string ContentType
        {
            get { return "multipart/related; type=\"application/xop+xml\"; boundary=\"" + _boundary + "\"; start=\"<" + Start + ">\"; start-info=\"text/xml\""; }
        }

        public override string MediaType { get { return _inner.MediaType; } }

        public override MessageVersion MessageVersion { get { return _inner.MessageVersion; } }

        public override bool IsContentTypeSupported(string contentType) { return _inner.IsContentTypeSupported(contentType); }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            // Without a boundary, header lines are read from the body up to the first empty line,
            // and the last Content-Type line replaces the given one. For example, "Content-Type:
            // multipart/related; boundary=x" loses its 13 leading characters and the space. The
            // stream is then left just after the empty line.
            if (contentType == null || contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase) < 0)
            {
                // Mono's form: "MIME-Version" and the real "Content-Type" lines lead the body.
                for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                {
                    if (line.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase))
                        contentType = line.Substring(13).Trim();
                }
            }
            return _inner.ReadMessage(stream, maxSizeOfHeaders, contentType);
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            // Header size is not limited, and the buffered copy reads the whole message before the
            // call returns.
            Message message = ReadMessage(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), int.MaxValue, contentType);
            return MessageBuffer(message);
        }

        private static Message MessageBuffer(Message message) { return message.CreateBufferedCopy(int.MaxValue).CreateMessage(); }

        public override void WriteMessage(Message message, Stream stream)
        {
            // Uses the same boundary and start id as ContentType. The first false keeps the MIME
            // headers out of the body (the standard form), and the second leaves the stream open
            // for the caller.
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateMtomWriter(stream, Encoding.UTF8, int.MaxValue, "text/xml", _boundary, Start, false, false);
            message.WriteMessage(writer);
            writer.Flush();
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            MemoryStream ms = new MemoryStream();
            WriteMessage(message, ms);
            // Room is kept before the message for messageOffset. For example, an offset of 4 and a
            // 100-byte message give a segment starting at 4 with a count of 100 in a buffer of at
            // least 104 bytes.
            byte[] buffer = bufferManager.TakeBuffer(messageOffset + (int)ms.Length);
            Array.Copy(ms.GetBuffer(), 0, buffer, messageOffset, (int)ms.Length);
            return new ArraySegment<byte>(buffer, messageOffset, (int)ms.Length);
        }

        /// <summary>
        /// Reads one byte at a time so nothing past the line is consumed. Each byte becomes one
        /// char, carriage returns are dropped, and the end of the stream also ends the line,
        /// returning an empty string there.
        /// </summary>
        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
            {
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }
    }
}
