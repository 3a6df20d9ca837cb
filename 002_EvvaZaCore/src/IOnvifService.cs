namespace EvvaZa.Core;

/// <summary>
/// ONVIF for the rest of the core: connection tests, building a device from what the camera
/// reports, discovery and address validation, night mode, and PTZ, focus and preset commands.
/// Every call reports its errors in the returned FailableReturn.
/// </summary>
public interface IOnvifService : INetworkProtocolDiscoveryService
{
    FailableReturn<bool> TestConnectionAndAuthorization(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds);

    FailableReturn<Device?> ConnectAndGetOnvifFunctionalDevice(IDiscoveredDevice discovered, IDeviceCredentials credentials, Seconds timeoutInSeconds);

    FailableReturn<string> ConnectAndGatherAllRawDeviceInformation(IDiscoveredDevice discovered, IDeviceCredentials credentials, Seconds timeoutInSeconds);

    Task<PtzCapabilityDetectionResult> CheckPtzCapabilitiesAcrossWrappersAsync(IDevice device, Seconds timeoutInSeconds, CancellationToken cancellationToken = default);

    Task<FailableReturn<NightMode>> GetNightModeAsync(IDevice device);

    Task<FailableReturn<bool>> SetNightModeAsync(IDevice device, NightMode mode);

    Task<FailableReturn<bool>> ContinuousMove(IDevice device, PtzDirection direction, float speed);

    Task<FailableReturn<bool>> RelativeMove(IDevice device, PtzDirection direction, float pan, float tilt, float speed);

    Task<FailableReturn<bool>> AbsoluteMove(IDevice device, float pan, float tilt, float zoom);

    Task<FailableReturn<bool>> StopPtzMovement(IDevice device);

    Task<FailableReturn<bool>> ContinuousFocusMove(IDevice device, FocusDirection direction, float speed);

    Task<FailableReturn<bool>> RelativeFocusMove(IDevice device, FocusDirection direction, float distance, float speed);

    Task<FailableReturn<IEnumerable<PtzPresetInfo>>> GetPtzPresets(IDevice device);

    Task<FailableReturn<string>> SetPtzPreset(IDevice device, string presetName, string? presetToken = null);

    Task<FailableReturn<bool>> GoToPtzPreset(IDevice device, string presetToken);

    Task<FailableReturn<bool>> RemovePtzPreset(IDevice device, string presetToken);

    Task<FailableReturn<bool>> UpdatePtzPresetName(IDevice device, string presetToken, string newName);
}
