using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using OnvifDevice;
using SharpOnvifClient;
using SharpOnvifClient.Analytics;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Security;
using SharpOnvifCommon.Soap;
using SharpOnvifCommon.Xml;

namespace SharpOnvifClient.Tests;

public class SimpleOnvifClientTests : IDisposable
{
    private readonly OnvifDeviceStandIn _device = OnvifDeviceStandIn.Start(0, "admin", "secret", "rtsp://127.0.0.1:8554/test", discoveryPort: 0);

    public void Dispose() => _device.Dispose();

    [Fact]
    public async Task GetProfilesReadsProfilesWithPtzConfiguration()
    {
        using var client = new SimpleOnvifClient(_device.DeviceServiceUrl, "admin", "secret");

        var profiles = await client.GetProfilesAsync();

        var profile = Assert.Single(profiles.Profiles, p => p.token == "Profile_1");
        var ptz = profile.PTZConfiguration;
        Assert.NotNull(ptz);
        Assert.False(string.IsNullOrEmpty(ptz.DefaultContinuousPanTiltVelocitySpace));
        Assert.NotNull(ptz.PanTiltLimits?.Range?.XRange);
        Assert.True(ptz.PanTiltLimits.Range.XRange.Min < ptz.PanTiltLimits.Range.XRange.Max);
    }

    [Fact]
    public async Task WrongPasswordFails()
    {
        using var client = new SimpleOnvifClient(_device.DeviceServiceUrl, "admin", "wrong");

        await Assert.ThrowsAsync<SoapFaultException>(() => client.GetProfilesAsync());
    }

    [Fact]
    public async Task AnalyticsEnginePortAnswersThroughWcfChannel()
    {
        var binding = new CustomBinding(
            new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, System.Text.Encoding.UTF8),
            new HttpTransportBindingElement());
        var factory = new ChannelFactory<AnalyticsEnginePort>(binding, new EndpointAddress(_device.BaseUrl + "/onvif/analytics_service"));
        var channel = factory.CreateChannel();
        try
        {
            SupportedAnalyticsModules modules;
            using (new OperationContextScope((IContextChannel)channel))
            {
                OperationContext.Current.OutgoingMessageHeaders.Add(new UsernameTokenHeader("admin", "secret"));
                modules = await channel.GetSupportedAnalyticsModulesAsync("VideoAnalyticsConfiguration_1");
            }
            Assert.NotEmpty(modules.AnalyticsModuleDescription);
        }
        finally
        {
            ((IClientChannel)channel).Abort();
            factory.Abort();
        }
    }

    /// <summary>The WS-UsernameToken security header written by 003's authentication, carried as a WCF header.</summary>
    private sealed class UsernameTokenHeader : MessageHeader
    {
        private readonly XmlElement _token;

        public UsernameTokenHeader(string user, string password)
        {
            var settings = new ClientSettings { Credentials = new System.Net.NetworkCredential(user, password) };
            var header = new DigestClientAuthentication(DigestAuthentication.WsUsernameToken).CreateSecurityHeader("", settings);
            var doc = new XmlDocument();
            using (var writer = doc.CreateNavigator()!.AppendChild())
                header(new XmlContractWriter(writer));
            _token = (XmlElement)doc.DocumentElement!.FirstChild!;
        }

        public override string Name => "Security";

        public override string Namespace => DigestClientAuthentication.WsseNamespace;

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion) => _token.WriteTo(writer);
    }
}
