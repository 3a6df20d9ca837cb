namespace SolriRex.Onvif
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    using SolriRex.Onvif.Common;
    using SolriRex.Onvif.Device;

    /// <summary>
    /// Where the device is and how to log in. The device service is at
    /// Scheme://Host:Port/onvif/device_service.
    /// </summary>
    public class OnvifClientOptions
    {
        public string Scheme { get; set; } = "http";
        public string Host { get; set; }
        public int Port { get; set; } = 80;
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// HTTP authentication on top of the WS-UsernameToken header: None sends the header only;
        /// Basic and Digest also answer the device's HTTP challenge with the same user.
        /// </summary>
        public HttpClientCredentialType ClientCredentialType { get; set; } = HttpClientCredentialType.None;

        public string DeviceServiceAddress => $"{Scheme}://{Host}:{Port}/onvif/device_service";
    }

    /// <summary>
    /// Builds the SOAP 1.2 over HTTP binding and sets up each service client with the user's
    /// credentials.
    /// </summary>
    public class ClientFactory
    {
        public ClientFactory(OnvifClientOptions options)
        {
            Options = options;
            var encoding = new TextMessageEncodingBindingElement(MessageVersion.Soap12, System.Text.Encoding.UTF8);
            var transport = options.Scheme.Equals("https", StringComparison.OrdinalIgnoreCase)
                ? new HttpsTransportBindingElement()
                : new HttpTransportBindingElement();
            transport.MaxReceivedMessageSize = 16 * 1024 * 1024;
            transport.AuthenticationScheme = options.ClientCredentialType switch
            {
                HttpClientCredentialType.Basic => System.Net.AuthenticationSchemes.Basic,
                HttpClientCredentialType.Digest => System.Net.AuthenticationSchemes.Digest,
                _ => System.Net.AuthenticationSchemes.Anonymous
            };
            Binding = new CustomBinding(encoding, transport);
        }

        public OnvifClientOptions Options { get; }
        public Binding Binding { get; }

        /// <summary>Adds the credentials to a client before its channel is opened.</summary>
        public void Configure<TChannel>(ClientBase<TChannel> client) where TChannel : class
        {
            if (string.IsNullOrEmpty(Options.UserName))
            {
                return;
            }

            client.Endpoint.EndpointBehaviors.Add(new UsernameTokenBehavior(Options.UserName, Options.Password));
            switch (Options.ClientCredentialType)
            {
                case HttpClientCredentialType.Basic:
                    client.ClientCredentials.UserName.UserName = Options.UserName;
                    client.ClientCredentials.UserName.Password = Options.Password;
                    break;
                case HttpClientCredentialType.Digest:
                    client.ClientCredentials.HttpDigest.ClientCredential = new System.Net.NetworkCredential(Options.UserName, Options.Password);
                    break;
            }
        }
    }

    /// <summary>Base of the service clients: a WCF client for one service address.</summary>
    public abstract class OnvifServiceClient<TChannel> : ClientBase<TChannel> where TChannel : class
    {
        protected OnvifServiceClient(ClientFactory factory, string xaddr)
            : base(factory.Binding, new EndpointAddress(xaddr))
        {
            factory.Configure(this);
        }
    }

    /// <summary>
    /// A device: ConnectAsync reads its information, capabilities and services; the service
    /// clients are then built from <see cref="ClientFactory"/> and the addresses found.
    /// </summary>
    public class OnvifClient : IDisposable
    {
        public const string Media2Namespace = "http://www.onvif.org/ver20/media/wsdl";

        public OnvifClient(OnvifClientOptions options)
        {
            Options = options;
            ClientFactory = new ClientFactory(options);
        }

        public OnvifClientOptions Options { get; }
        public ClientFactory ClientFactory { get; }
        public DeviceClient DeviceClient { get; private set; }
        public GetDeviceInformationResponse DeviceInformation { get; private set; }
        public Capabilities Capabilities { get; private set; }
        public Service[] Services { get; private set; }

        public async Task ConnectAsync()
        {
            DeviceClient ??= new DeviceClient(ClientFactory, Options.DeviceServiceAddress);
            DeviceInformation = await DeviceClient.GetDeviceInformationAsync();
            Capabilities = await DeviceClient.GetCapabilitiesAsync(new[] { CapabilityCategory.All });
            try
            {
                Services = await DeviceClient.GetServicesAsync(false);
            }
            catch (FaultException)
            {
                // GetServices is optional for older devices; their addresses come from Capabilities.
                Services = null;
            }
        }

        /// <summary>Address of the service with this WSDL namespace, from GetServices.</summary>
        public string GetServiceAddress(string serviceNamespace)
            => Services?.FirstOrDefault(s => s.Namespace == serviceNamespace)?.XAddr;

        public void Dispose()
        {
            var client = DeviceClient;
            if (client == null)
            {
                return;
            }

            if (client.State == CommunicationState.Faulted)
            {
                client.Abort();
                return;
            }

            try
            {
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
            }
        }
    }
}
