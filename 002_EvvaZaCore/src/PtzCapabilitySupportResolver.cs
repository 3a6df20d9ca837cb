/*
 * Resolves effective zoom and focus support by precedence: a manual override on the device's PTZ
 * settings wins, then the caller's detected value, then the cached capability flag. Null means
 * none of these is known, including when device or its PTZ settings are null.
 */
namespace EvvaZa.Core;

public static class PtzCapabilitySupportResolver
{
    public static bool? GetEffectiveZoomSupport(IDevice? device, bool? detectedZoomSupport = null)
    {
        if (device?.PtzSettings?.IsOnvifZoomSupportedOverride is bool manualOverride)
        {
            return manualOverride;
        }

        if (detectedZoomSupport.HasValue)
        {
            return detectedZoomSupport.Value;
        }

        return device?.PtzSettings?.Capability?.SupportsZoom;
    }

    public static bool? GetEffectiveFocusSupport(IDevice? device, bool? detectedFocusSupport = null)
    {
        if (device?.PtzSettings?.IsOnvifFocusSupportedOverride is bool manualOverride)
        {
            return manualOverride;
        }

        if (detectedFocusSupport.HasValue)
        {
            return detectedFocusSupport.Value;
        }

        return device?.PtzSettings?.Capability?.SupportsFocus;
    }
}
