namespace EvvaZa.Core;

/// <summary>
/// PTZ, focus and preset control of one camera; each call answers whether the camera took it.
/// </summary>
public interface IPtzController : IDisposable
{
    bool? ZoomIsSupported { get; }
    bool? FocusIsSupported { get; }
    IEnumerable<PtzPresetInfo> Presets { get; }

    Task LoadZoomSupportAsync();
    Task LoadFocusSupportAsync();

    Task<bool> ContinuousMove(PtzDirection direction, float speed);
    Task<bool> RelativeMove(PtzDirection direction, float pan, float tilt, float speed);
    Task<bool> AbsoluteMove(float pan, float tilt, float zoom);
    Task<bool> StopPtzMovement();
    Task<bool> ContinuousFocusMove(FocusDirection direction, float speed);
    Task<bool> RelativeFocusMove(FocusDirection direction, float distance, float speed);
    Task<bool> ReturnToHomePosition();

    Task<IEnumerable<PtzPresetInfo>> GetPresets();
    Task<string?> SetPreset(string presetName, string? presetToken = null);
    Task<bool> GoToPreset(string presetName);
    Task<bool> RemovePreset(string presetName);
    Task<(bool success, string? presetToken, string? errorMessage)> SavePresetWithThumbnail(string presetName);
}
