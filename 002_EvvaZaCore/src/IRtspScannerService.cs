namespace EvvaZa.Core;

/// <summary>
/// Finds RTSP cameras and follows them when their address changes.
/// </summary>
public interface IRtspScannerService : INetworkProtocolDiscoveryService
{
}
