/*
 * Plain data holders for ONVIF device details, presets and media profiles, with no logic of their
 * own; profile and preset strings default to empty and device details to null.
 */
namespace EvvaZa.Core;

public class OnvifDeviceInfo
{
    public string? Manufacturer { get; set; }
    public string? Model { get; set; }
    public string? FirmwareVersion { get; set; }
    public string? SerialNumber { get; set; }
    public string? HardwareId { get; set; }
}

public class OnvifPreset
{
    public string Token { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}

public class OnvifProfile
{
    public string Token { get; set; } = string.Empty;
    public string VideoSourceToken { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Nullable, so a missing value stays distinct from zero.
    /// </summary>
    public int? Width { get; set; }
    public int? Height { get; set; }
    public int? FrameRateLimit { get; set; }
    public bool HasPtzConfiguration { get; set; }
}
