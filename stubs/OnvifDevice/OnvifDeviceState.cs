// Stand-in ONVIF device for runs and tests: not part of the program.
// The device's state and the ONVIF operations on it (Device, Media, Media2, PTZ, Imaging, Recording,
// Analytics), dispatched on the namespace and name of the SOAP body's first element. Every answer is
// written from the state that the calls before it left.
using System.Globalization;
using System.Security;
using System.Xml;
using System.Xml.Linq;

namespace OnvifDevice;

public sealed class OnvifDeviceState
{
    public const string Tds = "http://www.onvif.org/ver10/device/wsdl";
    public const string Trt = "http://www.onvif.org/ver10/media/wsdl";
    public const string Tr2 = "http://www.onvif.org/ver20/media/wsdl";
    public const string Tptz = "http://www.onvif.org/ver20/ptz/wsdl";
    public const string Timg = "http://www.onvif.org/ver20/imaging/wsdl";
    public const string Trc = "http://www.onvif.org/ver10/recording/wsdl";
    public const string Tan = "http://www.onvif.org/ver20/analytics/wsdl";
    public const string Tt = "http://www.onvif.org/ver10/schema";

    internal const string NamespaceDeclarations =
        $"xmlns:tds=\"{Tds}\" xmlns:trt=\"{Trt}\" xmlns:tr2=\"{Tr2}\" xmlns:tptz=\"{Tptz}\" xmlns:timg=\"{Timg}\" " +
        $"xmlns:trc=\"{Trc}\" xmlns:tan=\"{Tan}\" xmlns:tt=\"{Tt}\" xmlns:ter=\"http://www.onvif.org/ver10/error\" " +
        "xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"";

    const string PosPT = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace";
    const string PosZ = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace";
    const string TransPT = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace";
    const string TransZ = "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace";
    const string VelPT = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace";
    const string VelZ = "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace";
    const string SpeedPT = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace";
    const string SpeedZ = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace";

    public const string ProfileToken = "Profile_1";
    public const string VideoSourceToken = "VideoSource_1";
    public const string AudioSourceToken = "AudioSource_1";
    const string VscToken = "VideoSourceConfiguration_1", AscToken = "AudioSourceConfiguration_1";
    const string VecToken = "VideoEncoderConfiguration_1", AecToken = "AudioEncoderConfiguration_1";
    const string PtzConfigToken = "PTZConfiguration_1", PtzNodeToken = "PTZNode_1";
    const string AnalyticsToken = "VideoAnalyticsConfiguration_1";
    static readonly (int W, int H)[] Resolutions = { (1920, 1080), (1280, 720), (640, 480), (640, 360) };
    /// <summary>Generic units per second that a continuous move at velocity 1 covers.</summary>
    const float MoveRate = 0.5f;

    readonly object _lock = new();
    readonly Func<string> _baseUrl;
    DateTime _lastAdvance = DateTime.UtcNow;
    float _vPan, _vTilt, _vZoom, _vFocus;
    DateTime? _moveUntil;
    int _nextPreset = 1, _nextRecording = 2;

    public OnvifDeviceState(string rtspUrl, Func<string> baseUrl)
    {
        RtspUrl = rtspUrl;
        _baseUrl = baseUrl;
        Recordings.Add(new Recording("Recording_1", "Camera stand-in", "Profile_1 stream"));
    }

    public string RtspUrl { get; set; }
    public string User { get; set; } = "";
    public Guid DeviceUuid { get; } = Guid.NewGuid();
    public string Hostname { get; set; } = "onvif-standin";
    public List<string> Scopes { get; } = new()
    {
        "onvif://www.onvif.org/type/video_encoder", "onvif://www.onvif.org/type/ptz", "onvif://www.onvif.org/Profile/Streaming",
        "onvif://www.onvif.org/Profile/T", "onvif://www.onvif.org/name/StandIn", "onvif://www.onvif.org/hardware/StandInCam",
        "onvif://www.onvif.org/location/loopback",
    };

    // PTZ
    public float Pan { get; private set; }
    public float Tilt { get; private set; }
    public float Zoom { get; private set; }
    public (float Pan, float Tilt, float Zoom) Home { get; private set; }
    public List<Preset> Presets { get; } = new();
    public bool PtzMoving => _vPan != 0 || _vTilt != 0 || _vZoom != 0;

    // Imaging
    public float Brightness { get; private set; } = 50;
    public float ColorSaturation { get; private set; } = 50;
    public float Contrast { get; private set; } = 50;
    public float Sharpness { get; private set; } = 50;
    public string IrCutFilter { get; private set; } = "AUTO";
    public string AutoFocusMode { get; private set; } = "AUTO";
    public float FocusDefaultSpeed { get; private set; } = 0.5f;
    public float FocusPosition { get; private set; } = 0.5f;

    // Video and audio encoder configuration (one profile)
    public string VideoEncoderName { get; private set; } = "MainStream";
    public string VideoEncoding { get; private set; } = "H264";
    public int Width { get; private set; } = 640;
    public int Height { get; private set; } = 480;
    public float Quality { get; private set; } = 5;
    public int FrameRate { get; private set; } = 15;
    public int EncodingInterval { get; private set; } = 1;
    public int Bitrate { get; private set; } = 1024;
    public int GovLength { get; private set; } = 30;
    public string H264Profile { get; private set; } = "Main";
    public string AudioEncoding { get; private set; } = "AAC";
    public int AudioBitrate { get; private set; } = 64;
    public int AudioSampleRate { get; private set; } = 16;

    public List<Recording> Recordings { get; } = new();
    public int CellMotionSensitivity { get; private set; } = 50;

    public sealed record Preset(string Token, string Name, float Pan, float Tilt, float Zoom);
    public sealed record Recording(string Token, string SourceName, string Content);

    public string Dispatch(XElement req)
    {
        lock (_lock)
        {
            Advance();
            var op = req.Name.LocalName;
            return req.Name.NamespaceName switch
            {
                Tds => Device(op, req),
                Trt => Media(op, req),
                Tr2 => Media2(op, req),
                Tptz => Ptz(op, req),
                Timg => Imaging(op, req),
                Trc => RecordingService(op, req),
                Tan => Analytics(op, req),
                _ => throw NotSupported(req.Name.ToString()),
            };
        }
    }

    // ---------------------------------------------------------------- Device
    string Device(string op, XElement r) => op switch
    {
        "GetDeviceInformation" => "<tds:GetDeviceInformationResponse><tds:Manufacturer>StandIn</tds:Manufacturer><tds:Model>StandInCam</tds:Model>" +
            "<tds:FirmwareVersion>1.0.0</tds:FirmwareVersion><tds:SerialNumber>" + DeviceUuid.ToString("N")[..12] +
            "</tds:SerialNumber><tds:HardwareId>StandInCam-1</tds:HardwareId></tds:GetDeviceInformationResponse>",
        "GetCapabilities" => $"<tds:GetCapabilitiesResponse><tds:Capabilities>{Capabilities(r)}</tds:Capabilities></tds:GetCapabilitiesResponse>",
        "GetServices" => $"<tds:GetServicesResponse>{Services(Bool(Val(r, "IncludeCapability")))}</tds:GetServicesResponse>",
        "GetServiceCapabilities" => $"<tds:GetServiceCapabilitiesResponse>{ServiceCapabilities(Tds)}</tds:GetServiceCapabilitiesResponse>",
        "GetSystemDateAndTime" => SystemDateAndTime(),
        "GetNetworkInterfaces" => "<tds:GetNetworkInterfacesResponse><tds:NetworkInterfaces token=\"eth0\"><tt:Enabled>true</tt:Enabled>" +
            "<tt:Info><tt:Name>eth0</tt:Name><tt:HwAddress>02:00:00:00:00:01</tt:HwAddress><tt:MTU>1500</tt:MTU></tt:Info>" +
            "<tt:IPv4><tt:Enabled>true</tt:Enabled><tt:Config><tt:Manual><tt:Address>127.0.0.1</tt:Address><tt:PrefixLength>8</tt:PrefixLength></tt:Manual>" +
            "<tt:DHCP>false</tt:DHCP></tt:Config></tt:IPv4></tds:NetworkInterfaces></tds:GetNetworkInterfacesResponse>",
        "GetDNS" => "<tds:GetDNSResponse><tds:DNSInformation><tt:FromDHCP>false</tt:FromDHCP><tt:DNSManual><tt:Type>IPv4</tt:Type>" +
            "<tt:IPv4Address>127.0.0.1</tt:IPv4Address></tt:DNSManual></tds:DNSInformation></tds:GetDNSResponse>",
        "GetNTP" => "<tds:GetNTPResponse><tds:NTPInformation><tt:FromDHCP>false</tt:FromDHCP><tt:NTPManual><tt:Type>IPv4</tt:Type>" +
            "<tt:IPv4Address>127.0.0.1</tt:IPv4Address></tt:NTPManual></tds:NTPInformation></tds:GetNTPResponse>",
        "GetHostname" => $"<tds:GetHostnameResponse><tds:HostnameInformation><tt:FromDHCP>false</tt:FromDHCP><tt:Name>{X(Hostname)}</tt:Name></tds:HostnameInformation></tds:GetHostnameResponse>",
        "GetScopes" => "<tds:GetScopesResponse>" + string.Concat(Scopes.Select(s =>
            $"<tds:Scopes><tt:ScopeDef>Fixed</tt:ScopeDef><tt:ScopeItem>{X(s)}</tt:ScopeItem></tds:Scopes>")) + "</tds:GetScopesResponse>",
        "GetNetworkProtocols" => "<tds:GetNetworkProtocolsResponse><tds:NetworkProtocols><tt:Name>HTTP</tt:Name><tt:Enabled>true</tt:Enabled>" +
            $"<tt:Port>{new Uri(_baseUrl()).Port}</tt:Port></tds:NetworkProtocols><tds:NetworkProtocols><tt:Name>RTSP</tt:Name><tt:Enabled>true</tt:Enabled>" +
            $"<tt:Port>{RtspPort()}</tt:Port></tds:NetworkProtocols></tds:GetNetworkProtocolsResponse>",
        "GetNetworkDefaultGateway" => "<tds:GetNetworkDefaultGatewayResponse><tds:NetworkGateway><tt:IPv4Address>127.0.0.1</tt:IPv4Address>" +
            "</tds:NetworkGateway></tds:GetNetworkDefaultGatewayResponse>",
        "GetDiscoveryMode" => "<tds:GetDiscoveryModeResponse><tds:DiscoveryMode>Discoverable</tds:DiscoveryMode></tds:GetDiscoveryModeResponse>",
        "GetUsers" => $"<tds:GetUsersResponse><tds:User><tt:Username>{X(User)}</tt:Username><tt:UserLevel>Administrator</tt:UserLevel></tds:User></tds:GetUsersResponse>",
        "GetWsdlUrl" => "<tds:GetWsdlUrlResponse><tds:WsdlUrl>http://www.onvif.org/</tds:WsdlUrl></tds:GetWsdlUrlResponse>",
        _ => throw NotSupported(op),
    };

    static readonly (string Ns, string Path, string Version)[] ServiceList =
    {
        (Tds, "device_service", "2 60"), (Trt, "media_service", "2 60"), (Tr2, "media2_service", "2 60"),
        (Tptz, "ptz_service", "2 60"), (Timg, "imaging_service", "2 60"), (Trc, "recording_service", "2 60"),
        (Tan, "analytics_service", "2 60"),
    };

    public string ServiceUrl(string ns) => $"{_baseUrl()}/onvif/{ServiceList.First(s => s.Ns == ns).Path}";

    string Services(bool withCapabilities) => string.Concat(ServiceList.Select(s =>
        $"<tds:Service><tds:Namespace>{s.Ns}</tds:Namespace><tds:XAddr>{ServiceUrl(s.Ns)}</tds:XAddr>" +
        (withCapabilities ? $"<tds:Capabilities>{ServiceCapabilities(s.Ns)}</tds:Capabilities>" : "") +
        $"<tds:Version><tt:Major>{s.Version.Split(' ')[0]}</tt:Major><tt:Minor>{s.Version.Split(' ')[1]}</tt:Minor></tds:Version></tds:Service>"));

    static string ServiceCapabilities(string ns) => ns switch
    {
        Tds => "<tds:Capabilities><tds:Network IPFilter=\"false\" ZeroConfiguration=\"false\" IPVersion6=\"false\" DynDNS=\"false\" NTP=\"1\" HostnameFromDHCP=\"false\"/>" +
               "<tds:Security UsernameToken=\"true\" HttpDigest=\"true\"/><tds:System DiscoveryResolve=\"false\" DiscoveryBye=\"false\" RemoteDiscovery=\"false\" " +
               "SystemBackup=\"false\" SystemLogging=\"false\" FirmwareUpgrade=\"false\"/></tds:Capabilities>",
        Trt => "<trt:Capabilities SnapshotUri=\"false\" Rotation=\"false\"><trt:ProfileCapabilities MaximumNumberOfProfiles=\"1\"/>" +
               "<trt:StreamingCapabilities RTPMulticast=\"false\" RTP_TCP=\"true\" RTP_RTSP_TCP=\"true\"/></trt:Capabilities>",
        Tr2 => "<tr2:Capabilities SnapshotUri=\"false\"><tr2:ProfileCapabilities MaximumNumberOfProfiles=\"1\"/>" +
               "<tr2:StreamingCapabilities RTSPStreaming=\"true\" RTPMulticast=\"false\"/></tr2:Capabilities>",
        Tptz => "<tptz:Capabilities EFlip=\"false\" Reverse=\"false\" MoveStatus=\"true\" StatusPosition=\"true\"/>",
        Timg => "<timg:Capabilities ImageStabilization=\"false\"/>",
        Trc => "<trc:Capabilities DynamicRecordings=\"true\" DynamicTracks=\"false\" Encoding=\"H264 AAC\" MaxRecordings=\"8\" MaxRecordingJobs=\"0\"/>",
        _ => "<tan:Capabilities RuleSupport=\"false\" AnalyticsModuleSupport=\"true\"/>",
    };

    string Capabilities(XElement r)
    {
        var wanted = r.Elements().Where(e => e.Name.LocalName == "Category").Select(e => e.Value.Trim()).ToList();
        bool Want(string c) => wanted.Count == 0 || wanted.Contains("All") || wanted.Contains(c);
        if (!new[] { "Analytics", "Device", "Imaging", "Media", "PTZ" }.Any(Want))
            throw new SoapFault(false, "No such service", "ter:ActionNotSupported", "ter:NoSuchService");
        var sb = "";
        if (Want("Analytics")) sb += $"<tt:Analytics><tt:XAddr>{ServiceUrl(Tan)}</tt:XAddr><tt:RuleSupport>false</tt:RuleSupport><tt:AnalyticsModuleSupport>true</tt:AnalyticsModuleSupport></tt:Analytics>";
        if (Want("Device"))
            sb += $"<tt:Device><tt:XAddr>{ServiceUrl(Tds)}</tt:XAddr><tt:Network><tt:IPFilter>false</tt:IPFilter><tt:ZeroConfiguration>false</tt:ZeroConfiguration>" +
                  "<tt:IPVersion6>false</tt:IPVersion6><tt:DynDNS>false</tt:DynDNS></tt:Network><tt:System><tt:DiscoveryResolve>false</tt:DiscoveryResolve>" +
                  "<tt:DiscoveryBye>false</tt:DiscoveryBye><tt:RemoteDiscovery>false</tt:RemoteDiscovery><tt:SystemBackup>false</tt:SystemBackup>" +
                  "<tt:SystemLogging>false</tt:SystemLogging><tt:FirmwareUpgrade>false</tt:FirmwareUpgrade><tt:SupportedVersions><tt:Major>2</tt:Major>" +
                  "<tt:Minor>60</tt:Minor></tt:SupportedVersions></tt:System><tt:Security><tt:TLS1.1>false</tt:TLS1.1><tt:TLS1.2>false</tt:TLS1.2>" +
                  "<tt:OnboardKeyGeneration>false</tt:OnboardKeyGeneration><tt:AccessPolicyConfig>false</tt:AccessPolicyConfig><tt:X.509Token>false</tt:X.509Token>" +
                  "<tt:SAMLToken>false</tt:SAMLToken><tt:KerberosToken>false</tt:KerberosToken><tt:RELToken>false</tt:RELToken></tt:Security></tt:Device>";
        if (Want("Imaging")) sb += $"<tt:Imaging><tt:XAddr>{ServiceUrl(Timg)}</tt:XAddr></tt:Imaging>";
        if (Want("Media"))
            sb += $"<tt:Media><tt:XAddr>{ServiceUrl(Trt)}</tt:XAddr><tt:StreamingCapabilities><tt:RTPMulticast>false</tt:RTPMulticast>" +
                  "<tt:RTP_TCP>true</tt:RTP_TCP><tt:RTP_RTSP_TCP>true</tt:RTP_RTSP_TCP></tt:StreamingCapabilities></tt:Media>";
        if (Want("PTZ")) sb += $"<tt:PTZ><tt:XAddr>{ServiceUrl(Tptz)}</tt:XAddr></tt:PTZ>";
        if (wanted.Count == 0 || wanted.Contains("All"))
            sb += $"<tt:Extension><tt:Recording><tt:XAddr>{ServiceUrl(Trc)}</tt:XAddr><tt:ReceiverSource>false</tt:ReceiverSource>" +
                  "<tt:MediaProfileSource>true</tt:MediaProfileSource><tt:DynamicRecordings>true</tt:DynamicRecordings><tt:DynamicTracks>false</tt:DynamicTracks>" +
                  "<tt:MaxStringLength>64</tt:MaxStringLength></tt:Recording></tt:Extension>";
        return sb;
    }

    static string SystemDateAndTime()
    {
        var t = DateTime.UtcNow;
        return "<tds:GetSystemDateAndTimeResponse><tds:SystemDateAndTime><tt:DateTimeType>Manual</tt:DateTimeType><tt:DaylightSavings>false</tt:DaylightSavings>" +
               "<tt:TimeZone><tt:TZ>UTC0</tt:TZ></tt:TimeZone>" + DateTimeXml("UTCDateTime", t) + DateTimeXml("LocalDateTime", t) +
               "</tds:SystemDateAndTime></tds:GetSystemDateAndTimeResponse>";
    }

    static string DateTimeXml(string name, DateTime t) =>
        $"<tt:{name}><tt:Time><tt:Hour>{t.Hour}</tt:Hour><tt:Minute>{t.Minute}</tt:Minute><tt:Second>{t.Second}</tt:Second></tt:Time>" +
        $"<tt:Date><tt:Year>{t.Year}</tt:Year><tt:Month>{t.Month}</tt:Month><tt:Day>{t.Day}</tt:Day></tt:Date></tt:{name}>";

    int RtspPort() => Uri.TryCreate(RtspUrl, UriKind.Absolute, out var u) && u.Port > 0 ? u.Port : 554;

    // ---------------------------------------------------------------- Media (ver10)
    string Media(string op, XElement r)
    {
        switch (op)
        {
            case "GetServiceCapabilities": return $"<trt:GetServiceCapabilitiesResponse>{ServiceCapabilities(Trt)}</trt:GetServiceCapabilitiesResponse>";
            case "GetProfiles": return $"<trt:GetProfilesResponse>{Profile("trt:Profiles")}</trt:GetProfilesResponse>";
            case "GetProfile": CheckProfile(r); return $"<trt:GetProfileResponse>{Profile("trt:Profile")}</trt:GetProfileResponse>";
            case "GetStreamUri":
                CheckProfile(r);
                return $"<trt:GetStreamUriResponse><trt:MediaUri><tt:Uri>{X(RtspUrl)}</tt:Uri><tt:InvalidAfterConnect>false</tt:InvalidAfterConnect>" +
                       "<tt:InvalidAfterReboot>false</tt:InvalidAfterReboot><tt:Timeout>PT0S</tt:Timeout></trt:MediaUri></trt:GetStreamUriResponse>";
            case "GetVideoSources":
                return $"<trt:GetVideoSourcesResponse><trt:VideoSources token=\"{VideoSourceToken}\"><tt:Framerate>{FrameRate}</tt:Framerate>" +
                       $"<tt:Resolution><tt:Width>{Width}</tt:Width><tt:Height>{Height}</tt:Height></tt:Resolution></trt:VideoSources></trt:GetVideoSourcesResponse>";
            case "GetAudioSources":
                return $"<trt:GetAudioSourcesResponse><trt:AudioSources token=\"{AudioSourceToken}\"><tt:Channels>1</tt:Channels></trt:AudioSources></trt:GetAudioSourcesResponse>";
            case "GetVideoSourceConfigurations": return $"<trt:GetVideoSourceConfigurationsResponse>{VideoSourceConfig("trt:Configurations")}</trt:GetVideoSourceConfigurationsResponse>";
            case "GetAudioSourceConfigurations": return $"<trt:GetAudioSourceConfigurationsResponse>{AudioSourceConfig("trt:Configurations")}</trt:GetAudioSourceConfigurationsResponse>";
            case "GetVideoEncoderConfigurations": return $"<trt:GetVideoEncoderConfigurationsResponse>{VideoEncoderConfig("trt:Configurations")}</trt:GetVideoEncoderConfigurationsResponse>";
            case "GetAudioEncoderConfigurations": return $"<trt:GetAudioEncoderConfigurationsResponse>{AudioEncoderConfig("trt:Configurations")}</trt:GetAudioEncoderConfigurationsResponse>";
            case "GetVideoEncoderConfiguration": CheckConfig(r, VecToken); return $"<trt:GetVideoEncoderConfigurationResponse>{VideoEncoderConfig("trt:Configuration")}</trt:GetVideoEncoderConfigurationResponse>";
            case "GetAudioEncoderConfiguration": CheckConfig(r, AecToken); return $"<trt:GetAudioEncoderConfigurationResponse>{AudioEncoderConfig("trt:Configuration")}</trt:GetAudioEncoderConfigurationResponse>";
            case "GetVideoEncoderConfigurationOptions":
                CheckOptionalTokens(r, VecToken);
                return "<trt:GetVideoEncoderConfigurationOptionsResponse><trt:Options><tt:QualityRange><tt:Min>0</tt:Min><tt:Max>10</tt:Max></tt:QualityRange><tt:H264>" +
                       string.Concat(Resolutions.Select(x => $"<tt:ResolutionsAvailable><tt:Width>{x.W}</tt:Width><tt:Height>{x.H}</tt:Height></tt:ResolutionsAvailable>")) +
                       "<tt:GovLengthRange><tt:Min>1</tt:Min><tt:Max>300</tt:Max></tt:GovLengthRange><tt:FrameRateRange><tt:Min>1</tt:Min><tt:Max>30</tt:Max></tt:FrameRateRange>" +
                       "<tt:EncodingIntervalRange><tt:Min>1</tt:Min><tt:Max>1</tt:Max></tt:EncodingIntervalRange><tt:H264ProfilesSupported>Baseline</tt:H264ProfilesSupported>" +
                       "<tt:H264ProfilesSupported>Main</tt:H264ProfilesSupported><tt:H264ProfilesSupported>High</tt:H264ProfilesSupported></tt:H264></trt:Options>" +
                       "</trt:GetVideoEncoderConfigurationOptionsResponse>";
            case "GetAudioEncoderConfigurationOptions":
                CheckOptionalTokens(r, AecToken);
                return "<trt:GetAudioEncoderConfigurationOptionsResponse><trt:Options><tt:Options><tt:Encoding>AAC</tt:Encoding><tt:BitrateList>" +
                       "<tt:Items>32</tt:Items><tt:Items>64</tt:Items><tt:Items>128</tt:Items></tt:BitrateList><tt:SampleRateList><tt:Items>8</tt:Items>" +
                       "<tt:Items>16</tt:Items><tt:Items>48</tt:Items></tt:SampleRateList></tt:Options></trt:Options></trt:GetAudioEncoderConfigurationOptionsResponse>";
            case "SetVideoEncoderConfiguration":
            {
                var c = Child(r, "Configuration") ?? throw InvalidArg("ConfigModify", "Configuration missing");
                CheckToken(c.Attribute("token")?.Value, VecToken, "NoConfig");
                SetVideoEncoder(Val(c, "Name"), Val(c, "Encoding"), Int(Val(c, "Resolution", "Width")), Int(Val(c, "Resolution", "Height")),
                    Num(Val(c, "Quality")), Int(Val(c, "RateControl", "FrameRateLimit")), Int(Val(c, "RateControl", "EncodingInterval")),
                    Int(Val(c, "RateControl", "BitrateLimit")), Int(Val(c, "H264", "GovLength")), Val(c, "H264", "H264Profile"));
                return "<trt:SetVideoEncoderConfigurationResponse/>";
            }
            case "SetAudioEncoderConfiguration":
            {
                var c = Child(r, "Configuration") ?? throw InvalidArg("ConfigModify", "Configuration missing");
                CheckToken(c.Attribute("token")?.Value, AecToken, "NoConfig");
                var enc = Val(c, "Encoding") ?? AudioEncoding;
                var bitrate = Int(Val(c, "Bitrate")) ?? AudioBitrate;
                var rate = Int(Val(c, "SampleRate")) ?? AudioSampleRate;
                if (enc != "AAC" || !new[] { 32, 64, 128 }.Contains(bitrate) || !new[] { 8, 16, 48 }.Contains(rate))
                    throw InvalidArg("ConfigModify", "Audio encoder settings outside the options");
                (AudioEncoding, AudioBitrate, AudioSampleRate) = (enc, bitrate, rate);
                return "<trt:SetAudioEncoderConfigurationResponse/>";
            }
            default: throw NotSupported(op);
        }
    }

    string Profile(string element) =>
        $"<{element} token=\"{ProfileToken}\" fixed=\"true\"><tt:Name>MainStream</tt:Name>{VideoSourceConfig("tt:VideoSourceConfiguration")}" +
        $"{AudioSourceConfig("tt:AudioSourceConfiguration")}{VideoEncoderConfig("tt:VideoEncoderConfiguration")}{AudioEncoderConfig("tt:AudioEncoderConfiguration")}" +
        $"{AnalyticsConfig("tt:VideoAnalyticsConfiguration")}{PtzConfig("tt:PTZConfiguration")}</{element}>";

    string VideoSourceConfig(string e) =>
        $"<{e} token=\"{VscToken}\"><tt:Name>VideoSourceConfig</tt:Name><tt:UseCount>1</tt:UseCount><tt:SourceToken>{VideoSourceToken}</tt:SourceToken>" +
        $"<tt:Bounds x=\"0\" y=\"0\" width=\"{Width}\" height=\"{Height}\"/></{e}>";

    string AudioSourceConfig(string e) =>
        $"<{e} token=\"{AscToken}\"><tt:Name>AudioSourceConfig</tt:Name><tt:UseCount>1</tt:UseCount><tt:SourceToken>{AudioSourceToken}</tt:SourceToken></{e}>";

    const string NoMulticast = "<tt:Multicast><tt:Address><tt:Type>IPv4</tt:Type><tt:IPv4Address>0.0.0.0</tt:IPv4Address></tt:Address><tt:Port>0</tt:Port>" +
                               "<tt:TTL>0</tt:TTL><tt:AutoStart>false</tt:AutoStart></tt:Multicast>";

    string VideoEncoderConfig(string e) =>
        $"<{e} token=\"{VecToken}\"><tt:Name>{X(VideoEncoderName)}</tt:Name><tt:UseCount>1</tt:UseCount><tt:Encoding>{VideoEncoding}</tt:Encoding>" +
        $"<tt:Resolution><tt:Width>{Width}</tt:Width><tt:Height>{Height}</tt:Height></tt:Resolution><tt:Quality>{F(Quality)}</tt:Quality>" +
        $"<tt:RateControl><tt:FrameRateLimit>{FrameRate}</tt:FrameRateLimit><tt:EncodingInterval>{EncodingInterval}</tt:EncodingInterval>" +
        $"<tt:BitrateLimit>{Bitrate}</tt:BitrateLimit></tt:RateControl><tt:H264><tt:GovLength>{GovLength}</tt:GovLength><tt:H264Profile>{H264Profile}</tt:H264Profile>" +
        $"</tt:H264>{NoMulticast}<tt:SessionTimeout>PT60S</tt:SessionTimeout></{e}>";

    string AudioEncoderConfig(string e) =>
        $"<{e} token=\"{AecToken}\"><tt:Name>AudioEncoderConfig</tt:Name><tt:UseCount>1</tt:UseCount><tt:Encoding>{AudioEncoding}</tt:Encoding>" +
        $"<tt:Bitrate>{AudioBitrate}</tt:Bitrate><tt:SampleRate>{AudioSampleRate}</tt:SampleRate>{NoMulticast}<tt:SessionTimeout>PT60S</tt:SessionTimeout></{e}>";

    string AnalyticsConfig(string e) =>
        $"<{e} token=\"{AnalyticsToken}\"><tt:Name>AnalyticsConfig</tt:Name><tt:UseCount>1</tt:UseCount><tt:AnalyticsEngineConfiguration>" +
        $"<tt:AnalyticsModule Name=\"MyCellMotion\" Type=\"tt:CellMotionEngine\"><tt:Parameters><tt:SimpleItem Name=\"Sensitivity\" Value=\"{CellMotionSensitivity}\"/>" +
        $"</tt:Parameters></tt:AnalyticsModule></tt:AnalyticsEngineConfiguration><tt:RuleEngineConfiguration/></{e}>";

    void SetVideoEncoder(string? name, string? encoding, int? w, int? h, float? quality, int? fps, int? interval, int? bitrate, int? gov, string? profile)
    {
        var res = (W: w ?? Width, H: h ?? Height);
        var newEncoding = encoding ?? VideoEncoding;
        var newProfile = profile ?? H264Profile;
        var newQuality = quality ?? Quality;
        var newFps = fps ?? FrameRate;
        var newGov = gov ?? GovLength;
        if (newEncoding != "H264" || !Resolutions.Contains(res) || newQuality is < 0 or > 10 || newFps is < 1 or > 30 ||
            newGov is < 1 or > 300 || !new[] { "Baseline", "Main", "High" }.Contains(newProfile) || (interval ?? 1) != 1 || (bitrate ?? Bitrate) is < 32 or > 16384)
            throw InvalidArg("ConfigModify", "Video encoder settings outside the options");
        VideoEncoderName = name ?? VideoEncoderName;
        (VideoEncoding, Width, Height, Quality, FrameRate, EncodingInterval, Bitrate, GovLength, H264Profile) =
            (newEncoding, res.W, res.H, newQuality, newFps, 1, bitrate ?? Bitrate, newGov, newProfile);
    }

    // ---------------------------------------------------------------- Media2 (ver20)
    string Media2(string op, XElement r)
    {
        switch (op)
        {
            case "GetServiceCapabilities": return $"<tr2:GetServiceCapabilitiesResponse>{ServiceCapabilities(Tr2)}</tr2:GetServiceCapabilitiesResponse>";
            case "GetProfiles":
            {
                var token = Val(r, "Token");
                if (token != null) CheckToken(token, ProfileToken, "NoProfile");
                var types = r.Elements().Where(e => e.Name.LocalName == "Type").Select(e => e.Value.Trim()).ToList();
                bool Want(string t) => types.Contains("All") || types.Contains(t);
                var set = (Want("VideoSource") ? VideoSourceConfig("tr2:VideoSource") : "") + (Want("AudioSource") ? AudioSourceConfig("tr2:AudioSource") : "") +
                          (Want("VideoEncoder") ? VideoEncoder2Config("tr2:VideoEncoder") : "") + (Want("AudioEncoder") ? AudioEncoder2Config("tr2:AudioEncoder") : "") +
                          (Want("Analytics") ? AnalyticsConfig("tr2:Analytics") : "") + (Want("PTZ") ? PtzConfig("tr2:PTZ") : "");
                return $"<tr2:GetProfilesResponse><tr2:Profiles token=\"{ProfileToken}\" fixed=\"true\"><tr2:Name>MainStream</tr2:Name>" +
                       (set.Length > 0 ? $"<tr2:Configurations>{set}</tr2:Configurations>" : "") + "</tr2:Profiles></tr2:GetProfilesResponse>";
            }
            case "GetStreamUri":
                CheckProfile(r);
                return $"<tr2:GetStreamUriResponse><tr2:Uri>{X(RtspUrl)}</tr2:Uri></tr2:GetStreamUriResponse>";
            case "GetVideoSourceConfigurations":
                CheckOptionalTokens(r, VscToken);
                return $"<tr2:GetVideoSourceConfigurationsResponse>{VideoSourceConfig("tr2:Configurations")}</tr2:GetVideoSourceConfigurationsResponse>";
            case "GetVideoEncoderConfigurations":
                CheckOptionalTokens(r, VecToken);
                return $"<tr2:GetVideoEncoderConfigurationsResponse>{VideoEncoder2Config("tr2:Configurations")}</tr2:GetVideoEncoderConfigurationsResponse>";
            case "GetAudioEncoderConfigurations":
                CheckOptionalTokens(r, AecToken);
                return $"<tr2:GetAudioEncoderConfigurationsResponse>{AudioEncoder2Config("tr2:Configurations")}</tr2:GetAudioEncoderConfigurationsResponse>";
            case "GetVideoEncoderConfigurationOptions":
                CheckOptionalTokens(r, VecToken);
                return "<tr2:GetVideoEncoderConfigurationOptionsResponse><tr2:Options GovLengthRange=\"1 300\" FrameRatesSupported=\"30 25 15 10 5 1\" " +
                       "ProfilesSupported=\"Baseline Main High\" ConstantBitRateSupported=\"true\"><tt:Encoding>H264</tt:Encoding><tt:QualityRange><tt:Min>0</tt:Min>" +
                       "<tt:Max>10</tt:Max></tt:QualityRange>" +
                       string.Concat(Resolutions.Select(x => $"<tt:ResolutionsAvailable><tt:Width>{x.W}</tt:Width><tt:Height>{x.H}</tt:Height></tt:ResolutionsAvailable>")) +
                       "<tt:BitrateRange><tt:Min>32</tt:Min><tt:Max>16384</tt:Max></tt:BitrateRange></tr2:Options></tr2:GetVideoEncoderConfigurationOptionsResponse>";
            case "SetVideoEncoderConfiguration":
            {
                var c = Child(r, "Configuration") ?? throw InvalidArg("ConfigModify", "Configuration missing");
                CheckToken(c.Attribute("token")?.Value, VecToken, "NoConfig");
                var encoding = Val(c, "Encoding");
                SetVideoEncoder(Val(c, "Name"), encoding == "H264" ? "H264" : encoding, Int(Val(c, "Resolution", "Width")), Int(Val(c, "Resolution", "Height")),
                    Num(Val(c, "Quality")), (int?)Num(Val(c, "RateControl", "FrameRateLimit")), null, Int(Val(c, "RateControl", "BitrateLimit")),
                    Int(c.Attribute("GovLength")?.Value), c.Attribute("Profile")?.Value);
                return "<tr2:SetVideoEncoderConfigurationResponse/>";
            }
            default: throw NotSupported(op);
        }
    }

    string VideoEncoder2Config(string e) =>
        $"<{e} token=\"{VecToken}\" GovLength=\"{GovLength}\" Profile=\"{H264Profile}\"><tt:Name>{X(VideoEncoderName)}</tt:Name><tt:UseCount>1</tt:UseCount>" +
        $"<tt:Encoding>{VideoEncoding}</tt:Encoding><tt:Resolution><tt:Width>{Width}</tt:Width><tt:Height>{Height}</tt:Height></tt:Resolution>" +
        $"<tt:RateControl ConstantBitRate=\"false\"><tt:FrameRateLimit>{FrameRate}</tt:FrameRateLimit><tt:BitrateLimit>{Bitrate}</tt:BitrateLimit></tt:RateControl>" +
        $"<tt:Quality>{F(Quality)}</tt:Quality></{e}>";

    string AudioEncoder2Config(string e) =>
        $"<{e} token=\"{AecToken}\"><tt:Name>AudioEncoderConfig</tt:Name><tt:UseCount>1</tt:UseCount><tt:Encoding>MPEG4-GENERIC</tt:Encoding>" +
        $"<tt:Bitrate>{AudioBitrate}</tt:Bitrate><tt:SampleRate>{AudioSampleRate}</tt:SampleRate></{e}>";

    // ---------------------------------------------------------------- PTZ (ver20)
    string Ptz(string op, XElement r)
    {
        switch (op)
        {
            case "GetServiceCapabilities": return $"<tptz:GetServiceCapabilitiesResponse>{ServiceCapabilities(Tptz)}</tptz:GetServiceCapabilitiesResponse>";
            case "GetNodes": return $"<tptz:GetNodesResponse>{PtzNode("tptz:PTZNode")}</tptz:GetNodesResponse>";
            case "GetNode": CheckToken(Val(r, "NodeToken"), PtzNodeToken, "NoEntity"); return $"<tptz:GetNodeResponse>{PtzNode("tptz:PTZNode")}</tptz:GetNodeResponse>";
            case "GetConfigurations": return $"<tptz:GetConfigurationsResponse>{PtzConfig("tptz:PTZConfiguration")}</tptz:GetConfigurationsResponse>";
            case "GetConfiguration":
                CheckToken(Val(r, "PTZConfigurationToken"), PtzConfigToken, "NoConfig");
                return $"<tptz:GetConfigurationResponse>{PtzConfig("tptz:PTZConfiguration")}</tptz:GetConfigurationResponse>";
        }
        CheckProfile(r);
        switch (op)
        {
            case "GetStatus":
                return $"<tptz:GetStatusResponse><tptz:PTZStatus><tt:Position>{Vector(Pan, Tilt, Zoom, PosPT, PosZ)}</tt:Position><tt:MoveStatus>" +
                       $"<tt:PanTilt>{(_vPan != 0 || _vTilt != 0 ? "MOVING" : "IDLE")}</tt:PanTilt><tt:Zoom>{(_vZoom != 0 ? "MOVING" : "IDLE")}</tt:Zoom></tt:MoveStatus>" +
                       $"<tt:UtcTime>{XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)}</tt:UtcTime></tptz:PTZStatus></tptz:GetStatusResponse>";
            case "ContinuousMove":
            {
                var v = Child(r, "Velocity");
                _vPan = Attr(Child(v, "PanTilt"), "x") ?? 0;
                _vTilt = Attr(Child(v, "PanTilt"), "y") ?? 0;
                _vZoom = Attr(Child(v, "Zoom"), "x") ?? 0;
                if (new[] { _vPan, _vTilt, _vZoom }.Any(x => x is < -1 or > 1))
                {
                    _vPan = _vTilt = _vZoom = 0;
                    throw InvalidArg("InvalidVelocity", "Velocity outside the velocity space");
                }
                var timeout = Val(r, "Timeout");
                _moveUntil = DateTime.UtcNow + (timeout != null ? XmlConvert.ToTimeSpan(timeout) : TimeSpan.FromSeconds(60));
                return "<tptz:ContinuousMoveResponse/>";
            }
            case "RelativeMove":
            {
                var t = Child(r, "Translation");
                StopPtz(true, true);
                MoveTo(Pan + (Attr(Child(t, "PanTilt"), "x") ?? 0), Tilt + (Attr(Child(t, "PanTilt"), "y") ?? 0), Zoom + (Attr(Child(t, "Zoom"), "x") ?? 0), clamp: true);
                return "<tptz:RelativeMoveResponse/>";
            }
            case "AbsoluteMove":
            {
                var p = Child(r, "Position");
                StopPtz(true, true);
                MoveTo(Attr(Child(p, "PanTilt"), "x") ?? Pan, Attr(Child(p, "PanTilt"), "y") ?? Tilt, Attr(Child(p, "Zoom"), "x") ?? Zoom, clamp: false);
                return "<tptz:AbsoluteMoveResponse/>";
            }
            case "Stop":
                StopPtz(Bool(Val(r, "PanTilt"), true), Bool(Val(r, "Zoom"), true));
                return "<tptz:StopResponse/>";
            case "GetPresets":
                return "<tptz:GetPresetsResponse>" + string.Concat(Presets.Select(p =>
                    $"<tptz:Preset token=\"{X(p.Token)}\"><tt:Name>{X(p.Name)}</tt:Name><tt:PTZPosition>{Vector(p.Pan, p.Tilt, p.Zoom, PosPT, PosZ)}</tt:PTZPosition></tptz:Preset>")) +
                    "</tptz:GetPresetsResponse>";
            case "SetPreset":
            {
                var token = Val(r, "PresetToken");
                var name = Val(r, "PresetName");
                var existing = token == null ? null : Presets.FirstOrDefault(p => p.Token == token) ?? throw InvalidArg("NoToken", "No such preset token");
                if (name != null && Presets.Any(p => p.Name == name && p.Token != token)) throw InvalidArg("PresetExist", "A preset with this name exists");
                if (existing == null && Presets.Count >= 100) throw new SoapFault(false, "Too many presets", "ter:Action", "ter:TooManyPresets");
                token ??= $"Preset_{_nextPreset++}";
                var preset = new Preset(token, name ?? existing?.Name ?? token, Pan, Tilt, Zoom);
                if (existing != null) Presets[Presets.IndexOf(existing)] = preset; else Presets.Add(preset);
                return $"<tptz:SetPresetResponse><tptz:PresetToken>{X(token)}</tptz:PresetToken></tptz:SetPresetResponse>";
            }
            case "GotoPreset":
            {
                var preset = Presets.FirstOrDefault(p => p.Token == Val(r, "PresetToken")) ?? throw InvalidArg("NoToken", "No such preset token");
                StopPtz(true, true);
                MoveTo(preset.Pan, preset.Tilt, preset.Zoom, clamp: true);
                return "<tptz:GotoPresetResponse/>";
            }
            case "RemovePreset":
            {
                var preset = Presets.FirstOrDefault(p => p.Token == Val(r, "PresetToken")) ?? throw InvalidArg("NoToken", "No such preset token");
                Presets.Remove(preset);
                return "<tptz:RemovePresetResponse/>";
            }
            case "GotoHomePosition":
                StopPtz(true, true);
                MoveTo(Home.Pan, Home.Tilt, Home.Zoom, clamp: true);
                return "<tptz:GotoHomePositionResponse/>";
            case "SetHomePosition":
                Home = (Pan, Tilt, Zoom);
                return "<tptz:SetHomePositionResponse/>";
            default: throw NotSupported(op);
        }
    }

    void MoveTo(float pan, float tilt, float zoom, bool clamp)
    {
        if (!clamp && (pan is < -1 or > 1 || tilt is < -1 or > 1 || zoom is < 0 or > 1))
            throw InvalidArg("InvalidPosition", "Position outside the position space");
        (Pan, Tilt, Zoom) = (Math.Clamp(pan, -1, 1), Math.Clamp(tilt, -1, 1), Math.Clamp(zoom, 0, 1));
    }

    void StopPtz(bool panTilt, bool zoom)
    {
        if (panTilt) _vPan = _vTilt = 0;
        if (zoom) _vZoom = 0;
    }

    /// <summary>Moves PTZ and focus on by the time since the last call, for the continuous moves under way.</summary>
    void Advance()
    {
        var now = DateTime.UtcNow;
        var end = _moveUntil is { } until && until < now ? until : now;
        var dt = (float)Math.Max(0, (end - _lastAdvance).TotalSeconds);
        if (PtzMoving)
            MoveTo(Pan + _vPan * MoveRate * dt, Tilt + _vTilt * MoveRate * dt, Zoom + _vZoom * MoveRate * dt, clamp: true);
        if (_vFocus != 0) FocusPosition = Math.Clamp(FocusPosition + _vFocus * MoveRate * (float)(now - _lastAdvance).TotalSeconds, 0, 1);
        if (_moveUntil is { } u && u <= now) { StopPtz(true, true); _moveUntil = null; }
        _lastAdvance = now;
    }

    static string Vector(float pan, float tilt, float zoom, string ptSpace, string zSpace) =>
        $"<tt:PanTilt x=\"{F(pan)}\" y=\"{F(tilt)}\" space=\"{ptSpace}\"/><tt:Zoom x=\"{F(zoom)}\" space=\"{zSpace}\"/>";

    static string Range(float min, float max) => $"<tt:Min>{F(min)}</tt:Min><tt:Max>{F(max)}</tt:Max>";
    static string Space2D(string e, string uri, float min = -1) => $"<tt:{e}><tt:URI>{uri}</tt:URI><tt:XRange>{Range(min, 1)}</tt:XRange><tt:YRange>{Range(min, 1)}</tt:YRange></tt:{e}>";
    static string Space1D(string e, string uri, float min) => $"<tt:{e}><tt:URI>{uri}</tt:URI><tt:XRange>{Range(min, 1)}</tt:XRange></tt:{e}>";

    string PtzConfig(string e) =>
        $"<{e} token=\"{PtzConfigToken}\"><tt:Name>PTZConfig</tt:Name><tt:UseCount>1</tt:UseCount><tt:NodeToken>{PtzNodeToken}</tt:NodeToken>" +
        $"<tt:DefaultAbsolutePantTiltPositionSpace>{PosPT}</tt:DefaultAbsolutePantTiltPositionSpace><tt:DefaultAbsoluteZoomPositionSpace>{PosZ}</tt:DefaultAbsoluteZoomPositionSpace>" +
        $"<tt:DefaultRelativePanTiltTranslationSpace>{TransPT}</tt:DefaultRelativePanTiltTranslationSpace><tt:DefaultRelativeZoomTranslationSpace>{TransZ}</tt:DefaultRelativeZoomTranslationSpace>" +
        $"<tt:DefaultContinuousPanTiltVelocitySpace>{VelPT}</tt:DefaultContinuousPanTiltVelocitySpace><tt:DefaultContinuousZoomVelocitySpace>{VelZ}</tt:DefaultContinuousZoomVelocitySpace>" +
        $"<tt:DefaultPTZSpeed><tt:PanTilt x=\"1\" y=\"1\" space=\"{SpeedPT}\"/><tt:Zoom x=\"1\" space=\"{SpeedZ}\"/></tt:DefaultPTZSpeed><tt:DefaultPTZTimeout>PT5S</tt:DefaultPTZTimeout>" +
        $"<tt:PanTiltLimits><tt:Range><tt:URI>{PosPT}</tt:URI><tt:XRange>{Range(-1, 1)}</tt:XRange><tt:YRange>{Range(-1, 1)}</tt:YRange></tt:Range></tt:PanTiltLimits>" +
        $"<tt:ZoomLimits><tt:Range><tt:URI>{PosZ}</tt:URI><tt:XRange>{Range(0, 1)}</tt:XRange></tt:Range></tt:ZoomLimits></{e}>";

    static string PtzNode(string e) =>
        $"<{e} token=\"{PtzNodeToken}\" FixedHomePosition=\"false\"><tt:Name>PTZNode</tt:Name><tt:SupportedPTZSpaces>" +
        Space2D("AbsolutePanTiltPositionSpace", PosPT) + Space1D("AbsoluteZoomPositionSpace", PosZ, 0) +
        Space2D("RelativePanTiltTranslationSpace", TransPT) + Space1D("RelativeZoomTranslationSpace", TransZ, -1) +
        Space2D("ContinuousPanTiltVelocitySpace", VelPT) + Space1D("ContinuousZoomVelocitySpace", VelZ, -1) +
        $"<tt:PanTiltSpeedSpace><tt:URI>{SpeedPT}</tt:URI><tt:XRange>{Range(0, 1)}</tt:XRange></tt:PanTiltSpeedSpace>" + Space1D("ZoomSpeedSpace", SpeedZ, 0) +
        $"</tt:SupportedPTZSpaces><tt:MaximumNumberOfPresets>100</tt:MaximumNumberOfPresets><tt:HomeSupported>true</tt:HomeSupported></{e}>";

    // ---------------------------------------------------------------- Imaging (ver20)
    string Imaging(string op, XElement r)
    {
        if (op == "GetServiceCapabilities") return $"<timg:GetServiceCapabilitiesResponse>{ServiceCapabilities(Timg)}</timg:GetServiceCapabilitiesResponse>";
        CheckToken(Val(r, "VideoSourceToken"), VideoSourceToken, "NoSource");
        switch (op)
        {
            case "GetImagingSettings":
                return $"<timg:GetImagingSettingsResponse><timg:ImagingSettings><tt:Brightness>{F(Brightness)}</tt:Brightness>" +
                       $"<tt:ColorSaturation>{F(ColorSaturation)}</tt:ColorSaturation><tt:Contrast>{F(Contrast)}</tt:Contrast><tt:Focus><tt:AutoFocusMode>{AutoFocusMode}</tt:AutoFocusMode>" +
                       $"<tt:DefaultSpeed>{F(FocusDefaultSpeed)}</tt:DefaultSpeed></tt:Focus><tt:IrCutFilter>{IrCutFilter}</tt:IrCutFilter>" +
                       $"<tt:Sharpness>{F(Sharpness)}</tt:Sharpness></timg:ImagingSettings></timg:GetImagingSettingsResponse>";
            case "SetImagingSettings":
            {
                var s = Child(r, "ImagingSettings") ?? throw InvalidArg("SettingsInvalid", "ImagingSettings missing");
                var values = new[] { "Brightness", "ColorSaturation", "Contrast", "Sharpness" }.Select(n => Num(Val(s, n))).ToArray();
                var ir = Val(s, "IrCutFilter") ?? IrCutFilter;
                var af = Val(s, "Focus", "AutoFocusMode") ?? AutoFocusMode;
                var speed = Num(Val(s, "Focus", "DefaultSpeed")) ?? FocusDefaultSpeed;
                if (values.Any(v => v is < 0 or > 100) || ir is not ("ON" or "OFF" or "AUTO") || af is not ("AUTO" or "MANUAL") || speed is < 0 or > 1)
                    throw InvalidArg("SettingsInvalid", "Imaging settings outside the options");
                (Brightness, ColorSaturation, Contrast, Sharpness) = (values[0] ?? Brightness, values[1] ?? ColorSaturation, values[2] ?? Contrast, values[3] ?? Sharpness);
                (IrCutFilter, AutoFocusMode, FocusDefaultSpeed) = (ir, af, speed);
                return "<timg:SetImagingSettingsResponse/>";
            }
            case "GetOptions":
                return $"<timg:GetOptionsResponse><timg:ImagingOptions><tt:Brightness>{Range(0, 100)}</tt:Brightness><tt:ColorSaturation>{Range(0, 100)}</tt:ColorSaturation>" +
                       $"<tt:Contrast>{Range(0, 100)}</tt:Contrast><tt:Focus><tt:AutoFocusModes>AUTO</tt:AutoFocusModes><tt:AutoFocusModes>MANUAL</tt:AutoFocusModes>" +
                       $"<tt:DefaultSpeed>{Range(0, 1)}</tt:DefaultSpeed></tt:Focus><tt:IrCutFilterModes>ON</tt:IrCutFilterModes><tt:IrCutFilterModes>OFF</tt:IrCutFilterModes>" +
                       $"<tt:IrCutFilterModes>AUTO</tt:IrCutFilterModes><tt:Sharpness>{Range(0, 100)}</tt:Sharpness></timg:ImagingOptions></timg:GetOptionsResponse>";
            case "GetMoveOptions":
                return $"<timg:GetMoveOptionsResponse><timg:MoveOptions><tt:Absolute><tt:Position>{Range(0, 1)}</tt:Position><tt:Speed>{Range(0, 1)}</tt:Speed></tt:Absolute>" +
                       $"<tt:Relative><tt:Distance>{Range(-1, 1)}</tt:Distance><tt:Speed>{Range(0, 1)}</tt:Speed></tt:Relative><tt:Continuous><tt:Speed>{Range(-1, 1)}</tt:Speed>" +
                       "</tt:Continuous></timg:MoveOptions></timg:GetMoveOptionsResponse>";
            case "Move":
            {
                var focus = Child(r, "Focus") ?? throw InvalidArg("NoImagingForSource", "Focus missing");
                _vFocus = 0;
                if (Num(Val(focus, "Absolute", "Position")) is { } pos)
                    FocusPosition = pos is >= 0 and <= 1 ? pos : throw InvalidArg("SettingsInvalid", "Focus position outside the move options");
                else if (Num(Val(focus, "Relative", "Distance")) is { } dist) FocusPosition = Math.Clamp(FocusPosition + dist, 0, 1);
                else if (Num(Val(focus, "Continuous", "Speed")) is { } speed) _vFocus = Math.Clamp(speed, -1, 1);
                else throw InvalidArg("SettingsInvalid", "No focus move given");
                return "<timg:MoveResponse/>";
            }
            case "Stop":
                _vFocus = 0;
                return "<timg:StopResponse/>";
            case "GetStatus":
                return $"<timg:GetStatusResponse><timg:Status><tt:FocusStatus20><tt:Position>{F(FocusPosition)}</tt:Position>" +
                       $"<tt:MoveStatus>{(_vFocus != 0 ? "MOVING" : "IDLE")}</tt:MoveStatus></tt:FocusStatus20></timg:Status></timg:GetStatusResponse>";
            default: throw NotSupported(op);
        }
    }

    // ---------------------------------------------------------------- Recording (ver10) and Analytics (ver20)
    string RecordingService(string op, XElement r)
    {
        switch (op)
        {
            case "GetServiceCapabilities": return $"<trc:GetServiceCapabilitiesResponse>{ServiceCapabilities(Trc)}</trc:GetServiceCapabilitiesResponse>";
            case "GetRecordings":
                return "<trc:GetRecordingsResponse>" + string.Concat(Recordings.Select(x =>
                    $"<trc:RecordingItem><tt:RecordingToken>{X(x.Token)}</tt:RecordingToken><tt:Configuration><tt:Source><tt:SourceId>{X(ServiceUrl(Tds))}</tt:SourceId>" +
                    $"<tt:Name>{X(x.SourceName)}</tt:Name><tt:Location>loopback</tt:Location><tt:Description>stand-in camera</tt:Description><tt:Address>{X(RtspUrl)}</tt:Address>" +
                    $"</tt:Source><tt:Content>{X(x.Content)}</tt:Content><tt:MaximumRetentionTime>PT0S</tt:MaximumRetentionTime></tt:Configuration><tt:Tracks>" +
                    "<tt:Track><tt:TrackToken>VIDEO001</tt:TrackToken><tt:Configuration><tt:TrackType>Video</tt:TrackType><tt:Description>video</tt:Description></tt:Configuration></tt:Track>" +
                    "<tt:Track><tt:TrackToken>AUDIO001</tt:TrackToken><tt:Configuration><tt:TrackType>Audio</tt:TrackType><tt:Description>audio</tt:Description></tt:Configuration></tt:Track>" +
                    "</tt:Tracks></trc:RecordingItem>")) + "</trc:GetRecordingsResponse>";
            case "CreateRecording":
            {
                if (Recordings.Count >= 8) throw new SoapFault(false, "Too many recordings", "ter:Action", "ter:MaxRecordings");
                var c = Child(r, "RecordingConfiguration");
                var rec = new Recording($"Recording_{_nextRecording++}", Val(c, "Source", "Name") ?? "", Val(c, "Content") ?? "");
                Recordings.Add(rec);
                return $"<trc:CreateRecordingResponse><trc:RecordingToken>{rec.Token}</trc:RecordingToken></trc:CreateRecordingResponse>";
            }
            case "DeleteRecording":
            {
                var rec = Recordings.FirstOrDefault(x => x.Token == Val(r, "RecordingToken")) ?? throw InvalidArg("NoRecording", "No such recording");
                Recordings.Remove(rec);
                return "<trc:DeleteRecordingResponse/>";
            }
            default: throw NotSupported(op);
        }
    }

    string Analytics(string op, XElement r)
    {
        if (op == "GetServiceCapabilities") return $"<tan:GetServiceCapabilitiesResponse>{ServiceCapabilities(Tan)}</tan:GetServiceCapabilitiesResponse>";
        CheckToken(Val(r, "ConfigurationToken"), AnalyticsToken, "NoConfig");
        return op switch
        {
            "GetSupportedAnalyticsModules" =>
                "<tan:GetSupportedAnalyticsModulesResponse><tan:SupportedAnalyticsModules><tt:AnalyticsModuleDescription Name=\"tt:CellMotionEngine\">" +
                "<tt:Parameters><tt:SimpleItemDescription Name=\"Sensitivity\" Type=\"xs:integer\"/></tt:Parameters>" +
                "<tt:Messages IsProperty=\"true\"><tt:Source><tt:SimpleItemDescription Name=\"VideoSourceConfigurationToken\" Type=\"tt:ReferenceToken\"/></tt:Source>" +
                "<tt:Data><tt:SimpleItemDescription Name=\"IsMotion\" Type=\"xs:boolean\"/></tt:Data><tt:ParentTopic>tns1:VideoAnalytics/tt:MotionDetection</tt:ParentTopic>" +
                "</tt:Messages></tt:AnalyticsModuleDescription></tan:SupportedAnalyticsModules></tan:GetSupportedAnalyticsModulesResponse>",
            "GetAnalyticsModules" =>
                $"<tan:GetAnalyticsModulesResponse><tan:AnalyticsModule Name=\"MyCellMotion\" Type=\"tt:CellMotionEngine\"><tt:Parameters>" +
                $"<tt:SimpleItem Name=\"Sensitivity\" Value=\"{CellMotionSensitivity}\"/></tt:Parameters></tan:AnalyticsModule></tan:GetAnalyticsModulesResponse>",
            _ => throw NotSupported(op),
        };
    }

    // ---------------------------------------------------------------- helpers
    void CheckProfile(XElement r) => CheckToken(Val(r, "ProfileToken"), ProfileToken, "NoProfile");

    void CheckConfig(XElement r, string token) => CheckToken(Val(r, "ConfigurationToken"), token, "NoConfig");

    void CheckOptionalTokens(XElement r, string configToken)
    {
        if (Val(r, "ProfileToken") is { } p) CheckToken(p, ProfileToken, "NoProfile");
        if (Val(r, "ConfigurationToken") is { } c) CheckToken(c, configToken, "NoConfig");
    }

    static void CheckToken(string? given, string expected, string code)
    {
        if (given?.Trim() != expected) throw InvalidArg(code, $"Unknown token '{given}'");
    }

    static SoapFault InvalidArg(string code, string reason) => new(true, reason, "ter:InvalidArgVal", "ter:" + code);

    static SoapFault NotSupported(string op) => new(false, $"Action {op} not supported", "ter:ActionNotSupported");

    static XElement? Child(XElement? e, string local) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == local);

    static string? Val(XElement? e, params string[] path)
    {
        foreach (var p in path) e = Child(e, p);
        return e?.Value.Trim();
    }

    static float? Attr(XElement? e, string name) => Num(e?.Attribute(name)?.Value);

    static float? Num(string? s) => s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;

    static int? Int(string? s) => Num(s) is { } v ? (int)Math.Round(v) : null;

    static bool Bool(string? s, bool fallback = false) => s == null ? fallback : s is "true" or "1";

    static string F(float v) => v.ToString("0.######", CultureInfo.InvariantCulture);

    internal static string X(string s) => SecurityElement.Escape(s) ?? "";
}
