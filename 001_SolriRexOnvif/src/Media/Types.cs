namespace SolriRex.Onvif.Media
{
    using System.Xml;
    using System.Xml.Serialization;

    // ONVIF schema (tt) types of the media services. Elements the callers never read are kept
    // as XML (Any), so a configuration read from a device goes back to it unchanged.

    [XmlType(Namespace = Ns.Tt)]
    public class ConfigurationEntity
    {
        public string Name;
        public int UseCount;
        [XmlAttribute] public string token;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class Profile
    {
        public string Name;
        public VideoSourceConfiguration VideoSourceConfiguration;
        public AudioSourceConfiguration AudioSourceConfiguration;
        public VideoEncoderConfiguration VideoEncoderConfiguration;
        public AudioEncoderConfiguration AudioEncoderConfiguration;
        public PTZConfiguration PTZConfiguration;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public string token;
        [XmlAttribute("fixed")] public bool @fixed;
        [XmlIgnore] public bool fixedSpecified;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoSourceConfiguration : ConfigurationEntity
    {
        public string SourceToken;
        public IntRectangle Bounds;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class AudioSourceConfiguration : ConfigurationEntity
    {
        public string SourceToken;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class IntRectangle
    {
        [XmlAttribute] public int x;
        [XmlAttribute] public int y;
        [XmlAttribute] public int width;
        [XmlAttribute] public int height;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoEncoderConfiguration : ConfigurationEntity
    {
        public VideoEncoding Encoding;
        public VideoResolution Resolution;
        public float Quality;
        public VideoRateControl RateControl;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public enum VideoEncoding { JPEG, MPEG4, H264 }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoResolution
    {
        public int Width;
        public int Height;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoRateControl
    {
        public int FrameRateLimit;
        public int EncodingInterval;
        public int BitrateLimit;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class AudioEncoderConfiguration : ConfigurationEntity
    {
        public AudioEncoding Encoding;
        public int Bitrate;
        public int SampleRate;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public enum AudioEncoding { G711, G726, AAC }

    [XmlType(Namespace = Ns.Tt)]
    public class AudioEncoderConfigurationOptions
    {
        [XmlElement("Options")] public AudioEncoderConfigurationOption[] Options;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class AudioEncoderConfigurationOption
    {
        public AudioEncoding Encoding;
        [XmlArrayItem("Items", IsNullable = false)] public int[] BitrateList;
        [XmlArrayItem("Items", IsNullable = false)] public int[] SampleRateList;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class PTZConfiguration : ConfigurationEntity
    {
        public string NodeToken;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoSource
    {
        public float Framerate;
        public VideoResolution Resolution;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public string token;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class AudioSource
    {
        public int Channels;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public string token;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class StreamSetup
    {
        public StreamType Stream;
        public Transport Transport;
    }

    [XmlType(Namespace = Ns.Tt)]
    public enum StreamType
    {
        [XmlEnum("RTP-Unicast")] RTPUnicast,
        [XmlEnum("RTP-Multicast")] RTPMulticast,
    }

    [XmlType(Namespace = Ns.Tt)]
    public class Transport
    {
        public TransportProtocol Protocol;
        public Transport Tunnel;
    }

    [XmlType(Namespace = Ns.Tt)]
    public enum TransportProtocol { UDP, TCP, RTSP, HTTP }

    [XmlType(Namespace = Ns.Tt)]
    public class MediaUri
    {
        public string Uri;
        public bool InvalidAfterConnect;
        public bool InvalidAfterReboot;
        public string Timeout;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class IntRange
    {
        public int Min;
        public int Max;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class FloatRange
    {
        public float Min;
        public float Max;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class JpegOptions
    {
        [XmlElement("ResolutionsAvailable")] public VideoResolution[] ResolutionsAvailable;
        public IntRange FrameRateRange;
        public IntRange EncodingIntervalRange;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class Mpeg4Options : JpegOptions
    {
        public IntRange GovLengthRange;
        [XmlElement("Mpeg4ProfilesSupported")] public string[] Mpeg4ProfilesSupported;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class H264Options : JpegOptions
    {
        public IntRange GovLengthRange;
        [XmlElement("H264ProfilesSupported")] public string[] H264ProfilesSupported;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class VideoEncoderOptionsExtension
    {
        [XmlAnyElement] public XmlElement[] Any;
    }
}
