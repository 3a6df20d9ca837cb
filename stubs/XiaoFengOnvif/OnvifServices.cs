// Stand-in, not part of the program: the XiaoFeng.Onvif services the core calls (the library is not
// served here). Each call is one ONVIF SOAP request through OnvifSoapCall, with the device's clock
// for the WS-UsernameToken; a SOAP fault comes back as a "请求失败" (request failed) message, as the
// library reports it. DiscoveryOnvif sends a WS-Discovery probe over UDP.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using OnvifStandIn;
using SharpOnvifCommon.Soap;

namespace XiaoFeng.Onvif;

public class DeviceInformation
{
    public bool Success { get; set; }
    public string? Manufacturer { get; set; }
    public string? Model { get; set; }
    public string? FirmwareVersion { get; set; }
    public string? SerialNumber { get; set; }
    public string? HardwareId { get; set; }
}

/// <summary>One device that answered a WS-Discovery probe.</summary>
public class DiscoveryOnvifInfo
{
    public string? Ip { get; set; }
    public string? Name { get; set; }
    public string? Hardware { get; set; }
    public string? UUID { get; set; }
    /// <summary>The device service address (the first XAddr).</summary>
    public string? ServiceAddress { get; set; }
}

internal static class Calls
{
    public static OnvifSoapCall Soap(IPEndPoint endpoint, string? user, string? password, DateTime deviceTime)
    {
        var soap = new OnvifSoapCall($"{endpoint.Address}:{endpoint.Port}", user, password);
        if (deviceTime != default)
            soap.UtcNowOffset = deviceTime.ToUniversalTime() - DateTime.UtcNow;
        return soap;
    }

    /// <summary>Runs a request whose answer is only a success or a failure message.</summary>
    public static async Task<List<string>> Messages(Task<System.Xml.XmlElement[]> call)
    {
        try
        {
            return (await call.ConfigureAwait(false)).Select(e => e.OuterXml).ToList();
        }
        catch (SoapFaultException ex)
        {
            return ["请求失败: " + ex.Message];
        }
    }
}

public static class DeviceService
{
    public static async Task<DateTime> GetSystemDateAndTime(IPEndPoint endpoint)
    {
        var answer = await new OnvifSoapCall($"{endpoint.Address}:{endpoint.Port}", null, null)
            .CallAsync(OnvifSoapCall.DeviceNs, "GetSystemDateAndTime").ConfigureAwait(false);
        var utc = answer.SelectMany(e => e.GetElementsByTagName("*").OfType<System.Xml.XmlElement>()).FirstOrDefault(e => e.LocalName == "UTCDateTime");
        if (utc == null)
            return DateTime.Now;
        int Part(string parent, string name) =>
            int.Parse(utc.GetElementsByTagName("*").OfType<System.Xml.XmlElement>().First(e => e.LocalName == name && e.ParentNode?.LocalName == parent).InnerText);
        return new DateTime(Part("Date", "Year"), Part("Date", "Month"), Part("Date", "Day"), Part("Time", "Hour"), Part("Time", "Minute"), Part("Time", "Second"), DateTimeKind.Utc).ToLocalTime();
    }

    /// <summary>Success is false when the device refuses the request (for example a wrong login).</summary>
    public static async Task<DeviceInformation> GetDeviceInformation(IPEndPoint endpoint, string user, string password, DateTime deviceTime)
    {
        try
        {
            var answer = await Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.DeviceNs, "GetDeviceInformation").ConfigureAwait(false);
            return new DeviceInformation
            {
                Success = true,
                Manufacturer = OnvifSoapCall.Text(answer, "Manufacturer"),
                Model = OnvifSoapCall.Text(answer, "Model"),
                FirmwareVersion = OnvifSoapCall.Text(answer, "FirmwareVersion"),
                SerialNumber = OnvifSoapCall.Text(answer, "SerialNumber"),
                HardwareId = OnvifSoapCall.Text(answer, "HardwareId"),
            };
        }
        catch (SoapFaultException)
        {
            return new DeviceInformation { Success = false };
        }
    }

    public static async Task<string> GetCapabilities(IPEndPoint endpoint) =>
        string.Concat((await Calls.Soap(endpoint, null, null, default).CallAsync(OnvifSoapCall.DeviceNs, "GetCapabilities", ("Category", "All")).ConfigureAwait(false)).Select(e => e.OuterXml));

    /// <summary>
    /// Sends a WS-Discovery probe for network video transmitters to <paramref name="address"/>
    /// ("host" for port 3702, or "host:port") and collects the answers for
    /// <paramref name="timeout"/> milliseconds.
    /// </summary>
    public static async Task<List<DiscoveryOnvifInfo>> DiscoveryOnvif(int timeout, string address)
    {
        var target = IPEndPoint.TryParse(address, out var parsed) ? parsed : new IPEndPoint(IPAddress.Parse(address), 3702);
        if (target.Port == 0)
            target.Port = 3702;
        using var udp = new UdpClient(new IPEndPoint(target.Address.Equals(IPAddress.Broadcast) ? IPAddress.Any : IPAddress.Loopback.Equals(target.Address) ? IPAddress.Loopback : IPAddress.Any, 0)) { EnableBroadcast = true };
        var probe = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" " +
            "xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\" " +
            "xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\"><s:Header>" +
            "<a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</a:Action>" +
            $"<a:MessageID>urn:uuid:{Guid.NewGuid()}</a:MessageID><a:To>urn:schemas-xmlsoap-org:ws:2005:04:discovery</a:To>" +
            "</s:Header><s:Body><d:Probe><d:Types>dn:NetworkVideoTransmitter</d:Types></d:Probe></s:Body></s:Envelope>";
        var bytes = Encoding.UTF8.GetBytes(probe);
        await udp.SendAsync(bytes, bytes.Length, target).ConfigureAwait(false);

        var found = new List<DiscoveryOnvifInfo>();
        using var cts = new CancellationTokenSource(timeout);
        while (true)
        {
            UdpReceiveResult packet;
            try
            {
                packet = await udp.ReceiveAsync(cts.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                return found;
            }
            try
            {
                foreach (var match in XDocument.Parse(Encoding.UTF8.GetString(packet.Buffer)).Descendants().Where(e => e.Name.LocalName == "ProbeMatch"))
                {
                    string? Value(string name) => match.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
                    var xaddr = Value("XAddrs")?.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                    var scopes = (Value("Scopes") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    string? Scope(string prefix) => scopes.FirstOrDefault(s => s.StartsWith(prefix, StringComparison.Ordinal)) is { } s ? Uri.UnescapeDataString(s[prefix.Length..]) : null;
                    found.Add(new DiscoveryOnvifInfo
                    {
                        Ip = Uri.TryCreate(xaddr, UriKind.Absolute, out var uri) ? uri.Host : packet.RemoteEndPoint.Address.ToString(),
                        ServiceAddress = xaddr,
                        UUID = Value("Address")?.Replace("urn:uuid:", ""),
                        Name = Scope(SharpOnvifCommon.Discovery.Scopes.Name),
                        Hardware = Scope(SharpOnvifCommon.Discovery.Scopes.Hardware),
                    });
                }
            }
            catch (System.Xml.XmlException)
            {
                // not a discovery answer
            }
        }
    }
}

public static class MediaService
{
    /// <summary>The tokens of the device's media profiles.</summary>
    public static async Task<List<string>> GetProfiles(IPEndPoint endpoint, string user, string password, DateTime deviceTime) =>
        (await Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.MediaNs, "GetProfiles").ConfigureAwait(false))
            .Where(e => e.LocalName == "Profiles").Select(e => e.GetAttribute("token")).ToList();

    public static async Task<string?> GetStreamUri(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken) =>
        Uri(await Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.MediaNs, "GetStreamUri",
            ("StreamSetup", new SharpOnvifCommon.Onvif.StreamSetup { Stream = SharpOnvifCommon.Onvif.StreamType.RTPUnicast, Transport = new SharpOnvifCommon.Onvif.Transport { Protocol = SharpOnvifCommon.Onvif.TransportProtocol.RTSP } }),
            ("ProfileToken", profileToken)).ConfigureAwait(false));

    public static async Task<string?> GetSnapshotUri(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken) =>
        Uri(await Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.MediaNs, "GetSnapshotUri", ("ProfileToken", profileToken)).ConfigureAwait(false));

    private static string? Uri(System.Xml.XmlElement[] answer) =>
        answer.Select(e => OnvifSoapCall.Child(e, "Uri")?.InnerText).FirstOrDefault(u => u != null);
}

public static class PTZService
{
    public static Task<List<string>> GetStatus(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken) =>
        Calls.Messages(Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.PtzNs, "GetStatus", ("ProfileToken", profileToken)));

    public static Task<List<string>> ContinuousMove(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken, double pan, double tilt, double zoom) =>
        Calls.Messages(Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.PtzNs, "ContinuousMove", ("ProfileToken", profileToken), ("Velocity", Vector(pan, tilt, zoom))));

    public static Task<List<string>> RelativeMove(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken, double pan, double tilt, double zoom) =>
        Calls.Messages(Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.PtzNs, "RelativeMove", ("ProfileToken", profileToken), ("Translation", Position(pan, tilt, zoom))));

    public static Task<List<string>> AbsoluteMove(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken, double pan, double tilt) =>
        Calls.Messages(Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.PtzNs, "AbsoluteMove", ("ProfileToken", profileToken),
            ("Position", new SharpOnvifCommon.Onvif.PTZVector { PanTilt = new SharpOnvifCommon.Onvif.Vector2D { x = (float)pan, y = (float)tilt } })));

    public static Task<List<string>> Stop(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken) =>
        Calls.Messages(Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.PtzNs, "Stop", ("ProfileToken", profileToken), ("PanTilt", true), ("Zoom", true)));

    public static Task<List<string>> GotoHomePosition(IPEndPoint endpoint, string user, string password, DateTime deviceTime, string profileToken, double panSpeed, double tiltSpeed, double zoomSpeed) =>
        Calls.Messages(Calls.Soap(endpoint, user, password, deviceTime).CallAsync(OnvifSoapCall.PtzNs, "GotoHomePosition", ("ProfileToken", profileToken), ("Speed", Vector(panSpeed, tiltSpeed, zoomSpeed))));

    private static SharpOnvifCommon.Onvif.PTZSpeed Vector(double pan, double tilt, double zoom) => new()
    {
        PanTilt = new SharpOnvifCommon.Onvif.Vector2D { x = (float)pan, y = (float)tilt },
        Zoom = new SharpOnvifCommon.Onvif.Vector1D { x = (float)zoom },
    };

    private static SharpOnvifCommon.Onvif.PTZVector Position(double pan, double tilt, double zoom) => new()
    {
        PanTilt = new SharpOnvifCommon.Onvif.Vector2D { x = (float)pan, y = (float)tilt },
        Zoom = new SharpOnvifCommon.Onvif.Vector1D { x = (float)zoom },
    };
}
