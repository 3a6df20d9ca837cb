using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

namespace EvvaZa.Core;

/// <summary>
/// Finds RTSP cameras by asking the hosts of a /24 network for an RTSP stream, and follows a
/// camera whose stream no longer answers at its stored address to the address in the same /24
/// network where the same stream path answers.
/// </summary>
public class RtspScannerService : IRtspScannerService, IDisposable
{
    private const int DefaultRtspPort = 554;
    private const int PortConnectTimeoutMilliseconds = 150;
    private const int RtspAnswerTimeoutMilliseconds = 2000;
    private const int MaxDegreeOfParallelism = 64;

    private readonly CancellationTokenSource _disposeCts = new();

    public async IAsyncEnumerable<FailableReturn<INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn>> ValidateOrUpdateDeviceIPsAsync(
        IEnumerable<IDevice> devices, Seconds timeoutInSeconds, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _disposeCts.Token);
        cts.CancelAfter(new TimeoutBudget(timeoutInSeconds).GetRemainingTimeSpan());
        foreach (var device in devices.ToArray())
        {
            yield return await ValidateOrUpdateDeviceIPAsync(device, cts.Token);
        }
    }

    private static async Task<FailableReturn<INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn>> ValidateOrUpdateDeviceIPAsync(IDevice device, CancellationToken cancellationToken)
    {
        var exceptions = new List<Exception>();
        var result = new INetworkProtocolDiscoveryService.ValidateOrUpdateDeviceIPsAsyncReturn { Device = device };
        try
        {
            var stream = device.DeviceStreams?.FirstOrDefault(s => Uri.TryCreate(s.URL, UriKind.Absolute, out var u) && u.Scheme == "rtsp");
            var oldAddress = device.DiscoveredDevice?.IPAddress;
            if (stream == null || oldAddress == null || !System.Net.IPAddress.TryParse(oldAddress.Value, out var oldIp))
            {
                return new(result, exceptions);
            }

            var uri = new Uri(stream.URL);
            var port = uri.Port > 0 ? uri.Port : DefaultRtspPort;
            result.IsReachable = await AnswersRtspAsync(uri.Host, port, uri.AbsolutePath, cancellationToken);
            result.IPHasBeenChanged = false;
            if (result.IsReachable == true)
            {
                return new(result, exceptions);
            }

            var newIp = (await FindRtspHostsAsync(oldIp, port, uri.AbsolutePath, cancellationToken)).FirstOrDefault(ip => !ip.Equals(oldIp));
            if (newIp == null)
            {
                return new(result, exceptions);
            }

            var newAddress = new IPAddress(newIp.ToString());
            DeviceEndpointIPAddressUpdater.UpdateDeviceEndpointsForIpChange(device, oldAddress, newAddress);
            device.DiscoveredDevice!.IPAddress = newAddress;
            result.IsReachable = true;
            result.IPHasBeenChanged = true;
            result.OldIPAddress = oldAddress;
            result.NewIPAddress = newAddress;
            Logging.Info($"[RTSP] Device {device.Name} moved from {oldAddress} to {newAddress}");
        }
        catch (OperationCanceledException ex)
        {
            exceptions.Add(new TimeoutException("RTSP address validation timed out", ex));
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            exceptions.Add(ex);
        }
        return new(result, exceptions);
    }


    /// <summary>
    /// RTSP streams on port 554 of the hosts in the /24 networks of this machine's IPv4 addresses.
    /// </summary>
    public async IAsyncEnumerable<IDiscoveredDevice> DiscoverAsync(Seconds timeoutInSeconds, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _disposeCts.Token);
        cts.CancelAfter(new TimeoutBudget(timeoutInSeconds).GetRemainingTimeSpan());
        var ownAddresses = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Select(a => a.Address)
            .Where(a => a.AddressFamily == AddressFamily.InterNetwork);
        foreach (var own in ownAddresses)
        {
            List<System.Net.IPAddress> hosts;
            try
            {
                hosts = await FindRtspHostsAsync(own, DefaultRtspPort, "/", cts.Token);
            }
            catch (OperationCanceledException)
            {
                yield break;
            }
            foreach (var host in hosts)
            {
                yield return new DiscoveredDevice
                {
                    DiscoveredDeviceType = DiscoveredDeviceType.RTSP,
                    IPAddress = new IPAddress(host.ToString()),
                    Port = new Port(DefaultRtspPort.ToString()),
                };
            }
        }
    }

    /// <summary>The hosts of <paramref name="sample"/>'s /24 network where the RTSP path answers.</summary>
    private static async Task<List<System.Net.IPAddress>> FindRtspHostsAsync(System.Net.IPAddress sample, int port, string path, CancellationToken cancellationToken)
    {
        var prefix = sample.GetAddressBytes();
        var found = new System.Collections.Concurrent.ConcurrentBag<System.Net.IPAddress>();
        await Parallel.ForEachAsync(Enumerable.Range(1, 254), new ParallelOptions { MaxDegreeOfParallelism = MaxDegreeOfParallelism, CancellationToken = cancellationToken }, async (last, ct) =>
        {
            var candidate = new System.Net.IPAddress(new[] { prefix[0], prefix[1], prefix[2], (byte)last });
            if (await AnswersRtspAsync(candidate.ToString(), port, path, ct))
            {
                found.Add(candidate);
            }
        });
        return found.OrderBy(ip => ip.GetAddressBytes()[3]).ToList();
    }

    /// <summary>
    /// True when the host takes a TCP connection on the port and answers an RTSP DESCRIBE of the
    /// path (200, or 401 when it wants a login).
    /// </summary>
    private static async Task<bool> AnswersRtspAsync(string host, int port, string path, CancellationToken cancellationToken)
    {
        using var tcp = new TcpClient();
        using var connectCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        connectCts.CancelAfter(PortConnectTimeoutMilliseconds);
        try
        {
            await tcp.ConnectAsync(host, port, connectCts.Token);
        }
        catch (Exception ex) when (ex is SocketException || (ex is OperationCanceledException && !cancellationToken.IsCancellationRequested))
        {
            return false;
        }

        using var answerCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        answerCts.CancelAfter(RtspAnswerTimeoutMilliseconds);
        try
        {
            var stream = tcp.GetStream();
            var request = Encoding.ASCII.GetBytes($"DESCRIBE rtsp://{host}:{port}{path} RTSP/1.0\r\nCSeq: 1\r\nAccept: application/sdp\r\n\r\n");
            await stream.WriteAsync(request, answerCts.Token);
            var buffer = new byte[512];
            var read = await stream.ReadAsync(buffer, answerCts.Token);
            var statusLine = Encoding.ASCII.GetString(buffer, 0, read).Split("\r\n")[0];
            return statusLine.StartsWith("RTSP/1.0 200", StringComparison.Ordinal) || statusLine.StartsWith("RTSP/1.0 401", StringComparison.Ordinal);
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException || (ex is OperationCanceledException && !cancellationToken.IsCancellationRequested))
        {
            return false;
        }
    }

    public void Dispose()
    {
        _disposeCts.Cancel();
        _disposeCts.Dispose();
    }
}
