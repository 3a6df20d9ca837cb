using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;

namespace EvvaZa.Core;

/// <summary>
/// The members the other parts of OnvifService call: the wrapper order, the operation timeouts,
/// the PTZ profile token and endpoint lookups, focus and preset operations, and discovery.
/// </summary>
public partial class OnvifService : IOnvifService, INetworkProtocolDiscoveryService, IDisposable
{
    /// <summary>
    /// The order in which the wrappers are tried when nothing is known about a device.
    /// </summary>
    private static readonly IReadOnlyList<OnvifLibraryType> WRAPPER_EXECUTION_ORDER =
    [
        OnvifLibraryType.SharpOnvif,
        OnvifLibraryType.OnvifCore,
        OnvifLibraryType.MictlanixOnvif,
        OnvifLibraryType.SolriRexOnvif,
        OnvifLibraryType.XiaoFengOnvif,
    ];

    private static readonly Seconds PtzOperationTimeoutSeconds = (Seconds)15L;
    private static readonly Seconds NightModeTimeoutSeconds = (Seconds)15L;
    private static readonly Milliseconds DiagonalContinuousEmulationPulseDuration = (Milliseconds)400L;
    private static readonly Milliseconds DiagonalContinuousEmulationInterStepDelay = (Milliseconds)150L;

    private sealed partial record MajorityVoteResult
    {
        public int Successes { get; init; }
    }

    /// <summary>
    /// The profile token PTZ commands go to: the cached one for the device and its wrapper, else
    /// the first profile with a PTZ configuration (or the first profile) of the first wrapper in
    /// the device's order that lists any. The wrapper that found it becomes the device's wrapper.
    /// </summary>
    private async Task<FailableReturn<string>> GetProfileTokenAsync(IDevice device, Seconds timeoutInSeconds)
    {
        var exceptions = new List<Exception>();
        if (device.PtzSettings != null
            && _ptzProfileTokenCache.TryGetValue(BuildPtzProfileTokenCacheKey(device, device.PtzSettings.OnvifLibraryType), out var cached))
        {
            return new FailableReturn<string>(cached, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        foreach (var wrapperType in GetWrapperExecutionOrderForDevice(device))
        {
            if (!_wrappersByType.TryGetValue(wrapperType, out var wrapper) || !budget.HasTime)
            {
                continue;
            }

            FailableReturn<IEnumerable<OnvifProfile>> profiles;
            try
            {
                profiles = await wrapper.GetProfilesAsync(device.DiscoveredDevice!, device.DeviceCredentials!, budget.GetRemainingSeconds());
            }
            catch (Exception ex)
            {
                // A wrapper that throws is passed over like one that lists no profile.
                exceptions.Add(ex);
                continue;
            }
            exceptions.AddRange(profiles.Exceptions);
            var list = profiles.Data?.ToList() ?? [];
            var profile = list.FirstOrDefault(p => p.HasPtzConfiguration) ?? list.FirstOrDefault();
            if (profile == null || string.IsNullOrWhiteSpace(profile.Token))
            {
                continue;
            }

            UpdatePreferredPtzWrapper(device, wrapperType);
            _ptzProfileTokenCache[BuildPtzProfileTokenCacheKey(device, wrapperType)] = profile.Token;
            return new FailableReturn<string>(profile.Token, new List<Exception>());
        }

        if (!exceptions.Any())
        {
            exceptions.Add(new InvalidOperationException("No media profile found for PTZ"));
        }
        return new FailableReturn<string>(null, exceptions);
    }

    /// <summary>
    /// Finds the device service of a device that has none: each known path on the device's port
    /// is asked for the system date and time (which needs no login), and the first that answers
    /// with a SOAP envelope becomes the device's OnvifServiceAddress.
    /// </summary>
    private FailableReturn<bool> ResolveOnvifEndpointIfMissing(IDiscoveredDevice device, TimeoutBudget budget, string caller)
    {
        var exceptions = new List<Exception>();
        if (!string.IsNullOrWhiteSpace(device.OnvifServiceAddress))
        {
            return new FailableReturn<bool>(true, exceptions);
        }

        Logging.Info($"[ONVIF] {caller}: resolving the ONVIF endpoint of {device.IPAddress}:{device.Port}");
        try
        {
            using (var tcp = new TcpClient())
            {
                if (!tcp.ConnectAsync(device.IPAddress.ToString(), int.Parse(device.Port.Value)).Wait(EndpointOpenPortConnectTimeoutMilliseconds))
                {
                    exceptions.Add(new TimeoutException($"Port {device.Port} of {device.IPAddress} is closed"));
                    return new FailableReturn<bool>(false, exceptions);
                }
            }

            using var http = new HttpClient { Timeout = TimeSpan.FromMilliseconds(EndpointProbeRequestTimeoutMilliseconds) };
            const string probe = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>"
                + "<GetSystemDateAndTime xmlns=\"http://www.onvif.org/ver10/device/wsdl\"/></s:Body></s:Envelope>";
            foreach (var path in new[] { StandardOnvifPath, LegacyDeviceInformationPath })
            {
                budget.ThrowIfExpired();
                var address = $"http://{device.IPAddress}:{device.Port}{path}";
                try
                {
                    var answer = http.PostAsync(address, new StringContent(probe, Encoding.UTF8, "application/soap+xml")).GetAwaiter().GetResult();
                    var body = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (body.Contains("Envelope", StringComparison.Ordinal))
                    {
                        device.OnvifServiceAddress = address;
                        Logging.Info($"[ONVIF] {caller}: ONVIF endpoint resolved to {address}");
                        return new FailableReturn<bool>(true, new List<Exception>());
                    }
                }
                catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
                {
                    exceptions.Add(ex);
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            exceptions.Add(ex);
        }

        if (!exceptions.Any())
        {
            exceptions.Add(new InvalidOperationException($"No ONVIF endpoint found on {device.IPAddress}:{device.Port}"));
        }
        return new FailableReturn<bool>(false, exceptions);
    }

    public async Task<FailableReturn<NightMode>> GetNightModeAsync(IDevice device)
    {
        try
        {
            return await GetNightModeInternal(device);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return new FailableReturn<NightMode>(NightMode.NotSupported, new List<Exception> { ex });
        }
    }

    public async Task<FailableReturn<bool>> ContinuousFocusMove(IDevice device, FocusDirection direction, float speed) =>
        await RunFocusCommandAsync(device, nameof(ContinuousFocusMove), (wrapper, token, timeout) =>
            wrapper.ContinuousFocusMoveAsync(device.DiscoveredDevice!, device.DeviceCredentials!, token, direction, speed, timeout));

    public async Task<FailableReturn<bool>> RelativeFocusMove(IDevice device, FocusDirection direction, float distance, float speed) =>
        await RunFocusCommandAsync(device, nameof(RelativeFocusMove), (wrapper, token, timeout) =>
            wrapper.RelativeFocusMoveAsync(device.DiscoveredDevice!, device.DeviceCredentials!, token, direction, distance, speed, timeout));

    private async Task<FailableReturn<bool>> StopFocusInternalAsync(IDevice device, TimeoutBudget budget) =>
        await RunFocusCommandAsync(device, "StopFocus", (wrapper, token, timeout) =>
            wrapper.StopFocusAsync(device.DiscoveredDevice!, device.DeviceCredentials!, token, timeout), budget);

    /// <summary>
    /// Sends a focus command for the device's video source through the device's wrapper.
    /// </summary>
    private async Task<FailableReturn<bool>> RunFocusCommandAsync(IDevice device, string operationName,
        Func<IOnvifLibraryWrapper, string, Seconds, Task<FailableReturn<bool>>> command, TimeoutBudget? sharedBudget = null)
    {
        try
        {
            var budget = sharedBudget ?? new TimeoutBudget(PtzOperationTimeoutSeconds);
            if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
            {
                return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
            }

            var videoSourceToken = await GetVideoSourceTokenAsync(device, budget.GetRemainingSeconds());
            if (videoSourceToken == null)
            {
                return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Failed to get video source token") });
            }

            var wrapper = GetWrapperForDevice(device);
            return await ExecutePtzCommandWithRetryAsync(
                timeoutSeconds => command(wrapper, videoSourceToken, timeoutSeconds),
                operationName,
                device.DiscoveredDevice?.IPAddress,
                budget);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return new FailableReturn<bool>(false, new List<Exception> { ex });
        }
    }

    private async Task<FailableReturn<string>> SetPtzPresetInternal(IDevice device, string presetName, string? presetToken)
    {
        var budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
        Logging.Info($"[ONVIF PTZ] SetPtzPreset started: ip={device.DiscoveredDevice?.IPAddress}, name={presetName}, token={presetToken}");
        if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
        {
            return new FailableReturn<string>(null, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
        }

        var profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
        if (profileTokenResult.Data == null)
        {
            return new FailableReturn<string>(null, BuildProfileTokenFailureExceptions(profileTokenResult));
        }

        budget.ThrowIfExpired();
        var result = await GetWrapperForDevice(device).SetPresetAsync(device.DiscoveredDevice, device.DeviceCredentials, profileTokenResult.Data, presetName, presetToken, budget.GetRemainingSeconds());
        return new FailableReturn<string>(result.Data, result.Exceptions);
    }

    public async Task<FailableReturn<bool>> GoToPtzPreset(IDevice device, string presetToken) =>
        await RunPresetCommandAsync(device, nameof(GoToPtzPreset), (wrapper, profileToken, timeout) =>
            wrapper.GoToPresetAsync(device.DiscoveredDevice!, device.DeviceCredentials!, profileToken, presetToken, timeout));

    public async Task<FailableReturn<bool>> RemovePtzPreset(IDevice device, string presetToken) =>
        await RunPresetCommandAsync(device, nameof(RemovePtzPreset), (wrapper, profileToken, timeout) =>
            wrapper.RemovePresetAsync(device.DiscoveredDevice!, device.DeviceCredentials!, profileToken, presetToken, timeout));

    /// <summary>
    /// ONVIF renames a preset by setting it again under its token with the new name.
    /// </summary>
    public async Task<FailableReturn<bool>> UpdatePtzPresetName(IDevice device, string presetToken, string newName)
    {
        var result = await SetPtzPreset(device, newName, presetToken);
        return new FailableReturn<bool>(!string.IsNullOrWhiteSpace(result.Data), result.Exceptions);
    }

    private async Task<FailableReturn<bool>> RunPresetCommandAsync(IDevice device, string operationName,
        Func<IOnvifLibraryWrapper, string, Seconds, Task<FailableReturn<bool>>> command)
    {
        try
        {
            var budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
            if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
            {
                return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
            }

            var profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
            if (profileTokenResult.Data == null)
            {
                return new FailableReturn<bool>(false, BuildProfileTokenFailureExceptions(profileTokenResult));
            }

            var wrapper = GetWrapperForDevice(device);
            return await ExecutePtzCommandWithRetryAsync(
                timeoutSeconds => command(wrapper, profileTokenResult.Data, timeoutSeconds),
                operationName,
                device.DiscoveredDevice?.IPAddress,
                budget);
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            return new FailableReturn<bool>(false, new List<Exception> { ex });
        }
    }

    /// <summary>
    /// WS-Discovery: every ONVIF device that answers a probe sent to the configured discovery
    /// address (OnvifDiscoveryAddress) within the timeout.
    /// </summary>
    public async IAsyncEnumerable<IDiscoveredDevice> DiscoverAsync(Seconds timeoutInSeconds, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var address = GlobalShelf.GetFromShelf<IIniConfiguration>().OnvifDiscoveryAddress;
        var milliseconds = (int)Math.Max(1, timeoutInSeconds.Value * 1000);
        var found = await XiaoFeng.Onvif.DeviceService.DiscoveryOnvif(milliseconds, address).WaitAsync(cancellationToken);
        foreach (var info in found ?? [])
        {
            if (!Uri.TryCreate(info.ServiceAddress, UriKind.Absolute, out var serviceUri)
                || !System.Net.IPAddress.TryParse(serviceUri.Host, out var ip))
            {
                continue;
            }

            yield return new DiscoveredDevice
            {
                DiscoveredDeviceType = DiscoveredDeviceType.ONVIF,
                IPAddress = new IPAddress(ip.ToString()),
                Port = new Port(serviceUri.Port.ToString()),
                OnvifServiceAddress = info.ServiceAddress,
                Manufacturer = info.Hardware,
                Model = info.Name,
            };
        }
    }
}
