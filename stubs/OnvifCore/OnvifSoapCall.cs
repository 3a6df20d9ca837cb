// Stand-in, not part of the program: the SOAP calls behind the Onvif.Core, Mictlanix.DotNet.Onvif
// and XiaoFeng.Onvif stand-ins (linked into each), on SharpOnvifCommon's SOAP client with a
// WS-UsernameToken; answers are read into SharpOnvifCommon's ONVIF contracts.
using System.Net;
using System.Xml;
using SharpOnvifCommon.Security;
using SharpOnvifCommon.Soap;
using SharpOnvifCommon.Xml;

namespace OnvifStandIn;

internal sealed class OnvifSoapCall
{
    public const string DeviceNs = "http://www.onvif.org/ver10/device/wsdl";
    public const string MediaNs = "http://www.onvif.org/ver10/media/wsdl";
    public const string PtzNs = "http://www.onvif.org/ver20/ptz/wsdl";
    public const string ImagingNs = "http://www.onvif.org/ver20/imaging/wsdl";
    public const string SchemaNs = "http://www.onvif.org/ver10/schema";

    private readonly ClientSettings _settings;
    private Dictionary<string, string>? _serviceAddresses;

    /// <param name="host">"host:port" or a full device service URL.</param>
    public OnvifSoapCall(string host, string? user, string? password)
    {
        DeviceUri = new Uri(host.Contains("://") ? host : $"http://{host}/onvif/device_service");
        _settings = new ClientSettings { Timeout = TimeSpan.FromSeconds(30) };
        if (user != null)
        {
            _settings.Credentials = new NetworkCredential(user, password);
            _settings.Authentication = new DigestClientAuthentication(DigestAuthentication.WsUsernameToken);
        }
    }

    public Uri DeviceUri { get; }

    /// <summary>The device's clock minus this one's, for the token's creation time.</summary>
    public TimeSpan UtcNowOffset
    {
        set => _settings.UtcNowOffset = value;
    }

    /// <summary>Sends the operation to its service; the answer's child elements come back.</summary>
    public async Task<XmlElement[]> CallAsync(string serviceNs, string operation, params (string Name, object? Value)[] arguments)
    {
        var address = DeviceUri;
        if (serviceNs != DeviceNs)
        {
            _serviceAddresses ??= (await CallAsync(DeviceNs, "GetServices", ("IncludeCapability", false)).ConfigureAwait(false))
                .Select(s => (Ns: Child(s, "Namespace")?.InnerText, XAddr: Child(s, "XAddr")?.InnerText))
                .Where(s => s.Ns != null && Uri.IsWellFormedUriString(s.XAddr, UriKind.Absolute))
                .GroupBy(s => s.Ns!).ToDictionary(g => g.Key, g => g.First().XAddr!);
            if (_serviceAddresses.TryGetValue(serviceNs, out var xaddr))
                address = new Uri(xaddr);
        }
        using var client = new SoapClientBase(address, _settings);
        var answer = await client.InvokeAsync<Body>(serviceNs + "/" + operation, serviceNs, operation, new Request(serviceNs, arguments)).ConfigureAwait(false);
        return answer.Elements.ToArray();
    }

    /// <summary>Reads an answer element into a SharpOnvifCommon contract.</summary>
    public static T Read<T>(XmlElement element) where T : XmlContract, new() =>
        XmlContract.FromXmlString<T>(element.OuterXml, SharpOnvifCommon.Onvif.XmlTypeFactory.Create);

    public static T[] ReadAll<T>(IEnumerable<XmlElement> elements, string name) where T : XmlContract, new() =>
        elements.Where(e => e.LocalName == name).Select(Read<T>).ToArray();

    public static XmlElement? Child(XmlElement element, string name) =>
        element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name);

    public static string? Text(IEnumerable<XmlElement> elements, string name) =>
        elements.FirstOrDefault(e => e.LocalName == name)?.InnerText;

    private sealed class Request(string ns, (string Name, object? Value)[] arguments) : XmlContract
    {
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            foreach (var (name, value) in arguments)
            {
                switch (value)
                {
                    case null:
                        break;
                    case XmlContract contract:
                        writer.WriteElement(ns, name, contract, null, null);
                        break;
                    case bool flag:
                        writer.WriteElementString(ns, name, flag ? "true" : "false");
                        break;
                    case IEnumerable<string> list when value is not string:
                        foreach (var item in list)
                            writer.WriteElementString(ns, name, item);
                        break;
                    default:
                        writer.WriteElementString(ns, name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)!);
                        break;
                }
            }
        }
    }

    private sealed class Body : XmlContract
    {
        public List<XmlElement> Elements { get; } = new();

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            Elements.Add(reader.ReadAnyElement());
            return true;
        }
    }
}
