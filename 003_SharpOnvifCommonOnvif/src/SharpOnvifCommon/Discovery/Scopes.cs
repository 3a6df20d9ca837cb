namespace SharpOnvifCommon.Discovery;

/// <summary>
/// Provides scope URIs as recommended in the ONVIF standard.
/// Compatible with the ODM tool for discovery
/// </summary>
/// <remarks>
/// 定义ONVIF标准推荐的scope URI，兼容ODM工具的设备发现机制
/// </remarks>
public static class Scopes
{
    /// <summary>
    /// MAC address scope URI
    /// </summary>
    /// <remarks>
    /// 用于标识设备的MAC地址，如onvif://www.onvif.org/MAC/00:11:22:33:44:55
    /// </remarks>
    public const string MAC = "onvif://www.onvif.org/MAC/";
    
    /// <summary>
    /// Device manufacturer scope URI
    /// </summary>
    /// <remarks>
    /// 用于标识设备制造商，如onvif://www.onvif.org/manufacturer/Bosch
    /// </remarks>
    public const string Manufacturer = "onvif://www.onvif.org/manufacturer/";
    
    /// <summary>
    /// Hardware version scope URI
    /// </summary>
    /// <remarks>
    /// 用于标识硬件版本，如onvif://www.onvif.org/hardware/D-Link_DCS-5010L_H/Rev_1.00
    /// </remarks>
    public const string Hardware = "onvif://www.onvif.org/hardware/";

    /// <summary>
    /// Device name scope URI
    /// </summary>
    /// <remarks>
    /// 用于标识设备名称，如onvif://www.onvif.org/name/DCS-5010L
    /// </remarks>
    public const string Name = "onvif://www.onvif.org/name/";

    /// <summary>
    /// City location scope URI
    /// </summary>
    /// <remarks>
    /// 用于标识设备所在城市，如onvif://www.onvif.org/location/city/Nuernberg
    /// </remarks>
    public const string City = "onvif://www.onvif.org/location/city/";

    /// <summary>
    /// Country location scope URI
    /// </summary>
    /// <remarks>
    /// 用于标识设备所在国家，如onvif://www.onvif.org/location/country/Germany
    /// </remarks>
    public const string Country = "onvif://www.onvif.org/location/country/";
}
