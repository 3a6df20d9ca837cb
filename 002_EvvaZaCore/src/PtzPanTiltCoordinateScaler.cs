/*
 * Scales pan and tilt by the device's PtzSettings.MovementScaling factor, falling back to 1 when
 * the device, its settings or the factor is missing.
 */
namespace EvvaZa.Core;

public static class PtzPanTiltCoordinateScaler
{
    public static float GetEffectiveMovementScaling(IDevice? device)
    {
        var movementScaling = device?.PtzSettings?.MovementScaling ?? 1;
        // A NaN or infinite factor is replaced by 1, which leaves pan and tilt unscaled.
        return float.IsFinite(movementScaling) ? movementScaling : 1;
    }

    public static (float X, float Y) ScalePanTilt(IDevice? device, float pan, float tilt)
    {
        var movementScaling = GetEffectiveMovementScaling(device);
        return (pan * movementScaling, tilt * movementScaling);
    }
}
