namespace SolriRex.Onvif.Common
{
    using System;
    using System.Security.Cryptography;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// WS-Security header with a UsernameToken whose password is sent as a digest:
    /// Base64(SHA1(nonce + created + password)). WCF on .NET has no binding element for this,
    /// so it is written into every request by <see cref="UsernameTokenBehavior"/>.
    /// </summary>
    public class UsernameTokenHeader : MessageHeader
    {
        public const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";
        private const string Base64EncodingType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

        private readonly string _userName;
        private readonly string _nonce;
        private readonly string _created;
        private readonly string _digest;

        public UsernameTokenHeader(string userName, string password, DateTime createdUtc)
        {
            _userName = userName;
            var nonce = RandomNumberGenerator.GetBytes(16);
            _nonce = Convert.ToBase64String(nonce);
            _created = createdUtc.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            _digest = Digest(nonce, _created, password ?? string.Empty);
        }

        public static string Digest(byte[] nonce, string created, string password)
        {
            var text = Encoding.UTF8.GetBytes(created + password);
            var all = new byte[nonce.Length + text.Length];
            nonce.CopyTo(all, 0);
            text.CopyTo(all, nonce.Length);
            return Convert.ToBase64String(SHA1.HashData(all));
        }

        public override string Name => "Security";
        public override string Namespace => WsseNamespace;
        public override bool MustUnderstand => true;

        protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement("wsse", Name, Namespace);
            writer.WriteXmlnsAttribute("wsu", WsuNamespace);
            WriteHeaderAttributes(writer, messageVersion);
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement("wsse", "UsernameToken", WsseNamespace);
            writer.WriteElementString("wsse", "Username", WsseNamespace, _userName);
            writer.WriteStartElement("wsse", "Password", WsseNamespace);
            writer.WriteAttributeString("Type", PasswordDigestType);
            writer.WriteString(_digest);
            writer.WriteEndElement();
            writer.WriteStartElement("wsse", "Nonce", WsseNamespace);
            writer.WriteAttributeString("EncodingType", Base64EncodingType);
            writer.WriteString(_nonce);
            writer.WriteEndElement();
            writer.WriteElementString("wsu", "Created", WsuNamespace, _created);
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Adds a fresh <see cref="UsernameTokenHeader"/> (new nonce, current time) to each request
    /// of the endpoint it is added to.
    /// </summary>
    public class UsernameTokenBehavior : IEndpointBehavior, IClientMessageInspector
    {
        private readonly string _userName;
        private readonly string _password;

        public UsernameTokenBehavior(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        public object? BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            request.Headers.Add(new UsernameTokenHeader(_userName, _password, DateTime.UtcNow));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object? correlationState)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.ClientMessageInspectors.Add(this);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
