using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Security;
using SharpOnvifCommon.Soap;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Tests;

public class SoapOperationTests
{
    private const string Trt = "http://www.onvif.org/ver10/media/wsdl";
    private const string Tt = "http://www.onvif.org/ver10/schema";
    private const string GetProfilesAction = Trt + "/GetProfiles";

    /// <summary>Request message of Media GetProfiles: an empty element.</summary>
    private sealed class GetProfiles : XmlContract
    {
        protected override string XmlTypeName => "GetProfiles";
        protected override string XmlTypeNamespace => Trt;
    }

    /// <summary>Response message of Media GetProfiles: the device's profiles.</summary>
    private sealed class GetProfilesResponse : XmlContract
    {
        public Profile[]? Profiles;
        protected override string XmlTypeName => "GetProfilesResponse";
        protected override string XmlTypeNamespace => Trt;

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            foreach (var profile in Profiles ?? Array.Empty<Profile>())
                writer.WriteElement(Trt, "Profiles", profile, Tt, "Profile");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (!reader.IsElement(Trt, "Profiles"))
                return false;
            reader.Append(ref Profiles, reader.ReadElementObject(() => new Profile()));
            return true;
        }
    }

    private static readonly SoapOperation GetProfilesOperation = new SoapOperation(
        "GetProfiles", "MediaPort", GetProfilesAction, Trt, "GetProfiles",
        typeof(GetProfiles), typeof(GetProfilesResponse), () => new GetProfiles(),
        (client, request, ct) => SoapOperation.Response(client.InvokeAsync<GetProfilesResponse>(GetProfilesAction, Trt, "GetProfiles", request, ct)));

    [Fact]
    public async Task SoapOperationSendsActionAndUsernameTokenAndReadsProfiles()
    {
        string? action = null;
        bool? digestValid = null;
        using var device = new SmallDevice(body =>
        {
            action = body.ContentType;
            digestValid = CheckUsernameToken(body.Envelope, "admin", "secret");
            return (200, Envelope(
                "<trt:GetProfilesResponse xmlns:trt=\"" + Trt + "\" xmlns:tt=\"" + Tt + "\">" +
                "<trt:Profiles token=\"p1\" fixed=\"true\"><tt:Name>Main</tt:Name>" +
                "<tt:PTZConfiguration token=\"ptz0\"><tt:Name>PTZ</tt:Name><tt:UseCount>1</tt:UseCount><tt:NodeToken>n0</tt:NodeToken>" +
                "<tt:DefaultContinuousPanTiltVelocitySpace>http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace</tt:DefaultContinuousPanTiltVelocitySpace>" +
                "<tt:DefaultPTZSpeed><tt:Zoom x=\"0.5\"/></tt:DefaultPTZSpeed>" +
                "<tt:PanTiltLimits><tt:Range><tt:URI>http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace</tt:URI>" +
                "<tt:XRange><tt:Min>-1</tt:Min><tt:Max>1</tt:Max></tt:XRange><tt:YRange><tt:Min>-0.5</tt:Min><tt:Max>0.5</tt:Max></tt:YRange></tt:Range></tt:PanTiltLimits>" +
                "</tt:PTZConfiguration></trt:Profiles></trt:GetProfilesResponse>"));
        });
        using var client = new SoapClientBase(device.Uri, new ClientSettings
        {
            Credentials = new NetworkCredential("admin", "secret"),
            Authentication = new DigestClientAuthentication(DigestAuthentication.WsUsernameToken),
        });

        var response = (GetProfilesResponse)await client.InvokeAsync(GetProfilesOperation, GetProfilesOperation.CreateRequest());

        Assert.Contains("action=\"" + GetProfilesAction + "\"", action);
        Assert.True(digestValid);
        var profile = Assert.Single(response.Profiles!);
        Assert.Equal("p1", profile.token);
        Assert.Equal("Main", profile.Name);
        var ptz = profile.PTZConfiguration;
        Assert.Equal("ptz0", ptz.token);
        Assert.Equal("n0", ptz.NodeToken);
        Assert.Equal(0.5f, ptz.DefaultPTZSpeed.Zoom.x);
        Assert.Equal(-1f, ptz.PanTiltLimits.Range.XRange.Min);
        Assert.Equal(0.5f, ptz.PanTiltLimits.Range.YRange.Max);
    }

    [Fact]
    public async Task SoapFaultAnswerIsRaised()
    {
        using var device = new SmallDevice(_ => (400, Envelope(
            "<s:Fault><s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value xmlns:ter=\"http://www.onvif.org/ver10/error\">ter:NotAuthorized</s:Value></s:Subcode></s:Code>" +
            "<s:Reason><s:Text xml:lang=\"en\">Sender not authorized</s:Text></s:Reason></s:Fault>")));
        using var client = new SoapClientBase(device.Uri, new ClientSettings());

        var fault = await Assert.ThrowsAsync<SoapFaultException>(() => client.InvokeAsync(GetProfilesOperation, new GetProfiles()));

        Assert.Equal(new XmlQualifiedName("NotAuthorized", "http://www.onvif.org/ver10/error"), fault.Subcode);
        Assert.Contains("Sender not authorized", fault.Message);
    }

    private static string Envelope(string body) =>
        "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>" + body + "</s:Body></s:Envelope>";

    /// <summary>Checks the UsernameToken as a device does: Base64(SHA-1(nonce + created + password)).</summary>
    private static bool CheckUsernameToken(string envelope, string user, string password)
    {
        var doc = new XmlDocument();
        doc.LoadXml(envelope);
        var ns = new XmlNamespaceManager(doc.NameTable);
        ns.AddNamespace("wsse", DigestClientAuthentication.WsseNamespace);
        ns.AddNamespace("wsu", DigestClientAuthentication.WsuNamespace);
        var token = doc.SelectSingleNode("//wsse:Security/wsse:UsernameToken", ns);
        if (token == null || token.SelectSingleNode("wsse:Username", ns)?.InnerText != user)
            return false;
        var nonce = Convert.FromBase64String(token.SelectSingleNode("wsse:Nonce", ns)!.InnerText);
        var created = token.SelectSingleNode("wsu:Created", ns)!.InnerText;
        var expected = Convert.ToBase64String(SHA1.HashData(nonce.Concat(Encoding.UTF8.GetBytes(created + password)).ToArray()));
        return token.SelectSingleNode("wsse:Password", ns)!.InnerText == expected;
    }

    /// <summary>An HttpListener on 127.0.0.1 that answers every POST through the given function.</summary>
    private sealed class SmallDevice : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public SmallDevice(Func<(string ContentType, string Envelope), (int Status, string Envelope)> answer)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Uri = new Uri($"http://127.0.0.1:{port}/onvif/media_service");
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _ = Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); } catch { return; }
                    using var body = new StreamReader(context.Request.InputStream);
                    var (status, envelope) = answer((context.Request.ContentType ?? "", await body.ReadToEndAsync()));
                    var bytes = Encoding.UTF8.GetBytes(envelope);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/soap+xml; charset=utf-8";
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                }
            });
        }

        public Uri Uri { get; }

        public void Dispose() => _listener.Close();
    }
}
