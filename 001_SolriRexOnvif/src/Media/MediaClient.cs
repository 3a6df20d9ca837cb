namespace SolriRex.Onvif.Media
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    [ServiceContract(Namespace = Ns.Trt, ConfigurationName = "Quick.Onvif.Media.Media")]
    public interface MediaPort
    {
        [OperationContract(Action = Ns.Trt + "/GetProfiles", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetProfilesResponse> GetProfilesAsync(GetProfilesRequest request);

        [OperationContract(Action = Ns.Trt + "/GetStreamUri", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "MediaUri")]
        Task<MediaUri> GetStreamUriAsync(StreamSetup StreamSetup, string ProfileToken);

        [OperationContract(Action = Ns.Trt + "/GetVideoSources", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetVideoSourcesResponse> GetVideoSourcesAsync(GetVideoSourcesRequest request);

        [OperationContract(Action = Ns.Trt + "/GetAudioSources", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetAudioSourcesResponse> GetAudioSourcesAsync(GetAudioSourcesRequest request);

        [OperationContract(Action = Ns.Trt + "/GetAudioEncoderConfigurationOptions", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "Options")]
        Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken);

        [OperationContract(Action = Ns.Trt + "/SetAudioEncoderConfiguration", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task SetAudioEncoderConfigurationAsync(AudioEncoderConfiguration Configuration, bool ForcePersistence);
    }

    /// <summary>Client of the media service (trt, ver10).</summary>
    public class MediaClient : OnvifServiceClient<MediaPort>
    {
        public MediaClient(ClientFactory factory, string xaddr) : base(factory, xaddr)
        {
        }

        /// <summary>Media service of a connected device, at the address from its capabilities.</summary>
        public MediaClient(OnvifClient client)
            : this(client.ClientFactory, client.Capabilities?.Media?.XAddr ?? throw new InvalidOperationException("Media service not available"))
        {
        }

        public Task<GetProfilesResponse> GetProfilesAsync() => Channel.GetProfilesAsync(new GetProfilesRequest());
        public Task<MediaUri> GetStreamUriAsync(StreamSetup streamSetup, string profileToken) => Channel.GetStreamUriAsync(streamSetup, profileToken);
        public Task<GetVideoSourcesResponse> GetVideoSourcesAsync() => Channel.GetVideoSourcesAsync(new GetVideoSourcesRequest());
        public Task<GetAudioSourcesResponse> GetAudioSourcesAsync() => Channel.GetAudioSourcesAsync(new GetAudioSourcesRequest());
        public Task<AudioEncoderConfigurationOptions> GetAudioEncoderConfigurationOptionsAsync(string configurationToken, string profileToken)
            => Channel.GetAudioEncoderConfigurationOptionsAsync(configurationToken, profileToken);
        public Task SetAudioEncoderConfigurationAsync(AudioEncoderConfiguration configuration, bool forcePersistence)
            => Channel.SetAudioEncoderConfigurationAsync(configuration, forcePersistence);

        /// <summary>
        /// RTSP address of a profile's stream: RTP over RTSP, unicast or multicast.
        /// </summary>
        public async Task<string> QuickOnvif_GetStreamUriAsync(string profileToken, bool unicast)
        {
            var setup = new StreamSetup
            {
                Stream = unicast ? StreamType.RTPUnicast : StreamType.RTPMulticast,
                Transport = new Transport { Protocol = TransportProtocol.RTSP }
            };
            var uri = await GetStreamUriAsync(setup, profileToken);
            return uri?.Uri;
        }
    }

    internal static class Ns
    {
        public const string Trt = "http://www.onvif.org/ver10/media/wsdl";
        public const string Tt = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = Ns.Trt, IsWrapped = true)]
    public class GetProfilesRequest { }

    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = Ns.Trt, IsWrapped = true)]
    public class GetProfilesResponse
    {
        [MessageBodyMember(Namespace = Ns.Trt, Order = 0)]
        [XmlElement("Profiles")]
        public Profile[] Profiles;
    }

    [MessageContract(WrapperName = "GetVideoSources", WrapperNamespace = Ns.Trt, IsWrapped = true)]
    public class GetVideoSourcesRequest { }

    [MessageContract(WrapperName = "GetVideoSourcesResponse", WrapperNamespace = Ns.Trt, IsWrapped = true)]
    public class GetVideoSourcesResponse
    {
        [MessageBodyMember(Namespace = Ns.Trt, Order = 0)]
        [XmlElement("VideoSources")]
        public VideoSource[] VideoSources;
    }

    [MessageContract(WrapperName = "GetAudioSources", WrapperNamespace = Ns.Trt, IsWrapped = true)]
    public class GetAudioSourcesRequest { }

    [MessageContract(WrapperName = "GetAudioSourcesResponse", WrapperNamespace = Ns.Trt, IsWrapped = true)]
    public class GetAudioSourcesResponse
    {
        [MessageBodyMember(Namespace = Ns.Trt, Order = 0)]
        [XmlElement("AudioSources")]
        public AudioSource[] AudioSources;
    }
}
