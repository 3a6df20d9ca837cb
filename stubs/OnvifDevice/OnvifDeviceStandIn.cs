// Stand-in ONVIF device for runs and tests: not part of the program.
// Answers ONVIF SOAP (1.2, and 1.1 where a client sends it) on 127.0.0.1, checks WS-UsernameToken
// and HTTP digest credentials, keeps its state in OnvifDeviceState and answers WS-Discovery probes
// sent to 127.0.0.1.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace OnvifDevice;

public sealed class OnvifDeviceStandIn : IDisposable
{
    internal const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
    internal const string Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
    const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
    const string Realm = "OnvifDeviceStandIn";

    // Operations that ONVIF lets a client call before it is authenticated.
    static readonly HashSet<string> PreAuth = new() { "GetSystemDateAndTime", "GetWsdlUrl", "GetServices", "GetServiceCapabilities", "GetEndpointReference", "GetHostname" };

    readonly HttpListener _http = new();
    readonly CancellationTokenSource _cts = new();
    readonly ConcurrentDictionary<string, byte> _digestNonces = new();
    UdpClient? _discovery;

    public int Port { get; }
    public string User { get; }
    public string Password { get; }
    public string RtspUrl => State.RtspUrl;
    public string BaseUrl => $"http://127.0.0.1:{Port}";
    public string DeviceServiceUrl => BaseUrl + "/onvif/device_service";
    /// <summary>UDP port the WS-Discovery listener is bound to on 127.0.0.1, or 0 when none.</summary>
    public int DiscoveryPort { get; private set; }
    /// <summary>The device's state (PTZ position, presets, imaging and encoder settings), for tests to look at.</summary>
    public OnvifDeviceState State { get; }
    /// <summary>Every operation name answered or refused, in order (for tests that check what a client called).</summary>
    public ConcurrentQueue<string> Calls { get; } = new();

    OnvifDeviceStandIn(int port, string user, string password, string rtspUrl)
    {
        Port = port;
        User = user;
        Password = password;
        State = new OnvifDeviceState(rtspUrl, () => BaseUrl) { User = user };
    }

    /// <summary>Starts the device on 127.0.0.1:<paramref name="port"/> (0 picks a free port, see <see cref="Port"/>).
    /// <paramref name="discoveryPort"/> 0 leaves WS-Discovery off; if the UDP port is taken, discovery stays off.</summary>
    public static OnvifDeviceStandIn Start(int port, string user, string password, string rtspUrl, int discoveryPort = 3702)
    {
        for (var attempt = 0; ; attempt++)
        {
            var chosen = port != 0 ? port : FreeTcpPort();
            var device = new OnvifDeviceStandIn(chosen, user, password, rtspUrl);
            try
            {
                device._http.Prefixes.Add($"http://127.0.0.1:{chosen}/");
                device._http.Prefixes.Add($"http://localhost:{chosen}/");
                device._http.Start();
            }
            catch (HttpListenerException) when (port == 0 && attempt < 5)
            {
                continue;
            }
            _ = Task.Run(device.ServeHttpAsync);
            if (discoveryPort != 0) device.StartDiscovery(discoveryPort);
            return device;
        }
    }

    static int FreeTcpPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        var p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    public void Dispose()
    {
        _cts.Cancel();
        try { _http.Close(); } catch (ObjectDisposedException) { }
        _discovery?.Dispose();
    }

    async Task ServeHttpAsync()
    {
        while (!_cts.IsCancellationRequested)
        {
            HttpListenerContext ctx;
            try { ctx = await _http.GetContextAsync(); }
            catch (Exception) when (_cts.IsCancellationRequested || !_http.IsListening) { return; }
            catch (HttpListenerException) { continue; }
            _ = Task.Run(() => HandleAsync(ctx));
        }
    }

    async Task HandleAsync(HttpListenerContext ctx)
    {
        var soapNs = Soap12;
        int status;
        string body;
        try
        {
            if (ctx.Request.HttpMethod != "POST")
            {
                ctx.Response.StatusCode = 405;
                ctx.Response.Close();
                return;
            }
            string text;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = await reader.ReadToEndAsync();
            if (string.IsNullOrWhiteSpace(text)) throw Challenge(ctx); // e.g. curl --digest first posts an empty body
            var doc = XDocument.Parse(text);
            var env = doc.Root!;
            soapNs = env.Name.NamespaceName == Soap11 ? Soap11 : Soap12;
            var request = env.Element(XName.Get("Body", soapNs))?.Elements().FirstOrDefault()
                ?? throw new SoapFault(true, "Envelope without a body element");
            var op = request.Name.LocalName;
            Calls.Enqueue(op);

            var auth = CheckCredentials(env.Element(XName.Get("Header", soapNs)), ctx.Request);
            if ((auth == AuthResult.Missing && !PreAuth.Contains(op)) || auth == AuthResult.WrongHttpDigest)
                throw Challenge(ctx);
            if (auth == AuthResult.Wrong)
                throw new SoapFault(true, "Sender not Authorized", "ter:NotAuthorized");

            body = State.Dispatch(request);
            status = 200;
        }
        catch (SoapFault f)
        {
            Calls.Enqueue("Fault:" + f.Message);
            (status, body) = (f.HttpStatus, FaultXml(f, soapNs));
        }
        catch (System.Xml.XmlException e)
        {
            (status, body) = (500, FaultXml(new SoapFault(true, "Malformed request: " + e.Message, "ter:InvalidArgVal"), soapNs));
        }
        catch (Exception e)
        {
            (status, body) = (500, FaultXml(new SoapFault(false, e.Message), soapNs));
        }
        try
        {
            var bytes = Encoding.UTF8.GetBytes(Envelope(body, soapNs));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = soapNs == Soap11 ? "text/xml; charset=utf-8" : "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            await ctx.Response.OutputStream.WriteAsync(bytes);
            ctx.Response.Close();
        }
        catch (Exception) { /* client went away */ }
    }

    /// <summary>401 with an HTTP digest challenge, for clients that sent no (or a wrong) HTTP digest.</summary>
    SoapFault Challenge(HttpListenerContext ctx)
    {
        var nonce = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        _digestNonces[nonce] = 0;
        ctx.Response.AddHeader("WWW-Authenticate", $"Digest realm=\"{Realm}\", qop=\"auth\", nonce=\"{nonce}\", algorithm=MD5");
        return new SoapFault(true, "Sender not Authorized", "ter:NotAuthorized") { HttpStatus = 401 };
    }

    enum AuthResult { Missing, Ok, Wrong, WrongHttpDigest }

    AuthResult CheckCredentials(XElement? header, HttpListenerRequest http)
    {
        var result = AuthResult.Missing;
        var token = header?.Element(XName.Get("Security", Wsse))?.Element(XName.Get("UsernameToken", Wsse));
        if (token != null)
        {
            var user = token.Element(XName.Get("Username", Wsse))?.Value;
            var pw = token.Element(XName.Get("Password", Wsse));
            var nonce = token.Element(XName.Get("Nonce", Wsse))?.Value;
            var created = token.Elements().FirstOrDefault(e => e.Name.LocalName == "Created")?.Value;
            var ok = user == User && pw != null;
            if (ok && (pw!.Attribute("Type")?.Value ?? "").EndsWith("#PasswordText"))
                ok = pw.Value == Password;
            else if (ok)
                ok = nonce != null && created != null && pw.Value == UsernameTokenDigest(nonce, created, Password);
            if (!ok) return AuthResult.Wrong;
            result = AuthResult.Ok;
        }
        var authorization = http.Headers["Authorization"];
        if (authorization != null && authorization.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase))
        {
            if (!HttpDigestValid(authorization[7..], http.HttpMethod)) return AuthResult.WrongHttpDigest;
            result = AuthResult.Ok;
        }
        return result;
    }

    /// <summary>WS-UsernameToken PasswordDigest: Base64(SHA1(nonce bytes + created + password)).</summary>
    public static string UsernameTokenDigest(string nonceBase64, string created, string password)
    {
        byte[] nonce;
        try { nonce = Convert.FromBase64String(nonceBase64); } catch (FormatException) { return ""; }
        var data = nonce.Concat(Encoding.UTF8.GetBytes(created + password)).ToArray();
        return Convert.ToBase64String(SHA1.HashData(data));
    }

    bool HttpDigestValid(string parameters, string method)
    {
        var p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var part in SplitDigest(parameters))
        {
            var eq = part.IndexOf('=');
            if (eq > 0) p[part[..eq].Trim()] = part[(eq + 1)..].Trim().Trim('"');
        }
        if (!p.TryGetValue("username", out var user) || user != User) return false;
        if (!p.TryGetValue("nonce", out var nonce) || !_digestNonces.ContainsKey(nonce)) return false;
        static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
        var ha1 = Md5($"{user}:{p.GetValueOrDefault("realm")}:{Password}");
        var ha2 = Md5($"{method}:{p.GetValueOrDefault("uri")}");
        var expected = p.TryGetValue("qop", out var qop)
            ? Md5($"{ha1}:{nonce}:{p.GetValueOrDefault("nc")}:{p.GetValueOrDefault("cnonce")}:{qop}:{ha2}")
            : Md5($"{ha1}:{nonce}:{ha2}");
        return string.Equals(expected, p.GetValueOrDefault("response"), StringComparison.OrdinalIgnoreCase);
    }

    static IEnumerable<string> SplitDigest(string s)
    {
        var start = 0;
        var quoted = false;
        for (var i = 0; i < s.Length; i++)
        {
            if (s[i] == '"') quoted = !quoted;
            else if (s[i] == ',' && !quoted) { yield return s[start..i]; start = i + 1; }
        }
        yield return s[start..];
    }

    internal static string Envelope(string body, string soapNs) =>
        $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"{soapNs}\" {OnvifDeviceState.NamespaceDeclarations}><s:Body>{body}</s:Body></s:Envelope>";

    static string FaultXml(SoapFault f, string soapNs)
    {
        var reason = OnvifDeviceState.X(f.Message);
        if (soapNs == Soap11)
            return $"<s:Fault><faultcode>{(f.Subcodes.Length > 0 ? f.Subcodes[^1] : f.Sender ? "s:Client" : "s:Server")}</faultcode><faultstring>{reason}</faultstring></s:Fault>";
        var sub = "";
        for (var i = f.Subcodes.Length - 1; i >= 0; i--)
            sub = $"<s:Subcode><s:Value>{f.Subcodes[i]}</s:Value>{sub}</s:Subcode>";
        return $"<s:Fault><s:Code><s:Value>{(f.Sender ? "s:Sender" : "s:Receiver")}</s:Value>{sub}</s:Code><s:Reason><s:Text xml:lang=\"en\">{reason}</s:Text></s:Reason></s:Fault>";
    }

    // WS-Discovery: a Probe sent to 127.0.0.1:discoveryPort gets a ProbeMatch with the device service URL.
    void StartDiscovery(int discoveryPort)
    {
        try
        {
            _discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, discoveryPort));
        }
        catch (SocketException)
        {
            return;
        }
        DiscoveryPort = ((IPEndPoint)_discovery.Client.LocalEndPoint!).Port;
        _ = Task.Run(async () =>
        {
            while (!_cts.IsCancellationRequested)
            {
                UdpReceiveResult packet;
                try { packet = await _discovery.ReceiveAsync(_cts.Token); }
                catch (Exception) when (_cts.IsCancellationRequested) { return; }
                catch (SocketException) { continue; }
                try
                {
                    var reply = ProbeMatch(Encoding.UTF8.GetString(packet.Buffer));
                    if (reply != null)
                    {
                        Calls.Enqueue("Probe");
                        var bytes = Encoding.UTF8.GetBytes(reply);
                        await _discovery.SendAsync(bytes, bytes.Length, packet.RemoteEndPoint);
                    }
                }
                catch (Exception) { /* not a probe we can read */ }
            }
        });
    }

    string? ProbeMatch(string text)
    {
        var env = XDocument.Parse(text).Root!;
        var probe = env.Descendants().FirstOrDefault(e => e.Name.LocalName == "Probe");
        if (probe == null) return null;
        var types = probe.Elements().FirstOrDefault(e => e.Name.LocalName == "Types")?.Value ?? "";
        if (types.Trim().Length > 0 && !types.Contains("NetworkVideoTransmitter") && !types.Contains("Device")) return null;
        var messageId = env.Descendants().FirstOrDefault(e => e.Name.LocalName == "MessageID")?.Value ?? "";
        var wsa = env.Descendants().FirstOrDefault(e => e.Name.LocalName == "MessageID")?.Name.NamespaceName
                  ?? "http://schemas.xmlsoap.org/ws/2004/08/addressing";
        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            $"<s:Envelope xmlns:s=\"{Soap12}\" xmlns:a=\"{wsa}\" xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\" " +
            "xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\" xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\"><s:Header>" +
            "<a:Action>http://schemas.xmlsoap.org/ws/2005/04/discovery/ProbeMatches</a:Action>" +
            $"<a:MessageID>urn:uuid:{Guid.NewGuid()}</a:MessageID><a:RelatesTo>{OnvifDeviceState.X(messageId)}</a:RelatesTo>" +
            "<a:To>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</a:To></s:Header><s:Body><d:ProbeMatches><d:ProbeMatch>" +
            $"<a:EndpointReference><a:Address>urn:uuid:{State.DeviceUuid}</a:Address></a:EndpointReference>" +
            "<d:Types>dn:NetworkVideoTransmitter tds:Device</d:Types>" +
            $"<d:Scopes>{OnvifDeviceState.X(string.Join(" ", State.Scopes))}</d:Scopes>" +
            $"<d:XAddrs>{DeviceServiceUrl}</d:XAddrs><d:MetadataVersion>1</d:MetadataVersion>" +
            "</d:ProbeMatch></d:ProbeMatches></s:Body></s:Envelope>";
    }
}

/// <summary>A SOAP fault to answer; subcodes are ONVIF error codes such as "ter:NotAuthorized".</summary>
public sealed class SoapFault(bool sender, string reason, params string[] subcodes) : Exception(reason)
{
    public bool Sender { get; } = sender;
    public string[] Subcodes { get; } = subcodes;
    public int HttpStatus { get; init; } = 500;
}
