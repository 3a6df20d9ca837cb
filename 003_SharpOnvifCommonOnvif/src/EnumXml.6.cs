/*
 * Translates a run of enums, from TrackType to faultcodeEnum, to and from the exact text they
 * carry in XML. Where an enum has a switch pair, ToXml maps a member to its string and returns
 * null for any value not named in the switch. The matching Parse method maps a string back by
 * exact, case-sensitive comparison, and returns the enum's first member for null or unknown text
 * instead of throwing. Each ValuesOf method builds a list pairing each listed member with its
 * identifier and XML string, in the same order as the switches, once, and caches it in a static
 * field for later calls. faultcodeEnum adds a second pair, ToQName and a QName parser, keyed on
 * the SOAP 1.2 envelope namespace.
 */
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>XML string mappings for generated enum types.</summary>
public static partial class EnumXml
{
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfTrackType() => s_valuesOfTrackType
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfTrackType, () =>
    {
        // Built only on the first call: the ??= skips everything once the static field holds a
        // list. LazyInitializer.EnsureInitialized publishes the first list stored with an atomic
        // compare-exchange, so threads racing on first use may each run this lambda, but all get
        // back the same instance. Each entry holds the member, its identifier as text and its XML
        // string; for TrackType the last two are identical, e.g. TrackType.Metadata pairs with
        // "Metadata" twice.
        return [
            new XmlEnumValue(TrackType.Video, "Video", "Video"),
            new XmlEnumValue(TrackType.Audio, "Audio", "Audio"),
            new XmlEnumValue(TrackType.Metadata, "Metadata", "Metadata"),
            new XmlEnumValue(TrackType.Extended, "Extended", "Extended"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(TransportProtocol value) => value switch
    {
        TransportProtocol.UDP => "UDP",
        TransportProtocol.TCP => "TCP",
        TransportProtocol.RTSP => "RTSP",
        TransportProtocol.HTTP => "HTTP",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static TransportProtocol ParseTransportProtocol(string? text) => text switch
    {
        "UDP" => TransportProtocol.UDP,
        "TCP" => TransportProtocol.TCP,
        "RTSP" => TransportProtocol.RTSP,
        "HTTP" => TransportProtocol.HTTP,
        _ => TransportProtocol.UDP,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfTransportProtocol() => s_valuesOfTransportProtocol
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfTransportProtocol, () =>
    {
        // Entries follow the same order as the arms in ToXml(TransportProtocol) and
        // ParseTransportProtocol, with UDP first. That first member is also what
        // ParseTransportProtocol returns for null, empty or unmatched text. Matching is ordinal
        // and case-sensitive, so "udp" and "Udp" both come back as UDP, as does an unrelated
        // string such as "SCTP".
        return [
            new XmlEnumValue(TransportProtocol.UDP, "UDP", "UDP"),
            new XmlEnumValue(TransportProtocol.TCP, "TCP", "TCP"),
            new XmlEnumValue(TransportProtocol.RTSP, "RTSP", "RTSP"),
            new XmlEnumValue(TransportProtocol.HTTP, "HTTP", "HTTP"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(UserLevel value) => value switch
    {
        UserLevel.Administrator => "Administrator",
        UserLevel.Operator => "Operator",
        UserLevel.User => "User",
        UserLevel.Anonymous => "Anonymous",
        UserLevel.Extended => "Extended",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static UserLevel ParseUserLevel(string? text) => text switch
    {
        "Administrator" => UserLevel.Administrator,
        "Operator" => UserLevel.Operator,
        "User" => UserLevel.User,
        "Anonymous" => UserLevel.Anonymous,
        "Extended" => UserLevel.Extended,
        _ => UserLevel.Administrator,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfUserLevel() => s_valuesOfUserLevel
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfUserLevel, () =>
    {
        // Five entries, one per arm of ToXml(UserLevel). ParseUserLevel falls back to the first
        // one, Administrator, for anything it does not match exactly. Null text and "operator" in
        // lower case therefore both parse to UserLevel.Administrator rather than failing, and the
        // parser's result alone gives no way to tell a missing or misspelled level from a real
        // "Administrator".
        return [
            new XmlEnumValue(UserLevel.Administrator, "Administrator", "Administrator"),
            new XmlEnumValue(UserLevel.Operator, "Operator", "Operator"),
            new XmlEnumValue(UserLevel.User, "User", "User"),
            new XmlEnumValue(UserLevel.Anonymous, "Anonymous", "Anonymous"),
            new XmlEnumValue(UserLevel.Extended, "Extended", "Extended"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(UsingMobile value) => value switch
    {
        UsingMobile.ByLeftHand => "ByLeftHand",
        UsingMobile.ByRightHand => "ByRightHand",
        UsingMobile.Other => "Other",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static UsingMobile ParseUsingMobile(string? text) => text switch
    {
        "ByLeftHand" => UsingMobile.ByLeftHand,
        "ByRightHand" => UsingMobile.ByRightHand,
        "Other" => UsingMobile.Other,
        _ => UsingMobile.ByLeftHand,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfUsingMobile() => s_valuesOfUsingMobile
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfUsingMobile, () =>
    {
        // Three entries matching the arms of ToXml(UsingMobile). A value outside these, such as
        // (UsingMobile)42 built by a cast, has no entry here and makes ToXml return null.
        // ParseUsingMobile never returns such a value, because its discard arm yields ByLeftHand.
        return [
            new XmlEnumValue(UsingMobile.ByLeftHand, "ByLeftHand", "ByLeftHand"),
            new XmlEnumValue(UsingMobile.ByRightHand, "ByRightHand", "ByRightHand"),
            new XmlEnumValue(UsingMobile.Other, "Other", "Other"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(VehicleType value) => value switch
    {
        VehicleType.Bus => "Bus",
        VehicleType.Car => "Car",
        VehicleType.Truck => "Truck",
        VehicleType.Bicycle => "Bicycle",
        VehicleType.Motorcycle => "Motorcycle",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static VehicleType ParseVehicleType(string? text) => text switch
    {
        "Bus" => VehicleType.Bus,
        "Car" => VehicleType.Car,
        "Truck" => VehicleType.Truck,
        "Bicycle" => VehicleType.Bicycle,
        "Motorcycle" => VehicleType.Motorcycle,
        _ => VehicleType.Bus,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfVehicleType() => s_valuesOfVehicleType
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfVehicleType, () =>
    {
        // Order here is Bus, Car, Truck, Bicycle, Motorcycle, matching both switches. Bus doubles
        // as ParseVehicleType's fallback, so a reading of "Van" or an empty string yields
        // VehicleType.Bus. Adding a member to the enum means adding it in three places, ToXml, the
        // parser and this list, because none of them is derived from the others.
        return [
            new XmlEnumValue(VehicleType.Bus, "Bus", "Bus"),
            new XmlEnumValue(VehicleType.Car, "Car", "Car"),
            new XmlEnumValue(VehicleType.Truck, "Truck", "Truck"),
            new XmlEnumValue(VehicleType.Bicycle, "Bicycle", "Bicycle"),
            new XmlEnumValue(VehicleType.Motorcycle, "Motorcycle", "Motorcycle"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(VideoEncoding value) => value switch
    {
        VideoEncoding.JPEG => "JPEG",
        VideoEncoding.MPEG4 => "MPEG4",
        VideoEncoding.H264 => "H264",
        VideoEncoding.H265 => "H265",
        VideoEncoding.AV1 => "AV1",
        VideoEncoding.H266 => "H266",
        VideoEncoding.AV2 => "AV2",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static VideoEncoding ParseVideoEncoding(string? text) => text switch
    {
        "JPEG" => VideoEncoding.JPEG,
        "MPEG4" => VideoEncoding.MPEG4,
        "H264" => VideoEncoding.H264,
        "H265" => VideoEncoding.H265,
        "AV1" => VideoEncoding.AV1,
        "H266" => VideoEncoding.H266,
        "AV2" => VideoEncoding.AV2,
        _ => VideoEncoding.JPEG,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfVideoEncoding() => s_valuesOfVideoEncoding
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfVideoEncoding, () =>
    {
        // Seven entries, from JPEG to AV2, the same seven that ToXml(VideoEncoding) and
        // ParseVideoEncoding handle. The strings match the identifiers exactly, so a round trip
        // such as ParseVideoEncoding(ToXml(VideoEncoding.H265)) returns H265. Text outside the
        // list, e.g. "h264" in lower case, parses to JPEG because matching is case-sensitive and
        // JPEG is the fallback.
        return [
            new XmlEnumValue(VideoEncoding.JPEG, "JPEG", "JPEG"),
            new XmlEnumValue(VideoEncoding.MPEG4, "MPEG4", "MPEG4"),
            new XmlEnumValue(VideoEncoding.H264, "H264", "H264"),
            new XmlEnumValue(VideoEncoding.H265, "H265", "H265"),
            new XmlEnumValue(VideoEncoding.AV1, "AV1", "AV1"),
            new XmlEnumValue(VideoEncoding.H266, "H266", "H266"),
            new XmlEnumValue(VideoEncoding.AV2, "AV2", "AV2"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(VideoEncodingMimeNames value) => value switch
    {
        VideoEncodingMimeNames.JPEG => "JPEG",
        VideoEncodingMimeNames.MPV4ES => "MPV4-ES",
        VideoEncodingMimeNames.H264 => "H264",
        VideoEncodingMimeNames.H265 => "H265",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static VideoEncodingMimeNames ParseVideoEncodingMimeNames(string? text) => text switch
    {
        "JPEG" => VideoEncodingMimeNames.JPEG,
        "MPV4-ES" => VideoEncodingMimeNames.MPV4ES,
        "H264" => VideoEncodingMimeNames.H264,
        "H265" => VideoEncodingMimeNames.H265,
        _ => VideoEncodingMimeNames.JPEG,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfVideoEncodingMimeNames() => s_valuesOfVideoEncodingMimeNames
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfVideoEncodingMimeNames, () =>
    {
        // For one entry the identifier and the XML text differ: MPV4ES is written "MPV4-ES", since
        // a hyphen cannot appear in a C# identifier. ParseVideoEncodingMimeNames matches only the
        // hyphenated form, so "MPV4-ES" gives MPV4ES while "MPV4ES" falls through to the JPEG
        // default. ToXml(VideoEncodingMimeNames.MPV4ES) emits the hyphen, so the string form
        // round-trips.
        return [
            new XmlEnumValue(VideoEncodingMimeNames.JPEG, "JPEG", "JPEG"),
            new XmlEnumValue(VideoEncodingMimeNames.MPV4ES, "MPV4ES", "MPV4-ES"),
            new XmlEnumValue(VideoEncodingMimeNames.H264, "H264", "H264"),
            new XmlEnumValue(VideoEncodingMimeNames.H265, "H265", "H265"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(VideoEncodingProfiles value) => value switch
    {
        VideoEncodingProfiles.Simple => "Simple",
        VideoEncodingProfiles.AdvancedSimple => "AdvancedSimple",
        VideoEncodingProfiles.Baseline => "Baseline",
        VideoEncodingProfiles.Main => "Main",
        VideoEncodingProfiles.Main10 => "Main10",
        VideoEncodingProfiles.Extended => "Extended",
        VideoEncodingProfiles.High => "High",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static VideoEncodingProfiles ParseVideoEncodingProfiles(string? text) => text switch
    {
        "Simple" => VideoEncodingProfiles.Simple,
        "AdvancedSimple" => VideoEncodingProfiles.AdvancedSimple,
        "Baseline" => VideoEncodingProfiles.Baseline,
        "Main" => VideoEncodingProfiles.Main,
        "Main10" => VideoEncodingProfiles.Main10,
        "Extended" => VideoEncodingProfiles.Extended,
        "High" => VideoEncodingProfiles.High,
        _ => VideoEncodingProfiles.Simple,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfVideoEncodingProfiles() => s_valuesOfVideoEncodingProfiles
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfVideoEncodingProfiles, () =>
    {
        // Seven profiles in switch order, starting with Simple, which is also the parser's
        // fallback. Similar names are distinct strings compared whole, so "Main10" maps to Main10
        // and "Main" to Main. A padded or longer input such as "Main " or "High10" matches neither
        // arm and yields Simple.
        return [
            new XmlEnumValue(VideoEncodingProfiles.Simple, "Simple", "Simple"),
            new XmlEnumValue(VideoEncodingProfiles.AdvancedSimple, "AdvancedSimple", "AdvancedSimple"),
            new XmlEnumValue(VideoEncodingProfiles.Baseline, "Baseline", "Baseline"),
            new XmlEnumValue(VideoEncodingProfiles.Main, "Main", "Main"),
            new XmlEnumValue(VideoEncodingProfiles.Main10, "Main10", "Main10"),
            new XmlEnumValue(VideoEncodingProfiles.Extended, "Extended", "Extended"),
            new XmlEnumValue(VideoEncodingProfiles.High, "High", "High"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(ViewModes value) => value switch
    {
        ViewModes.ttFisheye => "tt:Fisheye",
        ViewModes.tt360Panorama => "tt:360Panorama",
        ViewModes.tt180Panorama => "tt:180Panorama",
        ViewModes.ttQuad => "tt:Quad",
        ViewModes.ttOriginal => "tt:Original",
        ViewModes.ttLeftHalf => "tt:LeftHalf",
        ViewModes.ttRightHalf => "tt:RightHalf",
        ViewModes.ttDewarp => "tt:Dewarp",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static ViewModes ParseViewModes(string? text) => text switch
    {
        "tt:Fisheye" => ViewModes.ttFisheye,
        "tt:360Panorama" => ViewModes.tt360Panorama,
        "tt:180Panorama" => ViewModes.tt180Panorama,
        "tt:Quad" => ViewModes.ttQuad,
        "tt:Original" => ViewModes.ttOriginal,
        "tt:LeftHalf" => ViewModes.ttLeftHalf,
        "tt:RightHalf" => ViewModes.ttRightHalf,
        "tt:Dewarp" => ViewModes.ttDewarp,
        _ => ViewModes.ttFisheye,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfViewModes() => s_valuesOfViewModes
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfViewModes, () =>
    {
        // The XML strings carry a literal "tt:" prefix, while the identifiers join it on without
        // the colon, e.g. ttQuad for "tt:Quad". Both ToXml and ParseViewModes compare whole
        // strings, with no namespace resolution. So "Quad" alone, or the same name under a
        // different prefix, does not match and parses to the ttFisheye default; only text spelled
        // exactly as in these entries round-trips.
        return [
            new XmlEnumValue(ViewModes.ttFisheye, "ttFisheye", "tt:Fisheye"),
            new XmlEnumValue(ViewModes.tt360Panorama, "tt360Panorama", "tt:360Panorama"),
            new XmlEnumValue(ViewModes.tt180Panorama, "tt180Panorama", "tt:180Panorama"),
            new XmlEnumValue(ViewModes.ttQuad, "ttQuad", "tt:Quad"),
            new XmlEnumValue(ViewModes.ttOriginal, "ttOriginal", "tt:Original"),
            new XmlEnumValue(ViewModes.ttLeftHalf, "ttLeftHalf", "tt:LeftHalf"),
            new XmlEnumValue(ViewModes.ttRightHalf, "ttRightHalf", "tt:RightHalf"),
            new XmlEnumValue(ViewModes.ttDewarp, "ttDewarp", "tt:Dewarp"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(WeaponCategory value) => value switch
    {
        WeaponCategory.Knife => "Knife",
        WeaponCategory.Rifle => "Rifle",
        WeaponCategory.Pistol => "Pistol",
        WeaponCategory.Revolver => "Revolver",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static WeaponCategory ParseWeaponCategory(string? text) => text switch
    {
        "Knife" => WeaponCategory.Knife,
        "Rifle" => WeaponCategory.Rifle,
        "Pistol" => WeaponCategory.Pistol,
        "Revolver" => WeaponCategory.Revolver,
        _ => WeaponCategory.Knife,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfWeaponCategory() => s_valuesOfWeaponCategory
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfWeaponCategory, () =>
    {
        // Four entries in the order Knife, Rifle, Pistol, Revolver, the same order as both
        // switches. Knife is the parser's result for unmatched input. So ParseWeaponCategory(null)
        // and ParseWeaponCategory("Shotgun") both return WeaponCategory.Knife, the same result as
        // a real "Knife" reading.
        return [
            new XmlEnumValue(WeaponCategory.Knife, "Knife", "Knife"),
            new XmlEnumValue(WeaponCategory.Rifle, "Rifle", "Rifle"),
            new XmlEnumValue(WeaponCategory.Pistol, "Pistol", "Pistol"),
            new XmlEnumValue(WeaponCategory.Revolver, "Revolver", "Revolver"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(WeaponPose value) => value switch
    {
        WeaponPose.InHolster => "InHolster",
        WeaponPose.InHand => "InHand",
        WeaponPose.Aiming => "Aiming",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static WeaponPose ParseWeaponPose(string? text) => text switch
    {
        "InHolster" => WeaponPose.InHolster,
        "InHand" => WeaponPose.InHand,
        "Aiming" => WeaponPose.Aiming,
        _ => WeaponPose.InHolster,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfWeaponPose() => s_valuesOfWeaponPose
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfWeaponPose, () =>
    {
        // Three entries whose strings equal their identifiers. InHolster comes first and is
        // ParseWeaponPose's fallback. For example, "aiming" in lower case does not match the
        // "Aiming" arm and comes back as InHolster.
        return [
            new XmlEnumValue(WeaponPose.InHolster, "InHolster", "InHolster"),
            new XmlEnumValue(WeaponPose.InHand, "InHand", "InHand"),
            new XmlEnumValue(WeaponPose.Aiming, "Aiming", "Aiming"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(WhiteBalanceMode value) => value switch
    {
        WhiteBalanceMode.AUTO => "AUTO",
        WhiteBalanceMode.MANUAL => "MANUAL",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static WhiteBalanceMode ParseWhiteBalanceMode(string? text) => text switch
    {
        "AUTO" => WhiteBalanceMode.AUTO,
        "MANUAL" => WhiteBalanceMode.MANUAL,
        _ => WhiteBalanceMode.AUTO,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfWhiteBalanceMode() => s_valuesOfWhiteBalanceMode
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfWhiteBalanceMode, () =>
    {
        // Two upper-case strings. Matching is exact, so ParseWhiteBalanceMode("Manual") takes the
        // discard arm and returns AUTO rather than MANUAL. Only "MANUAL" spelled in capitals
        // reaches that member.
        return [
            new XmlEnumValue(WhiteBalanceMode.AUTO, "AUTO", "AUTO"),
            new XmlEnumValue(WhiteBalanceMode.MANUAL, "MANUAL", "MANUAL"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(WideDynamicMode value) => value switch
    {
        WideDynamicMode.OFF => "OFF",
        WideDynamicMode.ON => "ON",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static WideDynamicMode ParseWideDynamicMode(string? text) => text switch
    {
        "OFF" => WideDynamicMode.OFF,
        "ON" => WideDynamicMode.ON,
        _ => WideDynamicMode.OFF,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfWideDynamicMode() => s_valuesOfWideDynamicMode
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOfWideDynamicMode, () =>
    {
        // Two entries, OFF first. Because OFF is the fallback, ParseWideDynamicMode("on") returns
        // OFF: the lower-case text misses the "ON" arm and lands in the discard, the opposite of
        // what the letters say.
        return [
            new XmlEnumValue(WideDynamicMode.OFF, "OFF", "OFF"),
            new XmlEnumValue(WideDynamicMode.ON, "ON", "ON"),
        ];
    });
    /// <summary>Converts an enum value to its XML representation.</summary>
    public static string? ToXml(faultcodeEnum value) => value switch
    {
        faultcodeEnum.tnsDataEncodingUnknown => "tns:DataEncodingUnknown",
        faultcodeEnum.tnsMustUnderstand => "tns:MustUnderstand",
        faultcodeEnum.tnsReceiver => "tns:Receiver",
        faultcodeEnum.tnsSender => "tns:Sender",
        faultcodeEnum.tnsVersionMismatch => "tns:VersionMismatch",
        _ => null,
    };
    /// <summary>Parses an XML string into an enum value.</summary>
    public static faultcodeEnum ParsefaultcodeEnum(string? text) => text switch
    {
        "tns:DataEncodingUnknown" => faultcodeEnum.tnsDataEncodingUnknown,
        "tns:MustUnderstand" => faultcodeEnum.tnsMustUnderstand,
        "tns:Receiver" => faultcodeEnum.tnsReceiver,
        "tns:Sender" => faultcodeEnum.tnsSender,
        "tns:VersionMismatch" => faultcodeEnum.tnsVersionMismatch,
        _ => faultcodeEnum.tnsDataEncodingUnknown,
    };
    /// <summary>Converts an enum value to its XML QName representation (namespace:name).</summary>
    public static System.Xml.XmlQualifiedName? ToQName(faultcodeEnum value) => value switch
    {
        faultcodeEnum.tnsDataEncodingUnknown => new("DataEncodingUnknown", "http://www.w3.org/2003/05/soap-envelope"),
        faultcodeEnum.tnsMustUnderstand => new("MustUnderstand", "http://www.w3.org/2003/05/soap-envelope"),
        faultcodeEnum.tnsReceiver => new("Receiver", "http://www.w3.org/2003/05/soap-envelope"),
        faultcodeEnum.tnsSender => new("Sender", "http://www.w3.org/2003/05/soap-envelope"),
        faultcodeEnum.tnsVersionMismatch => new("VersionMismatch", "http://www.w3.org/2003/05/soap-envelope"),
        _ => null,
    };
    /// <summary>Parses an XML QName into an enum value (namespace:name).</summary>
    public static faultcodeEnum ParsefaultcodeEnum(System.Xml.XmlQualifiedName? name) => name switch
    {
        { Name: "DataEncodingUnknown", Namespace: "http://www.w3.org/2003/05/soap-envelope" } => faultcodeEnum.tnsDataEncodingUnknown,
        { Name: "MustUnderstand", Namespace: "http://www.w3.org/2003/05/soap-envelope" } => faultcodeEnum.tnsMustUnderstand,
        { Name: "Receiver", Namespace: "http://www.w3.org/2003/05/soap-envelope" } => faultcodeEnum.tnsReceiver,
        { Name: "Sender", Namespace: "http://www.w3.org/2003/05/soap-envelope" } => faultcodeEnum.tnsSender,
        { Name: "VersionMismatch", Namespace: "http://www.w3.org/2003/05/soap-envelope" } => faultcodeEnum.tnsVersionMismatch,
        _ => faultcodeEnum.tnsDataEncodingUnknown,
    };
    /// <summary>Returns all enum values with their XML string representations.</summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOffaultcodeEnum() => s_valuesOffaultcodeEnum
        ??= LazyInitializer.EnsureInitialized(ref s_valuesOffaultcodeEnum, () =>
    {
        // Entries use the prefixed "tns:" strings of ToXml(faultcodeEnum), not the qualified names
        // from ToQName, so this list describes the string form only. The QName parser matches the
        // local name and the SOAP 1.2 envelope namespace together and ignores any prefix. A name
        // of "Sender" in that namespace gives tnsSender, but ("Sender", "") or a null name falls
        // to tnsDataEncodingUnknown, the same fallback the string parser uses.
        return [
            new XmlEnumValue(faultcodeEnum.tnsDataEncodingUnknown, "tnsDataEncodingUnknown", "tns:DataEncodingUnknown"),
            new XmlEnumValue(faultcodeEnum.tnsMustUnderstand, "tnsMustUnderstand", "tns:MustUnderstand"),
            new XmlEnumValue(faultcodeEnum.tnsReceiver, "tnsReceiver", "tns:Receiver"),
            new XmlEnumValue(faultcodeEnum.tnsSender, "tnsSender", "tns:Sender"),
            new XmlEnumValue(faultcodeEnum.tnsVersionMismatch, "tnsVersionMismatch", "tns:VersionMismatch"),
        ];
    });
}
