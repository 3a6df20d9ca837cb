using System.Net;
using SharpOnvifCommon.Security;
using SharpOnvifCommon.Soap;
using SharpOnvifCommon.Xml;

namespace SharpOnvifClient;

/// <summary>
/// ONVIF client for one device: device information, media profiles and stream URIs, PTZ moves
/// and presets, and imaging settings and focus. Each call is a SOAP 1.2 request with a
/// WS-UsernameToken; the Media, PTZ and Imaging addresses come from the device's GetServices.
/// </summary>
public class SimpleOnvifClient : IDisposable
{
    private const string DeviceNs = "http://www.onvif.org/ver10/device/wsdl";
    private const string MediaNs = "http://www.onvif.org/ver10/media/wsdl";
    private const string PtzNs = "http://www.onvif.org/ver20/ptz/wsdl";
    private const string ImagingNs = "http://www.onvif.org/ver20/imaging/wsdl";

    private readonly ClientSettings _settings;
    private readonly Dictionary<string, SoapClientBase> _clients = new();
    private Dictionary<string, string>? _serviceAddresses;

    public SimpleOnvifClient(string url, string userName, string password)
    {
        DeviceUri = new Uri(url);
        _settings = new ClientSettings
        {
            Credentials = new NetworkCredential(userName, password),
            Authentication = new DigestClientAuthentication(DigestAuthentication.WsUsernameToken),
        };
    }

    public Uri DeviceUri { get; }

    public Task<Device.GetDeviceInformationResponse> GetDeviceInformationAsync(CancellationToken cancellationToken = default) =>
        CallAsync<Device.GetDeviceInformationResponse>(DeviceNs, "GetDeviceInformation", new Device.GetDeviceInformation(), cancellationToken);

    public Task<Media.GetProfilesResponse> GetProfilesAsync(CancellationToken cancellationToken = default) =>
        CallAsync<Media.GetProfilesResponse>(MediaNs, "GetProfiles", new Media.GetProfiles(), cancellationToken);

    public Task<Media.GetStreamUriResponse> GetStreamUriAsync(string profileToken, CancellationToken cancellationToken = default) =>
        CallAsync<Media.GetStreamUriResponse>(MediaNs, "GetStreamUri", new Media.GetStreamUri
        {
            ProfileToken = profileToken,
            StreamSetup = new StreamSetup { Stream = StreamType.RTPUnicast, Transport = new Transport { Protocol = TransportProtocol.RTSP } },
        }, cancellationToken);

    public Task ContinuousMoveAsync(string profileToken, PTZSpeed velocity, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.ContinuousMoveResponse>(PtzNs, "ContinuousMove", new PTZ.ContinuousMove { ProfileToken = profileToken, Velocity = velocity }, cancellationToken);

    public Task RelativeMoveAsync(string profileToken, PTZVector translation, PTZSpeed? speed, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.RelativeMoveResponse>(PtzNs, "RelativeMove", new PTZ.RelativeMove { ProfileToken = profileToken, Translation = translation, Speed = speed }, cancellationToken);

    public Task AbsoluteMoveAsync(string profileToken, PTZVector position, PTZSpeed? speed, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.AbsoluteMoveResponse>(PtzNs, "AbsoluteMove", new PTZ.AbsoluteMove { ProfileToken = profileToken, Position = position, Speed = speed }, cancellationToken);

    /// <summary>Stops pan, tilt and zoom.</summary>
    public Task StopAsync(string profileToken, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.StopResponse>(PtzNs, "Stop", new PTZ.Stop { ProfileToken = profileToken, PanTilt = true, Zoom = true }, cancellationToken);

    public Task<PTZ.GetPresetsResponse> GetPresetsAsync(string profileToken, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.GetPresetsResponse>(PtzNs, "GetPresets", new PTZ.GetPresets { ProfileToken = profileToken }, cancellationToken);

    public Task<PTZ.SetPresetResponse> SetPresetAsync(string profileToken, string presetName, string? presetToken, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.SetPresetResponse>(PtzNs, "SetPreset", new PTZ.SetPreset { ProfileToken = profileToken, PresetName = presetName, PresetToken = presetToken }, cancellationToken);

    public Task GotoPresetAsync(string profileToken, string presetToken, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.GotoPresetResponse>(PtzNs, "GotoPreset", new PTZ.GotoPreset { ProfileToken = profileToken, PresetToken = presetToken }, cancellationToken);

    public Task RemovePresetAsync(string profileToken, string presetToken, CancellationToken cancellationToken = default) =>
        CallAsync<PTZ.RemovePresetResponse>(PtzNs, "RemovePreset", new PTZ.RemovePreset { ProfileToken = profileToken, PresetToken = presetToken }, cancellationToken);

    public Task<Imaging.GetImagingSettingsResponse> GetImagingSettingsAsync(string videoSourceToken, CancellationToken cancellationToken = default) =>
        CallAsync<Imaging.GetImagingSettingsResponse>(ImagingNs, "GetImagingSettings", new Imaging.GetImagingSettings { VideoSourceToken = videoSourceToken }, cancellationToken);

    public Task SetImagingSettingsAsync(string videoSourceToken, ImagingSettings20 settings, CancellationToken cancellationToken = default) =>
        CallAsync<Imaging.SetImagingSettingsResponse>(ImagingNs, "SetImagingSettings", new Imaging.SetImagingSettings { VideoSourceToken = videoSourceToken, ImagingSettings = settings }, cancellationToken);

    public Task<Imaging.GetMoveOptionsResponse> GetMoveOptionsAsync(string videoSourceToken, CancellationToken cancellationToken = default) =>
        CallAsync<Imaging.GetMoveOptionsResponse>(ImagingNs, "GetMoveOptions", new Imaging.GetMoveOptions { VideoSourceToken = videoSourceToken }, cancellationToken);

    public Task MoveFocusAsync(string videoSourceToken, FocusMove focus, CancellationToken cancellationToken = default) =>
        CallAsync<Imaging.MoveResponse>(ImagingNs, "Move", new Imaging.Move { VideoSourceToken = videoSourceToken, Focus = focus }, cancellationToken);

    public Task StopFocusAsync(string videoSourceToken, CancellationToken cancellationToken = default) =>
        CallAsync<Imaging.StopResponse>(ImagingNs, "Stop", new Imaging.Stop { VideoSourceToken = videoSourceToken }, cancellationToken);

    private async Task<TResponse> CallAsync<TResponse>(string serviceNs, string operation, XmlContract request, CancellationToken cancellationToken)
        where TResponse : XmlContract, new()
    {
        var client = await GetClientAsync(serviceNs, cancellationToken).ConfigureAwait(false);
        return await client.InvokeAsync<TResponse>(serviceNs + "/" + operation, serviceNs, operation, request, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>The client for a service, at the address the device's GetServices names for it
    /// (the device address when it names none).</summary>
    private async Task<SoapClientBase> GetClientAsync(string serviceNs, CancellationToken cancellationToken)
    {
        if (serviceNs != DeviceNs && _serviceAddresses == null)
        {
            var services = await CallAsync<Device.GetServicesResponse>(DeviceNs, "GetServices", new Device.GetServices(), cancellationToken).ConfigureAwait(false);
            _serviceAddresses = (services.Service ?? Array.Empty<Device.Service>())
                .Where(s => s.Namespace != null && Uri.IsWellFormedUriString(s.XAddr, UriKind.Absolute))
                .GroupBy(s => s.Namespace)
                .ToDictionary(g => g.Key, g => g.First().XAddr);
        }
        var address = serviceNs != DeviceNs && _serviceAddresses!.TryGetValue(serviceNs, out var xaddr) ? new Uri(xaddr) : DeviceUri;
        lock (_clients)
        {
            if (!_clients.TryGetValue(address.AbsoluteUri, out var client))
                _clients[address.AbsoluteUri] = client = new SoapClientBase(address, _settings);
            return client;
        }
    }

    public void Dispose()
    {
        lock (_clients)
        {
            foreach (var client in _clients.Values)
                client.Dispose();
            _clients.Clear();
        }
    }
}
