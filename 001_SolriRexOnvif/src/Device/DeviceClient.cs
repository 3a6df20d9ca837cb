namespace SolriRex.Onvif.Device
{
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    [ServiceContract(Namespace = Ns.Tds, ConfigurationName = "Quick.Onvif.Device.Device")]
    public interface DevicePort
    {
        [OperationContract(Action = Ns.Tds + "/GetDeviceInformation", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetDeviceInformationResponse> GetDeviceInformationAsync(GetDeviceInformationRequest request);

        [OperationContract(Action = Ns.Tds + "/GetCapabilities", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetCapabilitiesResponse> GetCapabilitiesAsync(GetCapabilitiesRequest request);

        [OperationContract(Action = Ns.Tds + "/GetServices", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetServicesResponse> GetServicesAsync(GetServicesRequest request);

        [OperationContract(Action = Ns.Tds + "/GetSystemDateAndTime", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "SystemDateAndTime")]
        Task<SystemDateAndTime> GetSystemDateAndTimeAsync();

        [OperationContract(Action = Ns.Tds + "/GetNetworkInterfaces", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        Task<GetNetworkInterfacesResponse> GetNetworkInterfacesAsync(GetNetworkInterfacesRequest request);

        [OperationContract(Action = Ns.Tds + "/GetDNS", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [return: MessageParameter(Name = "DNSInformation")]
        Task<DNSInformation> GetDNSAsync();
    }

    /// <summary>Client of the device service (tds).</summary>
    public class DeviceClient : OnvifServiceClient<DevicePort>
    {
        public DeviceClient(ClientFactory factory, string xaddr) : base(factory, xaddr)
        {
        }

        public Task<GetDeviceInformationResponse> GetDeviceInformationAsync() => Channel.GetDeviceInformationAsync(new GetDeviceInformationRequest());
        public async Task<Capabilities> GetCapabilitiesAsync(CapabilityCategory[] category)
            => (await Channel.GetCapabilitiesAsync(new GetCapabilitiesRequest { Category = category })).Capabilities;
        public async Task<Service[]> GetServicesAsync(bool includeCapability)
            => (await Channel.GetServicesAsync(new GetServicesRequest { IncludeCapability = includeCapability })).Service;
        public Task<SystemDateAndTime> GetSystemDateAndTimeAsync() => Channel.GetSystemDateAndTimeAsync();
        public async Task<NetworkInterface[]> GetNetworkInterfacesAsync()
            => (await Channel.GetNetworkInterfacesAsync(new GetNetworkInterfacesRequest())).NetworkInterfaces;
        public Task<DNSInformation> GetDNSAsync() => Channel.GetDNSAsync();
    }

    internal static class Ns
    {
        public const string Tds = "http://www.onvif.org/ver10/device/wsdl";
        public const string Tt = "http://www.onvif.org/ver10/schema";
    }

    [MessageContract(WrapperName = "GetDeviceInformation", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetDeviceInformationRequest
    {
    }

    /// <summary>What the device says about itself.</summary>
    [MessageContract(WrapperName = "GetDeviceInformationResponse", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetDeviceInformationResponse
    {
        [MessageBodyMember(Namespace = Ns.Tds, Order = 0)] public string Manufacturer;
        [MessageBodyMember(Namespace = Ns.Tds, Order = 1)] public string Model;
        [MessageBodyMember(Namespace = Ns.Tds, Order = 2)] public string FirmwareVersion;
        [MessageBodyMember(Namespace = Ns.Tds, Order = 3)] public string SerialNumber;
        [MessageBodyMember(Namespace = Ns.Tds, Order = 4)] public string HardwareId;
    }

    [MessageContract(WrapperName = "GetCapabilities", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetCapabilitiesRequest
    {
        [MessageBodyMember(Namespace = Ns.Tds, Order = 0)][XmlElement("Category")] public CapabilityCategory[] Category;
    }

    [MessageContract(WrapperName = "GetCapabilitiesResponse", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetCapabilitiesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tds, Order = 0)] public Capabilities Capabilities;
    }

    [MessageContract(WrapperName = "GetServices", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetServicesRequest
    {
        [MessageBodyMember(Namespace = Ns.Tds, Order = 0)] public bool IncludeCapability;
    }

    [MessageContract(WrapperName = "GetServicesResponse", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetServicesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tds, Order = 0)][XmlElement("Service")] public Service[] Service;
    }

    [MessageContract(WrapperName = "GetNetworkInterfaces", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetNetworkInterfacesRequest { }

    [MessageContract(WrapperName = "GetNetworkInterfacesResponse", WrapperNamespace = Ns.Tds, IsWrapped = true)]
    public class GetNetworkInterfacesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tds, Order = 0)][XmlElement("NetworkInterfaces")] public NetworkInterface[] NetworkInterfaces;
    }

    [XmlType(Namespace = Ns.Tt)]
    public enum CapabilityCategory { All, Analytics, Device, Events, Imaging, Media, PTZ }

    [XmlType(Namespace = Ns.Tt)]
    public class Capabilities
    {
        public AnalyticsCapabilities Analytics;
        public DeviceCapabilities Device;
        public EventCapabilities Events;
        public ImagingCapabilities Imaging;
        public MediaCapabilities Media;
        public PTZCapabilities PTZ;
        [XmlAnyElement] public XmlElement[] Any;
    }

    /// <summary>A service's address and the capability elements the device lists with it.</summary>
    [XmlType(Namespace = Ns.Tt)]
    public class XAddrCapabilities
    {
        public string XAddr;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)] public class AnalyticsCapabilities : XAddrCapabilities { }
    [XmlType(Namespace = Ns.Tt)] public class DeviceCapabilities : XAddrCapabilities { }
    [XmlType(Namespace = Ns.Tt)] public class EventCapabilities : XAddrCapabilities { }
    [XmlType(Namespace = Ns.Tt)] public class ImagingCapabilities : XAddrCapabilities { }
    [XmlType(Namespace = Ns.Tt)] public class MediaCapabilities : XAddrCapabilities { }
    [XmlType(Namespace = Ns.Tt)] public class PTZCapabilities : XAddrCapabilities { }

    [XmlType(Namespace = Ns.Tds)]
    public class Service
    {
        public string Namespace;
        public string XAddr;
        [XmlAnyElement("Capabilities", Namespace = Ns.Tds)] public XmlElement Capabilities;
        public OnvifVersion Version;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class OnvifVersion
    {
        public int Major;
        public int Minor;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class SystemDateAndTime
    {
        public string DateTimeType;
        public bool DaylightSavings;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class NetworkInterface
    {
        public bool Enabled;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public string token;
    }

    [XmlType(Namespace = Ns.Tt)]
    public class DNSInformation
    {
        public bool FromDHCP;
        [XmlAnyElement] public XmlElement[] Any;
    }
}
