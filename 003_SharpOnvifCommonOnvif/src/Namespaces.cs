namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Namespace constants under the short names that the OSD, exposure and event contracts use;
/// the values are the ones held in <see cref="Ns"/>.
/// </summary>
internal static class Namespaces
{
    public const string tt = Ns.OnvifVer10;

    public const string OnvifTt = Ns.OnvifVer10;

    public const string WsnB2 = Ns.B2;
}
