namespace SharpOnvifCommon.Onvif;

public static partial class EnumXml
{
}
