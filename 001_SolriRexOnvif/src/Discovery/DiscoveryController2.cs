namespace SolriRex.Onvif.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    /// <summary>A device that answered a WS-Discovery probe.</summary>
    public class DiscoveryDevice
    {
        /// <summary>The IP address the device answered from, as callers reach it (http://{EndPointAddress}/...).</summary>
        public string EndPointAddress { get; set; }
        /// <summary>Device service addresses (XAddrs).</summary>
        public List<string> ServiceAddresses { get; set; } = new();
        public List<string> Types { get; set; } = new();
        public List<string> Scopes { get; set; } = new();
    }

    /// <summary>
    /// Finds ONVIF devices with WS-Discovery: sends one Probe for NetworkVideoTransmitter to the
    /// discovery multicast group (239.255.255.250:3702) and collects ProbeMatches until the
    /// timeout ends.
    /// </summary>
    public class DiscoveryController2
    {
        private const string WsdNamespace = "http://schemas.xmlsoap.org/ws/2005/04/discovery";
        private readonly TimeSpan _timeout;
        private readonly IPEndPoint _target;

        public DiscoveryController2(TimeSpan timeout)
            : this(timeout, new IPEndPoint(IPAddress.Parse("239.255.255.250"), 3702))
        {
        }

        /// <param name="target">Where the probe goes: the multicast group, or one host.</param>
        public DiscoveryController2(TimeSpan timeout, IPEndPoint target)
        {
            _timeout = timeout;
            _target = target;
        }

        public async Task<List<DiscoveryDevice>> RunDiscovery()
        {
            var messageId = "urn:uuid:" + Guid.NewGuid();
            var probe =
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" " +
                $"xmlns:d=\"{WsdNamespace}\" xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\"><s:Header>" +
                $"<a:Action s:mustUnderstand=\"1\">{WsdNamespace}/Probe</a:Action>" +
                $"<a:MessageID>{messageId}</a:MessageID>" +
                "<a:ReplyTo><a:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</a:Address></a:ReplyTo>" +
                "<a:To s:mustUnderstand=\"1\">urn:schemas-xmlsoap-org:ws:2005:04:discovery</a:To>" +
                "</s:Header><s:Body><d:Probe><d:Types>dn:NetworkVideoTransmitter</d:Types></d:Probe></s:Body></s:Envelope>";

            var devices = new List<DiscoveryDevice>();
            using var udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
            var bytes = Encoding.UTF8.GetBytes(probe);
            await udp.SendAsync(bytes, bytes.Length, _target);

            using var cts = new CancellationTokenSource(_timeout);
            while (true)
            {
                UdpReceiveResult received;
                try
                {
                    received = await udp.ReceiveAsync(cts.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }

                foreach (var device in ParseProbeMatches(received.Buffer, messageId, received.RemoteEndPoint.Address.ToString()))
                {
                    if (!devices.Any(d => d.ServiceAddresses.SequenceEqual(device.ServiceAddresses)))
                    {
                        devices.Add(device);
                    }
                }
            }

            return devices;
        }

        /// <summary>Reads the ProbeMatch entries of a reply to our probe; anything else gives none.</summary>
        private static IEnumerable<DiscoveryDevice> ParseProbeMatches(byte[] buffer, string messageId, string from)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Parse(Encoding.UTF8.GetString(buffer));
            }
            catch (System.Xml.XmlException)
            {
                yield break;
            }

            var relatesTo = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "RelatesTo")?.Value.Trim();
            if (relatesTo != null && relatesTo != messageId)
            {
                yield break;
            }

            foreach (var match in doc.Descendants(XName.Get("ProbeMatch", WsdNamespace)))
            {
                yield return new DiscoveryDevice
                {
                    EndPointAddress = from,
                    ServiceAddresses = Split(match.Element(XName.Get("XAddrs", WsdNamespace))?.Value),
                    Types = Split(match.Element(XName.Get("Types", WsdNamespace))?.Value),
                    Scopes = Split(match.Element(XName.Get("Scopes", WsdNamespace))?.Value)
                };
            }
        }

        private static List<string> Split(string value)
            => (value ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }
}
