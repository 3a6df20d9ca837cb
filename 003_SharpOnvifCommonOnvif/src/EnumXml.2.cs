/*
 * Maps a set of ONVIF enumerations to and from their XML text, with three static members per enum.
 * ToXml turns a value into its text, a Parse method turns text back into a value, and a ValuesOf
 * method returns a cached list pairing each value with its member name and XML text. The three
 * members for one enum must list the same members and strings, or writing and reading stop
 * round-tripping. Parsing never throws: unknown, empty or null text falls back to the first
 * member. Each list is built on first use and then shared by all callers.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

#pragma warning disable 1591, 1573, 1572, 0219, 0168

public static partial class EnumXml
{
    /// <summary>
    /// Only for this enum does the XML text differ from the member name: Adhoc is written as
    /// "Ad-hoc", with a hyphen. Any value not listed here yields null rather than a string, so
    /// callers must handle null before writing it.
    /// </summary>
    public static string? ToXml(Dot11StationMode value) =>
        value switch
        {
            Dot11StationMode.Adhoc => "Ad-hoc",
            Dot11StationMode.Infrastructure => "Infrastructure",
            Dot11StationMode.Extended => "Extended",
            _ => null
        };

    /// <summary>
    /// Matching is exact and case-sensitive, so only "Ad-hoc" is matched to Adhoc. "Adhoc" or
    /// "ad-hoc" falls through to the default, which is also Adhoc. Null or unknown text gives Adhoc
    /// too, so a missing element cannot be told apart from an explicit "Ad-hoc".
    /// </summary>
    public static Dot11StationMode ParseDot11StationMode(string? text) =>
        text switch
        {
            "Ad-hoc" => Dot11StationMode.Adhoc,
            "Infrastructure" => Dot11StationMode.Infrastructure,
            "Extended" => Dot11StationMode.Extended,
            _ => Dot11StationMode.Adhoc
        };

    /// <summary>
    /// Each entry pairs the value with its member name and its XML text. Here the two strings
    /// differ, "Adhoc" versus "Ad-hoc", and the third must stay equal to what ToXml writes. The ??=
    /// skips the call once the field is set. On first use, EnsureInitialized stores the list only
    /// if the field is still null, so racing threads may each build a list, but all of them return
    /// the one stored instance.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfDot11StationMode() =>
        s_valuesOfDot11StationMode ??= LazyInitializer.EnsureInitialized(ref s_valuesOfDot11StationMode, () =>
            [
                new(Dot11StationMode.Adhoc, "Adhoc", "Ad-hoc"),
                new(Dot11StationMode.Infrastructure, "Infrastructure", "Infrastructure"),
                new(Dot11StationMode.Extended, "Extended", "Extended")
            ]);

    /// <summary>
    /// Full and Half are written as their own names. Any other value gives null.
    /// </summary>
    public static string? ToXml(Duplex value) =>
        value switch
        {
            Duplex.Full => "Full",
            Duplex.Half => "Half",
            _ => null
        };

    /// <summary>
    /// The match is ordinal, so "full", or "Half " with a trailing space, is unknown and gives
    /// Full, as do null and empty text. ParseDuplex(null) and ParseDuplex("Full") therefore both
    /// return Full.
    /// </summary>
    public static Duplex ParseDuplex(string? text) =>
        text switch
        {
            "Full" => Duplex.Full,
            "Half" => Duplex.Half,
            _ => Duplex.Full
        };

    /// <summary>
    /// Built once and cached in s_valuesOfDuplex. Entries keep the order Full, Half, the same as
    /// the switches above.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfDuplex() =>
        s_valuesOfDuplex ??= LazyInitializer.EnsureInitialized(ref s_valuesOfDuplex, () =>
            [
                new(Duplex.Full, "Full", "Full"),
                new(Duplex.Half, "Half", "Half")
            ]);

    /// <summary>
    /// Returns the member name unchanged for the three listed values and null for anything else.
    /// </summary>
    public static string? ToXml(DynamicDNSType value) =>
        value switch
        {
            DynamicDNSType.NoUpdate => "NoUpdate",
            DynamicDNSType.ClientUpdates => "ClientUpdates",
            DynamicDNSType.ServerUpdates => "ServerUpdates",
            _ => null
        };

    /// <summary>
    /// Unrecognized text, including null, falls back to NoUpdate, the first member. Text such as
    /// "ClientUpdate", without the trailing s, is therefore read as NoUpdate without any error.
    /// </summary>
    public static DynamicDNSType ParseDynamicDNSType(string? text) =>
        text switch
        {
            "NoUpdate" => DynamicDNSType.NoUpdate,
            "ClientUpdates" => DynamicDNSType.ClientUpdates,
            "ServerUpdates" => DynamicDNSType.ServerUpdates,
            _ => DynamicDNSType.NoUpdate
        };

    /// <summary>
    /// Uses the same lazy, shared cache as the other ValuesOf methods. The list has three entries,
    /// in the order NoUpdate, ClientUpdates, ServerUpdates.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfDynamicDNSType() =>
        s_valuesOfDynamicDNSType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfDynamicDNSType, () =>
            [
                new(DynamicDNSType.NoUpdate, "NoUpdate", "NoUpdate"),
                new(DynamicDNSType.ClientUpdates, "ClientUpdates", "ClientUpdates"),
                new(DynamicDNSType.ServerUpdates, "ServerUpdates", "ServerUpdates")
            ]);

    /// <summary>
    /// The XML text is uppercase "OFF" and "ON" but mixed-case "Extended", spelled exactly as the
    /// member names are.
    /// </summary>
    public static string? ToXml(EFlipMode value) =>
        value switch
        {
            EFlipMode.OFF => "OFF",
            EFlipMode.ON => "ON",
            EFlipMode.Extended => "Extended",
            _ => null
        };

    /// <summary>
    /// Matching is case-sensitive, so "Off" and "on" do not match, and both yield OFF. Only the
    /// exact strings "ON" and "Extended" select anything other than OFF.
    /// </summary>
    public static EFlipMode ParseEFlipMode(string? text) =>
        text switch
        {
            "OFF" => EFlipMode.OFF,
            "ON" => EFlipMode.ON,
            "Extended" => EFlipMode.Extended,
            _ => EFlipMode.OFF
        };

    /// <summary>
    /// Three entries whose name and text are identical, cached after the first call.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEFlipMode() =>
        s_valuesOfEFlipMode ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEFlipMode, () =>
            [
                new(EFlipMode.OFF, "OFF", "OFF"),
                new(EFlipMode.ON, "ON", "ON"),
                new(EFlipMode.Extended, "Extended", "Extended")
            ]);

    /// <summary>
    /// Five members map one to one onto their names. Values not listed give null.
    /// </summary>
    public static string? ToXml(EarShape value) =>
        value switch
        {
            EarShape.Round => "Round",
            EarShape.Pointed => "Pointed",
            EarShape.Narrow => "Narrow",
            EarShape.BroadLobe => "BroadLobe",
            EarShape.Other => "Other",
            _ => null
        };

    /// <summary>
    /// The default is Round, so parsing "Other" gives Other, but parsing unknown text such as
    /// "Oval" gives Round, not Other. Unknown text is not routed to the Other member.
    /// </summary>
    public static EarShape ParseEarShape(string? text) =>
        text switch
        {
            "Round" => EarShape.Round,
            "Pointed" => EarShape.Pointed,
            "Narrow" => EarShape.Narrow,
            "BroadLobe" => EarShape.BroadLobe,
            "Other" => EarShape.Other,
            _ => EarShape.Round
        };

    /// <summary>
    /// Five entries in the same order as both switches above. Adding a member means editing all
    /// three places.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEarShape() =>
        s_valuesOfEarShape ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEarShape, () =>
            [
                new(EarShape.Round, "Round", "Round"),
                new(EarShape.Pointed, "Pointed", "Pointed"),
                new(EarShape.Narrow, "Narrow", "Narrow"),
                new(EarShape.BroadLobe, "BroadLobe", "BroadLobe"),
                new(EarShape.Other, "Other", "Other")
            ]);

    /// <summary>
    /// The text is the uppercase member name. Any other value yields null.
    /// </summary>
    public static string? ToXml(Enabled value) =>
        value switch
        {
            Enabled.ENABLED => "ENABLED",
            Enabled.DISABLED => "DISABLED",
            _ => null
        };

    /// <summary>
    /// Mixed-case "Enabled" is not recognized and, like null, yields ENABLED. A wrongly cased
    /// "Disabled" would therefore silently read as ENABLED.
    /// </summary>
    public static Enabled ParseEnabled(string? text) =>
        text switch
        {
            "ENABLED" => Enabled.ENABLED,
            "DISABLED" => Enabled.DISABLED,
            _ => Enabled.ENABLED
        };

    /// <summary>
    /// Two entries, ENABLED then DISABLED, built once and shared.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEnabled() =>
        s_valuesOfEnabled ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEnabled, () =>
            [
                new(Enabled.ENABLED, "ENABLED", "ENABLED"),
                new(Enabled.DISABLED, "DISABLED", "DISABLED")
            ]);

    /// <summary>
    /// Each of the two members is written as its own uppercase name. Other values give null.
    /// </summary>
    public static string? ToXml(EncryptionMode value) =>
        value switch
        {
            EncryptionMode.CENC => "CENC",
            EncryptionMode.CBCS => "CBCS",
            _ => null
        };

    /// <summary>
    /// Unknown, null or lowercase text such as "cbcs" falls back to CENC.
    /// </summary>
    public static EncryptionMode ParseEncryptionMode(string? text) =>
        text switch
        {
            "CENC" => EncryptionMode.CENC,
            "CBCS" => EncryptionMode.CBCS,
            _ => EncryptionMode.CENC
        };

    /// <summary>
    /// Cached pair list for the two members, in the order CENC, CBCS.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEncryptionMode() =>
        s_valuesOfEncryptionMode ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEncryptionMode, () =>
            [
                new(EncryptionMode.CENC, "CENC", "CENC"),
                new(EncryptionMode.CBCS, "CBCS", "CBCS")
            ]);

    /// <summary>
    /// Three members are written as their names, with null for anything else.
    /// </summary>
    public static string? ToXml(Entity value) =>
        value switch
        {
            Entity.Device => "Device",
            Entity.VideoSource => "VideoSource",
            Entity.AudioSource => "AudioSource",
            _ => null
        };

    /// <summary>
    /// Any unrecognized text yields Device, so a misspelled "Videosource" reads as Device rather
    /// than VideoSource.
    /// </summary>
    public static Entity ParseEntity(string? text) =>
        text switch
        {
            "Device" => Entity.Device,
            "VideoSource" => Entity.VideoSource,
            "AudioSource" => Entity.AudioSource,
            _ => Entity.Device
        };

    /// <summary>
    /// Three entries, cached on first use.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEntity() =>
        s_valuesOfEntity ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEntity, () =>
            [
                new(Entity.Device, "Device", "Device"),
                new(Entity.VideoSource, "VideoSource", "VideoSource"),
                new(Entity.AudioSource, "AudioSource", "AudioSource")
            ]);

    /// <summary>
    /// AUTO and MANUAL are written in uppercase, as named. Other values yield null.
    /// </summary>
    public static string? ToXml(ExposureMode value) =>
        value switch
        {
            ExposureMode.AUTO => "AUTO",
            ExposureMode.MANUAL => "MANUAL",
            _ => null
        };

    /// <summary>
    /// "Auto" or "manual" in other casing is not matched, and the fallback is AUTO.
    /// </summary>
    public static ExposureMode ParseExposureMode(string? text) =>
        text switch
        {
            "AUTO" => ExposureMode.AUTO,
            "MANUAL" => ExposureMode.MANUAL,
            _ => ExposureMode.AUTO
        };

    /// <summary>
    /// Two entries, AUTO then MANUAL, built once.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfExposureMode() =>
        s_valuesOfExposureMode ??= LazyInitializer.EnsureInitialized(ref s_valuesOfExposureMode, () =>
            [
                new(ExposureMode.AUTO, "AUTO", "AUTO"),
                new(ExposureMode.MANUAL, "MANUAL", "MANUAL")
            ]);

    /// <summary>
    /// Both members keep their camel-case names as XML text.
    /// </summary>
    public static string? ToXml(ExposurePriority value) =>
        value switch
        {
            ExposurePriority.LowNoise => "LowNoise",
            ExposurePriority.FrameRate => "FrameRate",
            _ => null
        };

    /// <summary>
    /// The fallback for null or unknown text is LowNoise, the first member.
    /// </summary>
    public static ExposurePriority ParseExposurePriority(string? text) =>
        text switch
        {
            "LowNoise" => ExposurePriority.LowNoise,
            "FrameRate" => ExposurePriority.FrameRate,
            _ => ExposurePriority.LowNoise
        };

    /// <summary>
    /// Cached two-entry list, LowNoise then FrameRate.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfExposurePriority() =>
        s_valuesOfExposurePriority ??= LazyInitializer.EnsureInitialized(ref s_valuesOfExposurePriority, () =>
            [
                new(ExposurePriority.LowNoise, "LowNoise", "LowNoise"),
                new(ExposurePriority.FrameRate, "FrameRate", "FrameRate")
            ]);

    /// <summary>
    /// Six members map onto their names. Unlisted values return null.
    /// </summary>
    public static string? ToXml(Expression value) =>
        value switch
        {
            Expression.Natural => "Natural",
            Expression.Smile => "Smile",
            Expression.RaisedEyebrows => "RaisedEyebrows",
            Expression.Squint => "Squint",
            Expression.Frown => "Frown",
            Expression.Other => "Other",
            _ => null
        };

    /// <summary>
    /// Defaults to Natural for unknown text. As with EarShape, unknown text does not go to Other.
    /// </summary>
    public static Expression ParseExpression(string? text) =>
        text switch
        {
            "Natural" => Expression.Natural,
            "Smile" => Expression.Smile,
            "RaisedEyebrows" => Expression.RaisedEyebrows,
            "Squint" => Expression.Squint,
            "Frown" => Expression.Frown,
            "Other" => Expression.Other,
            _ => Expression.Natural
        };

    /// <summary>
    /// Six entries, in the order of the switches above.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfExpression() =>
        s_valuesOfExpression ??= LazyInitializer.EnsureInitialized(ref s_valuesOfExpression, () =>
            [
                new(Expression.Natural, "Natural", "Natural"),
                new(Expression.Smile, "Smile", "Smile"),
                new(Expression.RaisedEyebrows, "RaisedEyebrows", "RaisedEyebrows"),
                new(Expression.Squint, "Squint", "Squint"),
                new(Expression.Frown, "Frown", "Frown"),
                new(Expression.Other, "Other", "Other")
            ]);

    /// <summary>
    /// Seven members, each written as its name. Anything else gives null.
    /// </summary>
    public static string? ToXml(ExtendedDirection value) =>
        value switch
        {
            ExtendedDirection.Left => "Left",
            ExtendedDirection.Right => "Right",
            ExtendedDirection.Any => "Any",
            ExtendedDirection.Entering => "Entering",
            ExtendedDirection.Exiting => "Exiting",
            ExtendedDirection.Approaching => "Approaching",
            ExtendedDirection.Departing => "Departing",
            _ => null
        };

    /// <summary>
    /// Unknown text, null included, gives Left. For example, "Entry" yields Left, not Entering, so
    /// a caller that needs to detect bad input must check the text itself, such as against the
    /// ValuesOfExtendedDirection list.
    /// </summary>
    public static ExtendedDirection ParseExtendedDirection(string? text) =>
        text switch
        {
            "Left" => ExtendedDirection.Left,
            "Right" => ExtendedDirection.Right,
            "Any" => ExtendedDirection.Any,
            "Entering" => ExtendedDirection.Entering,
            "Exiting" => ExtendedDirection.Exiting,
            "Approaching" => ExtendedDirection.Approaching,
            "Departing" => ExtendedDirection.Departing,
            _ => ExtendedDirection.Left
        };

    /// <summary>
    /// Seven entries cached after first use, in the same order as the switches.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfExtendedDirection() =>
        s_valuesOfExtendedDirection ??= LazyInitializer.EnsureInitialized(ref s_valuesOfExtendedDirection, () =>
            [
                new(ExtendedDirection.Left, "Left", "Left"),
                new(ExtendedDirection.Right, "Right", "Right"),
                new(ExtendedDirection.Any, "Any", "Any"),
                new(ExtendedDirection.Entering, "Entering", "Entering"),
                new(ExtendedDirection.Exiting, "Exiting", "Exiting"),
                new(ExtendedDirection.Approaching, "Approaching", "Approaching"),
                new(ExtendedDirection.Departing, "Departing", "Departing")
            ]);

    /// <summary>
    /// Three members are written as their names. Other values give null.
    /// </summary>
    public static string? ToXml(EyeShape value) =>
        value switch
        {
            EyeShape.Almond => "Almond",
            EyeShape.Round => "Round",
            EyeShape.Other => "Other",
            _ => null
        };

    /// <summary>
    /// The fallback is Almond, so unknown text becomes Almond rather than Other.
    /// </summary>
    public static EyeShape ParseEyeShape(string? text) =>
        text switch
        {
            "Almond" => EyeShape.Almond,
            "Round" => EyeShape.Round,
            "Other" => EyeShape.Other,
            _ => EyeShape.Almond
        };

    /// <summary>
    /// Cached list of three entries.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEyeShape() =>
        s_valuesOfEyeShape ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEyeShape, () =>
            [
                new(EyeShape.Almond, "Almond", "Almond"),
                new(EyeShape.Round, "Round", "Round"),
                new(EyeShape.Other, "Other", "Other")
            ]);

    /// <summary>
    /// Seven members, each written as its name, with null otherwise.
    /// </summary>
    public static string? ToXml(Eyeball value) =>
        value switch
        {
            Eyeball.Black => "Black",
            Eyeball.Blue => "Blue",
            Eyeball.Brown => "Brown",
            Eyeball.Gray => "Gray",
            Eyeball.Green => "Green",
            Eyeball.Pink => "Pink",
            Eyeball.Other => "Other",
            _ => null
        };

    /// <summary>
    /// Only exact matches count: "Grey" spelled with an e is not "Gray" and yields Black, the
    /// default.
    /// </summary>
    public static Eyeball ParseEyeball(string? text) =>
        text switch
        {
            "Black" => Eyeball.Black,
            "Blue" => Eyeball.Blue,
            "Brown" => Eyeball.Brown,
            "Gray" => Eyeball.Gray,
            "Green" => Eyeball.Green,
            "Pink" => Eyeball.Pink,
            "Other" => Eyeball.Other,
            _ => Eyeball.Black
        };

    /// <summary>
    /// Seven entries, Black first, built once and shared.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEyeball() =>
        s_valuesOfEyeball ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEyeball, () =>
            [
                new(Eyeball.Black, "Black", "Black"),
                new(Eyeball.Blue, "Blue", "Blue"),
                new(Eyeball.Brown, "Brown", "Brown"),
                new(Eyeball.Gray, "Gray", "Gray"),
                new(Eyeball.Green, "Green", "Green"),
                new(Eyeball.Pink, "Pink", "Pink"),
                new(Eyeball.Other, "Other", "Other")
            ]);

    /// <summary>
    /// Two members, written as their names. Other values give null.
    /// </summary>
    public static string? ToXml(EyebrowSpace value) =>
        value switch
        {
            EyebrowSpace.Joint => "Joint",
            EyebrowSpace.Separate => "Separate",
            _ => null
        };

    /// <summary>
    /// Unknown or null text becomes Joint.
    /// </summary>
    public static EyebrowSpace ParseEyebrowSpace(string? text) =>
        text switch
        {
            "Joint" => EyebrowSpace.Joint,
            "Separate" => EyebrowSpace.Separate,
            _ => EyebrowSpace.Joint
        };

    /// <summary>
    /// Cached pair list, Joint then Separate.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEyebrowSpace() =>
        s_valuesOfEyebrowSpace ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEyebrowSpace, () =>
            [
                new(EyebrowSpace.Joint, "Joint", "Joint"),
                new(EyebrowSpace.Separate, "Separate", "Separate")
            ]);

    /// <summary>
    /// Long and Short are written unchanged. Anything else gives null.
    /// </summary>
    public static string? ToXml(EyebrowWidth value) =>
        value switch
        {
            EyebrowWidth.Long => "Long",
            EyebrowWidth.Short => "Short",
            _ => null
        };

    /// <summary>
    /// Falls back to Long, the first member, for unmatched text.
    /// </summary>
    public static EyebrowWidth ParseEyebrowWidth(string? text) =>
        text switch
        {
            "Long" => EyebrowWidth.Long,
            "Short" => EyebrowWidth.Short,
            _ => EyebrowWidth.Long
        };

    /// <summary>
    /// Two-entry list, cached on first call.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEyebrowWidth() =>
        s_valuesOfEyebrowWidth ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEyebrowWidth, () =>
            [
                new(EyebrowWidth.Long, "Long", "Long"),
                new(EyebrowWidth.Short, "Short", "Short")
            ]);

    /// <summary>
    /// Three members are written as their names, with null for others.
    /// </summary>
    public static string? ToXml(Eyelid value) =>
        value switch
        {
            Eyelid.Single => "Single",
            Eyelid.Double => "Double",
            Eyelid.Other => "Other",
            _ => null
        };

    /// <summary>
    /// Unknown text yields Single, not Other.
    /// </summary>
    public static Eyelid ParseEyelid(string? text) =>
        text switch
        {
            "Single" => Eyelid.Single,
            "Double" => Eyelid.Double,
            "Other" => Eyelid.Other,
            _ => Eyelid.Single
        };

    /// <summary>
    /// Three entries, cached after the first call.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfEyelid() =>
        s_valuesOfEyelid ??= LazyInitializer.EnsureInitialized(ref s_valuesOfEyelid, () =>
            [
                new(Eyelid.Single, "Single", "Single"),
                new(Eyelid.Double, "Double", "Double"),
                new(Eyelid.Other, "Other", "Other")
            ]);

    /// <summary>
    /// Five members are written unchanged, with null for any other value.
    /// </summary>
    public static string? ToXml(FacialShape value) =>
        value switch
        {
            FacialShape.Long => "Long",
            FacialShape.Round => "Round",
            FacialShape.Square => "Square",
            FacialShape.Oval => "Oval",
            FacialShape.Other => "Other",
            _ => null
        };

    /// <summary>
    /// The default is Long. The text "Long" is read here as FacialShape.Long and by
    /// ParseEyebrowWidth as EyebrowWidth.Long, so the enum is chosen only by which Parse method the
    /// caller uses.
    /// </summary>
    public static FacialShape ParseFacialShape(string? text) =>
        text switch
        {
            "Long" => FacialShape.Long,
            "Round" => FacialShape.Round,
            "Square" => FacialShape.Square,
            "Oval" => FacialShape.Oval,
            "Other" => FacialShape.Other,
            _ => FacialShape.Long
        };

    /// <summary>
    /// Five entries, in the same order as the switches above.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfFacialShape() =>
        s_valuesOfFacialShape ??= LazyInitializer.EnsureInitialized(ref s_valuesOfFacialShape, () =>
            [
                new(FacialShape.Long, "Long", "Long"),
                new(FacialShape.Round, "Round", "Round"),
                new(FacialShape.Square, "Square", "Square"),
                new(FacialShape.Oval, "Oval", "Oval"),
                new(FacialShape.Other, "Other", "Other")
            ]);

    /// <summary>
    /// Hard and Soft are written as named. Other values give null.
    /// </summary>
    public static string? ToXml(FactoryDefaultType value) =>
        value switch
        {
            FactoryDefaultType.Hard => "Hard",
            FactoryDefaultType.Soft => "Soft",
            _ => null
        };

    /// <summary>
    /// Unmatched text, including null, selects Hard, so a missing or misspelled value yields the
    /// Hard member.
    /// </summary>
    public static FactoryDefaultType ParseFactoryDefaultType(string? text) =>
        text switch
        {
            "Hard" => FactoryDefaultType.Hard,
            "Soft" => FactoryDefaultType.Soft,
            _ => FactoryDefaultType.Hard
        };

    /// <summary>
    /// Cached list, Hard then Soft, built on first use like the others.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfFactoryDefaultType() =>
        s_valuesOfFactoryDefaultType ??= LazyInitializer.EnsureInitialized(ref s_valuesOfFactoryDefaultType, () =>
            [
                new(FactoryDefaultType.Hard, "Hard", "Hard"),
                new(FactoryDefaultType.Soft, "Soft", "Soft")
            ]);
}
