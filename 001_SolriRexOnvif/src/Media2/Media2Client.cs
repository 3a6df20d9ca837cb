namespace SolriRex.Onvif.Media2
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;
    using SolriRex.Onvif.Media;

    [ServiceContract(Namespace = Ns.Tr2, ConfigurationName = "Quick.Onvif.Media2.Media2")]
    public interface Media2Port
    {
        [OperationContract(Action = Ns.Tr2 + "/GetProfiles", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetProfilesResponse> GetProfilesAsync(GetProfilesRequest request);

        [OperationContract(Action = Ns.Tr2 + "/GetStreamUri", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetStreamUriResponse> GetStreamUriAsync(GetStreamUriRequest request);

        [OperationContract(Action = Ns.Tr2 + "/GetVideoEncoderConfigurations", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurationsAsync(GetVideoEncoderConfigurationsRequest request);

        [OperationContract(Action = Ns.Tr2 + "/GetVideoEncoderConfigurationOptions", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptionsAsync(GetVideoEncoderConfigurationOptionsRequest request);

        [OperationContract(Action = Ns.Tr2 + "/SetVideoEncoderConfiguration", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task SetVideoEncoderConfigurationAsync(VideoEncoder2Configuration Configuration);
    }

    /// <summary>Client of the media2 service (tr2, ver20).</summary>
    public class Media2Client : OnvifServiceClient<Media2Port>
    {
        public Media2Client(ClientFactory factory, string xaddr) : base(factory, xaddr)
        {
        }

        /// <summary>
        /// Media2 service of a connected device: the address GetServices gave for ver20/media,
        /// else the media address.
        /// </summary>
        public Media2Client(OnvifClient client)
            : this(client.ClientFactory, client.GetServiceAddress(OnvifClient.Media2Namespace)
                ?? client.Capabilities?.Media?.XAddr
                ?? throw new InvalidOperationException("Media2 service not available"))
        {
        }

        /// <param name="token">Only this profile, or all when null.</param>
        /// <param name="type">Configuration types to include in each profile ("All" for every one).</param>
        public Task<GetProfilesResponse> GetProfilesAsync(string token, string[] type)
            => Channel.GetProfilesAsync(new GetProfilesRequest { Token = token, Type = type });

        public Task<GetStreamUriResponse> GetStreamUriAsync(string protocol, string profileToken)
            => Channel.GetStreamUriAsync(new GetStreamUriRequest { Protocol = protocol, ProfileToken = profileToken });

        public Task<GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurationsAsync(string configurationToken, string profileToken)
            => Channel.GetVideoEncoderConfigurationsAsync(new GetVideoEncoderConfigurationsRequest { ConfigurationToken = configurationToken, ProfileToken = profileToken });

        public Task<GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptionsAsync(string configurationToken, string profileToken)
            => Channel.GetVideoEncoderConfigurationOptionsAsync(new GetVideoEncoderConfigurationOptionsRequest { ConfigurationToken = configurationToken, ProfileToken = profileToken });

        public Task SetVideoEncoderConfigurationAsync(VideoEncoder2Configuration configuration)
            => Channel.SetVideoEncoderConfigurationAsync(configuration);
    }

    internal static class Ns
    {
        public const string Tr2 = "http://www.onvif.org/ver20/media/wsdl";
        public const string Tt = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetProfilesRequest
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)] public string Token;
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 1)][XmlElement("Type")] public string[] Type;
    }

    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetProfilesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)][XmlElement("Profiles")] public MediaProfile[] Profiles;
    }

    [MessageContract(WrapperName = "GetStreamUri", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetStreamUriRequest
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)] public string Protocol;
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 1)] public string ProfileToken;
    }

    [MessageContract(WrapperName = "GetStreamUriResponse", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetStreamUriResponse
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)] public string Uri;
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurations", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetVideoEncoderConfigurationsRequest
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)] public string ConfigurationToken;
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 1)] public string ProfileToken;
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationsResponse", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetVideoEncoderConfigurationsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)][XmlElement("Configurations")] public VideoEncoder2Configuration[] Configurations;
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptions", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetVideoEncoderConfigurationOptionsRequest
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)] public string ConfigurationToken;
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 1)] public string ProfileToken;
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptionsResponse", WrapperNamespace = Ns.Tr2, IsWrapped = true)]
    public class GetVideoEncoderConfigurationOptionsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tr2, Order = 0)][XmlElement("Options")] public VideoEncoder2ConfigurationOptions[] Options;
    }

    [XmlType(Namespace = Ns.Tr2)]
    public class MediaProfile
    {
        public string Name;
        public ConfigurationSet Configurations;
        [XmlAttribute] public string token;
        [XmlAttribute("fixed")] public bool @fixed;
        [XmlIgnore] public bool fixedSpecified;
    }

    [XmlType(Namespace = Ns.Tr2)]
    public class ConfigurationSet
    {
        public VideoSourceConfiguration VideoSource;
        public AudioSourceConfiguration AudioSource;
        public VideoEncoder2Configuration VideoEncoder;
        [XmlAnyElement("AudioEncoder", Namespace = Ns.Tr2)] public XmlElement AudioEncoder;
        [XmlAnyElement("Analytics", Namespace = Ns.Tr2)] public XmlElement Analytics;
        public PTZConfiguration PTZ;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoEncoder2Configuration : ConfigurationEntity
    {
        public string Encoding;
        public VideoResolution2 Resolution;
        public VideoRateControl2 RateControl;
        [XmlAnyElement("Multicast", Namespace = Ns.Tt)] public XmlElement Multicast;
        public float Quality;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public int GovLength;
        [XmlIgnore] public bool GovLengthSpecified;
        [XmlAttribute] public string Profile;
        [XmlAttribute] public bool GuaranteedFrameRate;
        [XmlIgnore] public bool GuaranteedFrameRateSpecified;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoResolution2
    {
        public int Width;
        public int Height;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoRateControl2
    {
        public float FrameRateLimit;
        public int BitrateLimit;
        [XmlAttribute] public bool ConstantBitRate;
        [XmlIgnore] public bool ConstantBitRateSpecified;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoEncoder2ConfigurationOptions
    {
        public string Encoding;
        public FloatRange QualityRange;
        [XmlElement("ResolutionsAvailable")] public VideoResolution2[] ResolutionsAvailable;
        public IntRange BitrateRange;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public int[] GovLengthRange;
        [XmlAttribute] public float[] FrameRatesSupported;
        [XmlAttribute] public string[] ProfilesSupported;
        [XmlAttribute] public bool ConstantBitRateSupported;
        [XmlIgnore] public bool ConstantBitRateSupportedSpecified;
        [XmlAttribute] public bool GuaranteedFrameRateSupported;
        [XmlIgnore] public bool GuaranteedFrameRateSupportedSpecified;
    }
}
