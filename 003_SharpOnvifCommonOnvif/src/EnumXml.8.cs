/*
 * Converts enum members to the exact text tokens used for them in XML and back again, using a set
 * of stateless static methods. The ToXml overloads switch on the enum value and return null for
 * any value their table does not list. The Parse methods switch on the token using case-sensitive
 * ordinal matching and fall back to a fixed member, so they never throw and never report a miss.
 * Two fault-code enums also get ToQName and a Parse overload that takes a qualified name; these
 * match on local name plus namespace instead of on a prefixed string. No method calls another or
 * shares state, so calls can come in any order.
 */
namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Holds no fields, and every method is a plain table lookup. Adding an enum member therefore means
/// editing both its ToXml switch and its Parse switch so the two tables stay in step; otherwise the
/// new member writes as null or parses as the fallback.
/// </summary>
public static class EnumXml
{
    /// <summary>
    /// AFModes has only one member in this table. OnceAfterMove writes "OnceAfterMove", while any
    /// other value, such as (AFModes)7 cast from an integer, reaches the discard arm and returns
    /// null. A caller writing an element or attribute has to handle that null.
    /// </summary>
    public static string ToXml(AFModes value)
    {
        return value switch
        {
            AFModes.OnceAfterMove => "OnceAfterMove",
            _ => null
        };
    }

    /// <summary>
    /// Every input gives OnceAfterMove, because the matching arm and the discard return the same
    /// member. "OnceAfterMove", "onceaftermove", an empty string and null all parse alike, so the
    /// result says nothing about whether the text was recognised.
    /// </summary>
    public static AFModes ParseAFModes(string text)
    {
        return text switch
        {
            "OnceAfterMove" => AFModes.OnceAfterMove,
            _ => AFModes.OnceAfterMove
        };
    }

    /// <summary>
    /// The tokens keep the underscores of the member names, so AudioClassType.glass_breaking writes
    /// "glass_breaking" and tire_screech writes "tire_screech". Values outside the four listed
    /// members return null.
    /// </summary>
    public static string ToXml(AudioClassType value)
    {
        return value switch
        {
            AudioClassType.gun_shot => "gun_shot",
            AudioClassType.scream => "scream",
            AudioClassType.glass_breaking => "glass_breaking",
            AudioClassType.tire_screech => "tire_screech",
            _ => null
        };
    }

    /// <summary>
    /// Matching is ordinal and case-sensitive, so "Gun_Shot" or "gun shot" misses every arm and
    /// returns gun_shot. That is the same member an exact "gun_shot" gives, so a miss cannot be
    /// told apart from a match.
    /// </summary>
    public static AudioClassType ParseAudioClassType(string text)
    {
        return text switch
        {
            "gun_shot" => AudioClassType.gun_shot,
            "scream" => AudioClassType.scream,
            "glass_breaking" => AudioClassType.glass_breaking,
            "tire_screech" => AudioClassType.tire_screech,
            _ => AudioClassType.gun_shot
        };
    }

    /// <summary>
    /// Covers the same kinds of sound as AudioClassType, plus Alarm, but with PascalCase tokens.
    /// "GlassBreaking" here and "glass_breaking" in the previous method are different strings and
    /// cannot be swapped between the two enums.
    /// </summary>
    public static string ToXml(AudioClassification value)
    {
        return value switch
        {
            AudioClassification.GunShot => "GunShot",
            AudioClassification.Scream => "Scream",
            AudioClassification.GlassBreaking => "GlassBreaking",
            AudioClassification.TireScreech => "TireScreech",
            AudioClassification.Alarm => "Alarm",
            _ => null
        };
    }

    /// <summary>
    /// Unknown text falls back to GunShot, and that includes the snake_case tokens that
    /// ParseAudioClassType accepts. For example, "glass_breaking" parses here as GunShot, not
    /// GlassBreaking, because only the PascalCase form matches an arm.
    /// </summary>
    public static AudioClassification ParseAudioClassification(string text)
    {
        return text switch
        {
            "GunShot" => AudioClassification.GunShot,
            "Scream" => AudioClassification.Scream,
            "GlassBreaking" => AudioClassification.GlassBreaking,
            "TireScreech" => AudioClassification.TireScreech,
            "Alarm" => AudioClassification.Alarm,
            _ => AudioClassification.GunShot
        };
    }

    /// <summary>
    /// Writes the codec name exactly as the member spells it, so OPUS comes out in upper case as
    /// "OPUS" and AAC as "AAC". Any unlisted value gives null.
    /// </summary>
    public static string ToXml(AudioEncoding value)
    {
        return value switch
        {
            AudioEncoding.G711 => "G711",
            AudioEncoding.G726 => "G726",
            AudioEncoding.AAC => "AAC",
            AudioEncoding.OPUS => "OPUS",
            _ => null
        };
    }

    /// <summary>
    /// Lower-case or mixed-case codec names such as "Opus" or "g711" do not match the upper-case
    /// arms. They reach the discard and resolve to G711.
    /// </summary>
    public static AudioEncoding ParseAudioEncoding(string text)
    {
        return text switch
        {
            "G711" => AudioEncoding.G711,
            "G726" => AudioEncoding.G726,
            "AAC" => AudioEncoding.AAC,
            "OPUS" => AudioEncoding.OPUS,
            _ => AudioEncoding.G711
        };
    }

    /// <summary>
    /// Two members differ from their tokens: MP4ALATM writes "MP4A-LATM" and mpeg4generic writes
    /// "mpeg4-generic". The hyphens exist only on the XML side, while PCMU and G726 keep their
    /// names.
    /// </summary>
    public static string ToXml(AudioEncodingMimeNames value)
    {
        return value switch
        {
            AudioEncodingMimeNames.PCMU => "PCMU",
            AudioEncodingMimeNames.G726 => "G726",
            AudioEncodingMimeNames.MP4ALATM => "MP4A-LATM",
            AudioEncodingMimeNames.mpeg4generic => "mpeg4-generic",
            _ => null
        };
    }

    /// <summary>
    /// The hyphenated forms are required on input. "MP4ALATM" without its hyphen matches nothing
    /// and becomes PCMU, the same member the exact token "PCMU" produces.
    /// </summary>
    public static AudioEncodingMimeNames ParseAudioEncodingMimeNames(string text)
    {
        return text switch
        {
            "PCMU" => AudioEncodingMimeNames.PCMU,
            "G726" => AudioEncodingMimeNames.G726,
            "MP4A-LATM" => AudioEncodingMimeNames.MP4ALATM,
            "mpeg4-generic" => AudioEncodingMimeNames.mpeg4generic,
            _ => AudioEncodingMimeNames.PCMU
        };
    }

    /// <summary>
    /// A two-member table: AUTO writes "AUTO" and MANUAL writes "MANUAL". A value cast from any
    /// other integer returns null.
    /// </summary>
    public static string ToXml(AutoFocusMode value)
    {
        return value switch
        {
            AutoFocusMode.AUTO => "AUTO",
            AutoFocusMode.MANUAL => "MANUAL",
            _ => null
        };
    }

    /// <summary>
    /// Lower-case "auto" or "manual" is not matched and yields AUTO through the discard. Text
    /// "manual" therefore reads as AutoFocusMode.AUTO, not MANUAL.
    /// </summary>
    public static AutoFocusMode ParseAutoFocusMode(string text)
    {
        return text switch
        {
            "AUTO" => AutoFocusMode.AUTO,
            "MANUAL" => AutoFocusMode.MANUAL,
            _ => AutoFocusMode.AUTO
        };
    }

    /// <summary>
    /// OFF and ON map to their upper-case names. An out-of-range value returns null instead of a
    /// token.
    /// </summary>
    public static string ToXml(BacklightCompensationMode value)
    {
        return value switch
        {
            BacklightCompensationMode.OFF => "OFF",
            BacklightCompensationMode.ON => "ON",
            _ => null
        };
    }

    /// <summary>
    /// Unmatched text, including "Off" or "on" in other casing, resolves to OFF, the member in the
    /// first arm.
    /// </summary>
    public static BacklightCompensationMode ParseBacklightCompensationMode(string text)
    {
        return text switch
        {
            "OFF" => BacklightCompensationMode.OFF,
            "ON" => BacklightCompensationMode.ON,
            _ => BacklightCompensationMode.OFF
        };
    }

    /// <summary>
    /// Seven categories, each written under its own member name. Other has a real token "Other",
    /// which is distinct from the null returned for unmapped values.
    /// </summary>
    public static string ToXml(BagCategory value)
    {
        return value switch
        {
            BagCategory.ShoulderBag => "ShoulderBag",
            BagCategory.Backpack => "Backpack",
            BagCategory.ToteBag => "ToteBag",
            BagCategory.Briefcase => "Briefcase",
            BagCategory.Suitcase => "Suitcase",
            BagCategory.SingleShoulderBag => "SingleShoulderBag",
            BagCategory.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// "Other" maps to BagCategory.Other, while unrecognised text maps to ShoulderBag rather than
    /// Other. So "Handbag" becomes ShoulderBag.
    /// </summary>
    public static BagCategory ParseBagCategory(string text)
    {
        return text switch
        {
            "ShoulderBag" => BagCategory.ShoulderBag,
            "Backpack" => BagCategory.Backpack,
            "ToteBag" => BagCategory.ToteBag,
            "Briefcase" => BagCategory.Briefcase,
            "Suitcase" => BagCategory.Suitcase,
            "SingleShoulderBag" => BagCategory.SingleShoulderBag,
            "Other" => BagCategory.Other,
            _ => BagCategory.ShoulderBag
        };
    }

    /// <summary>
    /// Most tokens insert hyphens that the member names drop, e.g. Code25Interleaved writes
    /// "Code-25-Interleaved" and UPCA writes "UPC-A". DataMatrix, Maxicode, Postnet, RM4SCC, PDF417
    /// and QRCode keep their names unchanged.
    /// </summary>
    public static string ToXml(BarcodeType value)
    {
        return value switch
        {
            BarcodeType.Code39 => "Code-39",
            BarcodeType.Code49 => "Code-49",
            BarcodeType.Code93 => "Code-93",
            BarcodeType.Code128 => "Code-128",
            BarcodeType.Code11 => "Code-11",
            BarcodeType.Code25Interleaved => "Code-25-Interleaved",
            BarcodeType.Code25NonInterleaved => "Code-25-NonInterleaved",
            BarcodeType.DataMatrix => "DataMatrix",
            BarcodeType.Maxicode => "Maxicode",
            BarcodeType.Postnet => "Postnet",
            BarcodeType.RM4SCC => "RM4SCC",
            BarcodeType.ISBN13 => "ISBN-13",
            BarcodeType.ISBN13Dual => "ISBN-13-Dual",
            BarcodeType.ISBN10 => "ISBN-10",
            BarcodeType.ITF14 => "ITF-14",
            BarcodeType.EAN2 => "EAN-2",
            BarcodeType.EAN8 => "EAN-8",
            BarcodeType.EAN13 => "EAN-13",
            BarcodeType.EAN14 => "EAN-14",
            BarcodeType.EAN18 => "EAN-18",
            BarcodeType.EAN99 => "EAN-99",
            BarcodeType.EAN128 => "EAN-128",
            BarcodeType.SCC14 => "SCC-14",
            BarcodeType.SSCC18 => "SSCC-18",
            BarcodeType.UPCA => "UPC-A",
            BarcodeType.UPCE => "UPC-E",
            BarcodeType.PDF417 => "PDF417",
            BarcodeType.QRCode => "QRCode",
            _ => null
        };
    }

    /// <summary>
    /// Input must use the hyphenated spelling. "EAN-13" gives EAN13, but "EAN13" hits the discard
    /// and gives Code39, as do null and any unknown barcode name.
    /// </summary>
    public static BarcodeType ParseBarcodeType(string text)
    {
        return text switch
        {
            "Code-39" => BarcodeType.Code39,
            "Code-49" => BarcodeType.Code49,
            "Code-93" => BarcodeType.Code93,
            "Code-128" => BarcodeType.Code128,
            "Code-11" => BarcodeType.Code11,
            "Code-25-Interleaved" => BarcodeType.Code25Interleaved,
            "Code-25-NonInterleaved" => BarcodeType.Code25NonInterleaved,
            "DataMatrix" => BarcodeType.DataMatrix,
            "Maxicode" => BarcodeType.Maxicode,
            "Postnet" => BarcodeType.Postnet,
            "RM4SCC" => BarcodeType.RM4SCC,
            "ISBN-13" => BarcodeType.ISBN13,
            "ISBN-13-Dual" => BarcodeType.ISBN13Dual,
            "ISBN-10" => BarcodeType.ISBN10,
            "ITF-14" => BarcodeType.ITF14,
            "EAN-2" => BarcodeType.EAN2,
            "EAN-8" => BarcodeType.EAN8,
            "EAN-13" => BarcodeType.EAN13,
            "EAN-14" => BarcodeType.EAN14,
            "EAN-18" => BarcodeType.EAN18,
            "EAN-99" => BarcodeType.EAN99,
            "EAN-128" => BarcodeType.EAN128,
            "SCC-14" => BarcodeType.SCC14,
            "SSCC-18" => BarcodeType.SSCC18,
            "UPC-A" => BarcodeType.UPCA,
            "UPC-E" => BarcodeType.UPCE,
            "PDF417" => BarcodeType.PDF417,
            "QRCode" => BarcodeType.QRCode,
            _ => BarcodeType.Code39
        };
    }

    /// <summary>
    /// Three body shapes, with Other written as an explicit token. Unlisted values give null.
    /// </summary>
    public static string ToXml(BodyShape value)
    {
        return value switch
        {
            BodyShape.Fat => "Fat",
            BodyShape.Thin => "Thin",
            BodyShape.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Unrecognised or null text returns Fat, the member of the first arm, so "fat" and "Heavy"
    /// both parse as Fat.
    /// </summary>
    public static BodyShape ParseBodyShape(string text)
    {
        return text switch
        {
            "Fat" => BodyShape.Fat,
            "Thin" => BodyShape.Thin,
            "Other" => BodyShape.Other,
            _ => BodyShape.Fat
        };
    }

    /// <summary>
    /// Four clothing categories, written verbatim under their member names. Unmapped values give
    /// null.
    /// </summary>
    public static string ToXml(BottomsCategory value)
    {
        return value switch
        {
            BottomsCategory.Trousers => "Trousers",
            BottomsCategory.Shorts => "Shorts",
            BottomsCategory.Skirt => "Skirt",
            BottomsCategory.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback member is Trousers: "Pants" or "shorts" in lower case parse as Trousers rather
    /// than Other.
    /// </summary>
    public static BottomsCategory ParseBottomsCategory(string text)
    {
        return text switch
        {
            "Trousers" => BottomsCategory.Trousers,
            "Shorts" => BottomsCategory.Shorts,
            "Skirt" => BottomsCategory.Skirt,
            "Other" => BottomsCategory.Other,
            _ => BottomsCategory.Trousers
        };
    }

    /// <summary>
    /// FormalPants, Jeans and Other are written as named, with no spacing or hyphen inside
    /// "FormalPants".
    /// </summary>
    public static string ToXml(BottomsStyle value)
    {
        return value switch
        {
            BottomsStyle.FormalPants => "FormalPants",
            BottomsStyle.Jeans => "Jeans",
            BottomsStyle.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Because matching is case-sensitive, "jeans" misses the Jeans arm and returns FormalPants
    /// through the discard.
    /// </summary>
    public static BottomsStyle ParseBottomsStyle(string text)
    {
        return text switch
        {
            "FormalPants" => BottomsStyle.FormalPants,
            "Jeans" => BottomsStyle.Jeans,
            "Other" => BottomsStyle.Other,
            _ => BottomsStyle.FormalPants
        };
    }

    /// <summary>
    /// All is a token of its own, written "All", alongside the six single-category members.
    /// </summary>
    public static string ToXml(CapabilityCategory value)
    {
        return value switch
        {
            CapabilityCategory.All => "All",
            CapabilityCategory.Analytics => "Analytics",
            CapabilityCategory.Device => "Device",
            CapabilityCategory.Events => "Events",
            CapabilityCategory.Imaging => "Imaging",
            CapabilityCategory.Media => "Media",
            CapabilityCategory.PTZ => "PTZ",
            _ => null
        };
    }

    /// <summary>
    /// Unrecognised text parses to All, the same member the literal "All" produces. "ptz" in lower
    /// case therefore gives All, not PTZ.
    /// </summary>
    public static CapabilityCategory ParseCapabilityCategory(string text)
    {
        return text switch
        {
            "All" => CapabilityCategory.All,
            "Analytics" => CapabilityCategory.Analytics,
            "Device" => CapabilityCategory.Device,
            "Events" => CapabilityCategory.Events,
            "Imaging" => CapabilityCategory.Imaging,
            "Media" => CapabilityCategory.Media,
            "PTZ" => CapabilityCategory.PTZ,
            _ => CapabilityCategory.All
        };
    }

    /// <summary>
    /// Tokens match the member names as they stand, including "Tricyle" and "TwoWheelVehicle". Any
    /// other value gives null.
    /// </summary>
    public static string ToXml(CartCategory value)
    {
        return value switch
        {
            CartCategory.BabyCarriage => "BabyCarriage",
            CartCategory.TwoWheelVehicle => "TwoWheelVehicle",
            CartCategory.Tricyle => "Tricyle",
            CartCategory.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Only the exact token "Tricyle" selects that member. Any text no arm lists, null included,
    /// falls back to BabyCarriage.
    /// </summary>
    public static CartCategory ParseCartCategory(string text)
    {
        return text switch
        {
            "BabyCarriage" => CartCategory.BabyCarriage,
            "TwoWheelVehicle" => CartCategory.TwoWheelVehicle,
            "Tricyle" => CartCategory.Tricyle,
            "Other" => CartCategory.Other,
            _ => CartCategory.BabyCarriage
        };
    }

    /// <summary>
    /// Three chin shapes, each written under its own member name.
    /// </summary>
    public static string ToXml(Chin value)
    {
        return value switch
        {
            Chin.Double => "Double",
            Chin.Pointed => "Pointed",
            Chin.Round => "Round",
            _ => null
        };
    }

    /// <summary>
    /// Unmatched text yields Double, so "round" in lower case parses as Double, not Round.
    /// </summary>
    public static Chin ParseChin(string text)
    {
        return text switch
        {
            "Double" => Chin.Double,
            "Pointed" => Chin.Pointed,
            "Round" => Chin.Round,
            _ => Chin.Double
        };
    }

    /// <summary>
    /// Five classes are written verbatim, including "Vehical" exactly as the member is named.
    /// </summary>
    public static string ToXml(ClassType value)
    {
        return value switch
        {
            ClassType.Animal => "Animal",
            ClassType.Face => "Face",
            ClassType.Human => "Human",
            ClassType.Vehical => "Vehical",
            ClassType.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Only these five exact tokens are recognised. Anything else, null included, returns Animal.
    /// </summary>
    public static ClassType ParseClassType(string text)
    {
        return text switch
        {
            "Animal" => ClassType.Animal,
            "Face" => ClassType.Face,
            "Human" => ClassType.Human,
            "Vehical" => ClassType.Vehical,
            "Other" => ClassType.Other,
            _ => ClassType.Animal
        };
    }

    /// <summary>
    /// Four values are written under their member names, with Other as an explicit token.
    /// </summary>
    public static string ToXml(Complexion value)
    {
        return value switch
        {
            Complexion.White => "White",
            Complexion.Black => "Black",
            Complexion.Asian => "Asian",
            Complexion.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Unmatched text, including the empty string, yields White.
    /// </summary>
    public static Complexion ParseComplexion(string text)
    {
        return text switch
        {
            "White" => Complexion.White,
            "Black" => Complexion.Black,
            "Asian" => Complexion.Asian,
            "Other" => Complexion.Other,
            _ => Complexion.White
        };
    }

    /// <summary>
    /// A three-state table: OFF, ON and AUTO, all in upper case.
    /// </summary>
    public static string ToXml(DefoggingMode value)
    {
        return value switch
        {
            DefoggingMode.OFF => "OFF",
            DefoggingMode.ON => "ON",
            DefoggingMode.AUTO => "AUTO",
            _ => null
        };
    }

    /// <summary>
    /// Unrecognised text resolves to OFF, so "Auto" with a lower-case tail reads as OFF, not AUTO.
    /// </summary>
    public static DefoggingMode ParseDefoggingMode(string text)
    {
        return text switch
        {
            "OFF" => DefoggingMode.OFF,
            "ON" => DefoggingMode.ON,
            "AUTO" => DefoggingMode.AUTO,
            _ => DefoggingMode.OFF
        };
    }

    /// <summary>
    /// The tokens are lower case, matching the member names closed and open.
    /// </summary>
    public static string ToXml(DigitalIdleState value)
    {
        return value switch
        {
            DigitalIdleState.closed => "closed",
            DigitalIdleState.open => "open",
            _ => null
        };
    }

    /// <summary>
    /// Casing matters: "Closed" or "OPEN" does not match and returns closed through the discard.
    /// </summary>
    public static DigitalIdleState ParseDigitalIdleState(string text)
    {
        return text switch
        {
            "closed" => DigitalIdleState.closed,
            "open" => DigitalIdleState.open,
            _ => DigitalIdleState.closed
        };
    }

    /// <summary>
    /// Two members, written as named. Values beyond them give null.
    /// </summary>
    public static string ToXml(DiscoveryMode value)
    {
        return value switch
        {
            DiscoveryMode.Discoverable => "Discoverable",
            DiscoveryMode.NonDiscoverable => "NonDiscoverable",
            _ => null
        };
    }

    /// <summary>
    /// Unmatched input, including "nondiscoverable" in lower case, yields Discoverable.
    /// </summary>
    public static DiscoveryMode ParseDiscoveryMode(string text)
    {
        return text switch
        {
            "Discoverable" => DiscoveryMode.Discoverable,
            "NonDiscoverable" => DiscoveryMode.NonDiscoverable,
            _ => DiscoveryMode.Discoverable
        };
    }

    /// <summary>
    /// Four suites written under their member names, with Extended as a token of its own. An
    /// unlisted value returns null.
    /// </summary>
    public static string ToXml(Dot11AuthAndMangementSuite value)
    {
        return value switch
        {
            Dot11AuthAndMangementSuite.None => "None",
            Dot11AuthAndMangementSuite.Dot1X => "Dot1X",
            Dot11AuthAndMangementSuite.PSK => "PSK",
            Dot11AuthAndMangementSuite.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is None, the same member the literal "None" parses to. So "psk" in lower case
    /// also gives None.
    /// </summary>
    public static Dot11AuthAndMangementSuite ParseDot11AuthAndMangementSuite(string text)
    {
        return text switch
        {
            "None" => Dot11AuthAndMangementSuite.None,
            "Dot1X" => Dot11AuthAndMangementSuite.Dot1X,
            "PSK" => Dot11AuthAndMangementSuite.PSK,
            "Extended" => Dot11AuthAndMangementSuite.Extended,
            _ => Dot11AuthAndMangementSuite.None
        };
    }

    /// <summary>
    /// CCMP, TKIP, Any and Extended are written verbatim.
    /// </summary>
    public static string ToXml(Dot11Cipher value)
    {
        return value switch
        {
            Dot11Cipher.CCMP => "CCMP",
            Dot11Cipher.TKIP => "TKIP",
            Dot11Cipher.Any => "Any",
            Dot11Cipher.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// Unmatched text resolves to CCMP. For example, "Any " with a trailing space misses the Any
    /// arm and returns CCMP.
    /// </summary>
    public static Dot11Cipher ParseDot11Cipher(string text)
    {
        return text switch
        {
            "CCMP" => Dot11Cipher.CCMP,
            "TKIP" => Dot11Cipher.TKIP,
            "Any" => Dot11Cipher.Any,
            "Extended" => Dot11Cipher.Extended,
            _ => Dot11Cipher.CCMP
        };
    }

    /// <summary>
    /// Five modes, written as named. Unlisted values give null.
    /// </summary>
    public static string ToXml(Dot11SecurityMode value)
    {
        return value switch
        {
            Dot11SecurityMode.None => "None",
            Dot11SecurityMode.WEP => "WEP",
            Dot11SecurityMode.PSK => "PSK",
            Dot11SecurityMode.Dot1X => "Dot1X",
            Dot11SecurityMode.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is None, so "wep" in lower case reads as None rather than WEP.
    /// </summary>
    public static Dot11SecurityMode ParseDot11SecurityMode(string text)
    {
        return text switch
        {
            "None" => Dot11SecurityMode.None,
            "WEP" => Dot11SecurityMode.WEP,
            "PSK" => Dot11SecurityMode.PSK,
            "Dot1X" => Dot11SecurityMode.Dot1X,
            "Extended" => Dot11SecurityMode.Extended,
            _ => Dot11SecurityMode.None
        };
    }

    /// <summary>
    /// Two tokens contain a space that the member names lack: VeryBad writes "Very Bad" and
    /// VeryGood writes "Very Good". The other four keep their names.
    /// </summary>
    public static string ToXml(Dot11SignalStrength value)
    {
        return value switch
        {
            Dot11SignalStrength.None => "None",
            Dot11SignalStrength.VeryBad => "Very Bad",
            Dot11SignalStrength.Bad => "Bad",
            Dot11SignalStrength.Good => "Good",
            Dot11SignalStrength.VeryGood => "Very Good",
            Dot11SignalStrength.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The spaced forms are the only ones accepted. "VeryGood" without a space parses as None,
    /// while "Very Good" gives VeryGood.
    /// </summary>
    public static Dot11SignalStrength ParseDot11SignalStrength(string text)
    {
        return text switch
        {
            "None" => Dot11SignalStrength.None,
            "Very Bad" => Dot11SignalStrength.VeryBad,
            "Bad" => Dot11SignalStrength.Bad,
            "Good" => Dot11SignalStrength.Good,
            "Very Good" => Dot11SignalStrength.VeryGood,
            "Extended" => Dot11SignalStrength.Extended,
            _ => Dot11SignalStrength.None
        };
    }

    /// <summary>
    /// Adhoc writes the hyphenated "Ad-hoc", and Infrastructure and Extended keep their names.
    /// </summary>
    public static string ToXml(Dot11StationMode value)
    {
        return value switch
        {
            Dot11StationMode.Adhoc => "Ad-hoc",
            Dot11StationMode.Infrastructure => "Infrastructure",
            Dot11StationMode.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// "Adhoc" without the hyphen misses the first arm but still returns Adhoc through the discard.
    /// So "Ad-hoc", "Adhoc" and any unknown text all give the same member.
    /// </summary>
    public static Dot11StationMode ParseDot11StationMode(string text)
    {
        return text switch
        {
            "Ad-hoc" => Dot11StationMode.Adhoc,
            "Infrastructure" => Dot11StationMode.Infrastructure,
            "Extended" => Dot11StationMode.Extended,
            _ => Dot11StationMode.Adhoc
        };
    }

    /// <summary>
    /// Full and Half are written verbatim, and other values give null.
    /// </summary>
    public static string ToXml(Duplex value)
    {
        return value switch
        {
            Duplex.Full => "Full",
            Duplex.Half => "Half",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Full, so "half" in lower case parses as Full.
    /// </summary>
    public static Duplex ParseDuplex(string text)
    {
        return text switch
        {
            "Full" => Duplex.Full,
            "Half" => Duplex.Half,
            _ => Duplex.Full
        };
    }

    /// <summary>
    /// Three update modes written as named, with no separator inside the compound words.
    /// </summary>
    public static string ToXml(DynamicDNSType value)
    {
        return value switch
        {
            DynamicDNSType.NoUpdate => "NoUpdate",
            DynamicDNSType.ClientUpdates => "ClientUpdates",
            DynamicDNSType.ServerUpdates => "ServerUpdates",
            _ => null
        };
    }

    /// <summary>
    /// Unmatched text becomes NoUpdate, the member of the first arm.
    /// </summary>
    public static DynamicDNSType ParseDynamicDNSType(string text)
    {
        return text switch
        {
            "NoUpdate" => DynamicDNSType.NoUpdate,
            "ClientUpdates" => DynamicDNSType.ClientUpdates,
            "ServerUpdates" => DynamicDNSType.ServerUpdates,
            _ => DynamicDNSType.NoUpdate
        };
    }

    /// <summary>
    /// OFF, ON and Extended, the first two in upper case.
    /// </summary>
    public static string ToXml(EFlipMode value)
    {
        return value switch
        {
            EFlipMode.OFF => "OFF",
            EFlipMode.ON => "ON",
            EFlipMode.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is OFF. "On" in mixed case therefore reads as OFF.
    /// </summary>
    public static EFlipMode ParseEFlipMode(string text)
    {
        return text switch
        {
            "OFF" => EFlipMode.OFF,
            "ON" => EFlipMode.ON,
            "Extended" => EFlipMode.Extended,
            _ => EFlipMode.OFF
        };
    }

    /// <summary>
    /// Five ear shapes, with BroadLobe kept as a single word.
    /// </summary>
    public static string ToXml(EarShape value)
    {
        return value switch
        {
            EarShape.Round => "Round",
            EarShape.Pointed => "Pointed",
            EarShape.Narrow => "Narrow",
            EarShape.BroadLobe => "BroadLobe",
            EarShape.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Falls back to Round for any text outside the five tokens, such as "Broad Lobe" with a space.
    /// </summary>
    public static EarShape ParseEarShape(string text)
    {
        return text switch
        {
            "Round" => EarShape.Round,
            "Pointed" => EarShape.Pointed,
            "Narrow" => EarShape.Narrow,
            "BroadLobe" => EarShape.BroadLobe,
            "Other" => EarShape.Other,
            _ => EarShape.Round
        };
    }

    /// <summary>
    /// The tokens are the upper-case words "ENABLED" and "DISABLED".
    /// </summary>
    public static string ToXml(Enabled value)
    {
        return value switch
        {
            Enabled.ENABLED => "ENABLED",
            Enabled.DISABLED => "DISABLED",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is ENABLED, so "Disabled" in mixed case reads as ENABLED: only the exact
    /// upper-case "DISABLED" gives DISABLED.
    /// </summary>
    public static Enabled ParseEnabled(string text)
    {
        return text switch
        {
            "ENABLED" => Enabled.ENABLED,
            "DISABLED" => Enabled.DISABLED,
            _ => Enabled.ENABLED
        };
    }

    /// <summary>
    /// CENC and CBCS are written verbatim in upper case.
    /// </summary>
    public static string ToXml(EncryptionMode value)
    {
        return value switch
        {
            EncryptionMode.CENC => "CENC",
            EncryptionMode.CBCS => "CBCS",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is CENC; "cbcs" in lower case parses as CENC.
    /// </summary>
    public static EncryptionMode ParseEncryptionMode(string text)
    {
        return text switch
        {
            "CENC" => EncryptionMode.CENC,
            "CBCS" => EncryptionMode.CBCS,
            _ => EncryptionMode.CENC
        };
    }

    /// <summary>
    /// Device, VideoSource and AudioSource are written under their member names.
    /// </summary>
    public static string ToXml(Entity value)
    {
        return value switch
        {
            Entity.Device => "Device",
            Entity.VideoSource => "VideoSource",
            Entity.AudioSource => "AudioSource",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Device, so "Video Source" with a space parses as Device.
    /// </summary>
    public static Entity ParseEntity(string text)
    {
        return text switch
        {
            "Device" => Entity.Device,
            "VideoSource" => Entity.VideoSource,
            "AudioSource" => Entity.AudioSource,
            _ => Entity.Device
        };
    }

    /// <summary>
    /// AUTO and MANUAL in upper case; unmapped values give null.
    /// </summary>
    public static string ToXml(ExposureMode value)
    {
        return value switch
        {
            ExposureMode.AUTO => "AUTO",
            ExposureMode.MANUAL => "MANUAL",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is AUTO, the same default AutoFocusMode uses.
    /// </summary>
    public static ExposureMode ParseExposureMode(string text)
    {
        return text switch
        {
            "AUTO" => ExposureMode.AUTO,
            "MANUAL" => ExposureMode.MANUAL,
            _ => ExposureMode.AUTO
        };
    }

    /// <summary>
    /// LowNoise and FrameRate are written as named.
    /// </summary>
    public static string ToXml(ExposurePriority value)
    {
        return value switch
        {
            ExposurePriority.LowNoise => "LowNoise",
            ExposurePriority.FrameRate => "FrameRate",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is LowNoise, so "framerate" in lower case reads as LowNoise.
    /// </summary>
    public static ExposurePriority ParseExposurePriority(string text)
    {
        return text switch
        {
            "LowNoise" => ExposurePriority.LowNoise,
            "FrameRate" => ExposurePriority.FrameRate,
            _ => ExposurePriority.LowNoise
        };
    }

    /// <summary>
    /// Six expressions, Other included, each written under its member name.
    /// </summary>
    public static string ToXml(Expression value)
    {
        return value switch
        {
            Expression.Natural => "Natural",
            Expression.Smile => "Smile",
            Expression.RaisedEyebrows => "RaisedEyebrows",
            Expression.Squint => "Squint",
            Expression.Frown => "Frown",
            Expression.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Unrecognised text returns Natural.
    /// </summary>
    public static Expression ParseExpression(string text)
    {
        return text switch
        {
            "Natural" => Expression.Natural,
            "Smile" => Expression.Smile,
            "RaisedEyebrows" => Expression.RaisedEyebrows,
            "Squint" => Expression.Squint,
            "Frown" => Expression.Frown,
            "Other" => Expression.Other,
            _ => Expression.Natural
        };
    }

    /// <summary>
    /// Seven directions written under their member names, with Any as a literal token.
    /// </summary>
    public static string ToXml(ExtendedDirection value)
    {
        return value switch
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
    }

    /// <summary>
    /// The fallback is Left, so the exact token "Any" must be sent to obtain ExtendedDirection.Any;
    /// "any" gives Left.
    /// </summary>
    public static ExtendedDirection ParseExtendedDirection(string text)
    {
        return text switch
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
    }

    /// <summary>
    /// Three eye shapes, each written verbatim.
    /// </summary>
    public static string ToXml(EyeShape value)
    {
        return value switch
        {
            EyeShape.Almond => "Almond",
            EyeShape.Round => "Round",
            EyeShape.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Almond.
    /// </summary>
    public static EyeShape ParseEyeShape(string text)
    {
        return text switch
        {
            "Almond" => EyeShape.Almond,
            "Round" => EyeShape.Round,
            "Other" => EyeShape.Other,
            _ => EyeShape.Almond
        };
    }

    /// <summary>
    /// Seven colour values, Other included, written under their member names.
    /// </summary>
    public static string ToXml(Eyeball value)
    {
        return value switch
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
    }

    /// <summary>
    /// Unmatched text yields Black, e.g. "Grey" spelt with an e parses as Black, not Gray.
    /// </summary>
    public static Eyeball ParseEyeball(string text)
    {
        return text switch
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
    }

    /// <summary>
    /// Joint and Separate are written as named.
    /// </summary>
    public static string ToXml(EyebrowSpace value)
    {
        return value switch
        {
            EyebrowSpace.Joint => "Joint",
            EyebrowSpace.Separate => "Separate",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Joint.
    /// </summary>
    public static EyebrowSpace ParseEyebrowSpace(string text)
    {
        return text switch
        {
            "Joint" => EyebrowSpace.Joint,
            "Separate" => EyebrowSpace.Separate,
            _ => EyebrowSpace.Joint
        };
    }

    /// <summary>
    /// Long and Short are written verbatim.
    /// </summary>
    public static string ToXml(EyebrowWidth value)
    {
        return value switch
        {
            EyebrowWidth.Long => "Long",
            EyebrowWidth.Short => "Short",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Long, so "short" in lower case parses as Long.
    /// </summary>
    public static EyebrowWidth ParseEyebrowWidth(string text)
    {
        return text switch
        {
            "Long" => EyebrowWidth.Long,
            "Short" => EyebrowWidth.Short,
            _ => EyebrowWidth.Long
        };
    }

    /// <summary>
    /// Single, Double and Other.
    /// </summary>
    public static string ToXml(Eyelid value)
    {
        return value switch
        {
            Eyelid.Single => "Single",
            Eyelid.Double => "Double",
            Eyelid.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Single.
    /// </summary>
    public static Eyelid ParseEyelid(string text)
    {
        return text switch
        {
            "Single" => Eyelid.Single,
            "Double" => Eyelid.Double,
            "Other" => Eyelid.Other,
            _ => Eyelid.Single
        };
    }

    /// <summary>
    /// Five facial shapes, each written under its member name.
    /// </summary>
    public static string ToXml(FacialShape value)
    {
        return value switch
        {
            FacialShape.Long => "Long",
            FacialShape.Round => "Round",
            FacialShape.Square => "Square",
            FacialShape.Oval => "Oval",
            FacialShape.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Long; "oval" in lower case reads as Long.
    /// </summary>
    public static FacialShape ParseFacialShape(string text)
    {
        return text switch
        {
            "Long" => FacialShape.Long,
            "Round" => FacialShape.Round,
            "Square" => FacialShape.Square,
            "Oval" => FacialShape.Oval,
            "Other" => FacialShape.Other,
            _ => FacialShape.Long
        };
    }

    /// <summary>
    /// Hard and Soft are written as named.
    /// </summary>
    public static string ToXml(FactoryDefaultType value)
    {
        return value switch
        {
            FactoryDefaultType.Hard => "Hard",
            FactoryDefaultType.Soft => "Soft",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Hard, so any text other than exactly "Soft" yields Hard; "soft" in lower
    /// case parses as Hard.
    /// </summary>
    public static FactoryDefaultType ParseFactoryDefaultType(string text)
    {
        return text switch
        {
            "Hard" => FactoryDefaultType.Hard,
            "Soft" => FactoryDefaultType.Soft,
            _ => FactoryDefaultType.Hard
        };
    }

    /// <summary>
    /// Writes each fault code with a literal "tns:" prefix in the string, e.g. tnsInvalidEPR gives
    /// "tns:InvalidEPR". ToQName below gives the same code as a separate local name and namespace
    /// instead.
    /// </summary>
    public static string ToXml(FaultCodesType value)
    {
        return value switch
        {
            FaultCodesType.tnsInvalidAddressingHeader => "tns:InvalidAddressingHeader",
            FaultCodesType.tnsInvalidAddress => "tns:InvalidAddress",
            FaultCodesType.tnsInvalidEPR => "tns:InvalidEPR",
            FaultCodesType.tnsInvalidCardinality => "tns:InvalidCardinality",
            FaultCodesType.tnsMissingAddressInEPR => "tns:MissingAddressInEPR",
            FaultCodesType.tnsDuplicateMessageID => "tns:DuplicateMessageID",
            FaultCodesType.tnsActionMismatch => "tns:ActionMismatch",
            FaultCodesType.tnsMessageAddressingHeaderRequired => "tns:MessageAddressingHeaderRequired",
            FaultCodesType.tnsDestinationUnreachable => "tns:DestinationUnreachable",
            FaultCodesType.tnsActionNotSupported => "tns:ActionNotSupported",
            FaultCodesType.tnsEndpointUnavailable => "tns:EndpointUnavailable",
            _ => null
        };
    }

    /// <summary>
    /// Matching is on the whole prefixed string, so a bare "InvalidAddress" or one carrying a
    /// different prefix misses every arm and returns tnsInvalidAddressingHeader.
    /// </summary>
    public static FaultCodesType ParseFaultCodesType(string text)
    {
        return text switch
        {
            "tns:InvalidAddressingHeader" => FaultCodesType.tnsInvalidAddressingHeader,
            "tns:InvalidAddress" => FaultCodesType.tnsInvalidAddress,
            "tns:InvalidEPR" => FaultCodesType.tnsInvalidEPR,
            "tns:InvalidCardinality" => FaultCodesType.tnsInvalidCardinality,
            "tns:MissingAddressInEPR" => FaultCodesType.tnsMissingAddressInEPR,
            "tns:DuplicateMessageID" => FaultCodesType.tnsDuplicateMessageID,
            "tns:ActionMismatch" => FaultCodesType.tnsActionMismatch,
            "tns:MessageAddressingHeaderRequired" => FaultCodesType.tnsMessageAddressingHeaderRequired,
            "tns:DestinationUnreachable" => FaultCodesType.tnsDestinationUnreachable,
            "tns:ActionNotSupported" => FaultCodesType.tnsActionNotSupported,
            "tns:EndpointUnavailable" => FaultCodesType.tnsEndpointUnavailable,
            _ => FaultCodesType.tnsInvalidAddressingHeader
        };
    }

    /// <summary>
    /// Builds a new XmlQualifiedName on each call. Its local name is the token without "tns:", and
    /// its namespace is the addressing namespace string shared by all eleven arms, so the output no
    /// longer depends on a prefix. Unmapped values give null.
    /// </summary>
    public static System.Xml.XmlQualifiedName ToQName(FaultCodesType value)
    {
        return value switch
        {
            FaultCodesType.tnsInvalidAddressingHeader => new System.Xml.XmlQualifiedName("InvalidAddressingHeader", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsInvalidAddress => new System.Xml.XmlQualifiedName("InvalidAddress", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsInvalidEPR => new System.Xml.XmlQualifiedName("InvalidEPR", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsInvalidCardinality => new System.Xml.XmlQualifiedName("InvalidCardinality", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsMissingAddressInEPR => new System.Xml.XmlQualifiedName("MissingAddressInEPR", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsDuplicateMessageID => new System.Xml.XmlQualifiedName("DuplicateMessageID", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsActionMismatch => new System.Xml.XmlQualifiedName("ActionMismatch", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsMessageAddressingHeaderRequired => new System.Xml.XmlQualifiedName("MessageAddressingHeaderRequired", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsDestinationUnreachable => new System.Xml.XmlQualifiedName("DestinationUnreachable", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsActionNotSupported => new System.Xml.XmlQualifiedName("ActionNotSupported", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsEndpointUnavailable => new System.Xml.XmlQualifiedName("EndpointUnavailable", "http://www.w3.org/2005/08/addressing"),
            _ => null
        };
    }

    /// <summary>
    /// The inverse of ToQName: both the local name and the namespace must match, so a name with
    /// local part "InvalidEPR" in another namespace falls through to the final default.
    /// </summary>
    public static FaultCodesType ParseFaultCodesType(System.Xml.XmlQualifiedName name)
    {
        // Null input returns the same member as a miss instead of throwing. The result alone
        // therefore cannot show whether a name was given.
        if (name == null)
        {
            return FaultCodesType.tnsInvalidAddressingHeader;
        }
        // The checks run in order and stop at the first hit. Since all eleven local names differ,
        // the order changes only how many comparisons run, not which member is chosen.
        if (name.Name == "InvalidAddressingHeader" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsInvalidAddressingHeader;
        }
        if (name.Name == "InvalidAddress" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsInvalidAddress;
        }
        if (name.Name == "InvalidEPR" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsInvalidEPR;
        }
        if (name.Name == "InvalidCardinality" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsInvalidCardinality;
        }
        if (name.Name == "MissingAddressInEPR" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsMissingAddressInEPR;
        }
        if (name.Name == "DuplicateMessageID" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsDuplicateMessageID;
        }
        if (name.Name == "ActionMismatch" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsActionMismatch;
        }
        if (name.Name == "MessageAddressingHeaderRequired" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsMessageAddressingHeaderRequired;
        }
        if (name.Name == "DestinationUnreachable" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsDestinationUnreachable;
        }
        if (name.Name == "ActionNotSupported" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsActionNotSupported;
        }
        if (name.Name == "EndpointUnavailable" && name.Namespace == "http://www.w3.org/2005/08/addressing")
        {
            return FaultCodesType.tnsEndpointUnavailable;
        }
        // Reached when the namespace differs or the local name is none of the eleven. For example,
        // "InvalidEPR" with an empty namespace ends here and yields tnsInvalidAddressingHeader.
        return FaultCodesType.tnsInvalidAddressingHeader;
    }

    /// <summary>
    /// Tokens follow the member names, including the lower-case "forehead".
    /// </summary>
    public static string ToXml(FrecklesType value)
    {
        return value switch
        {
            FrecklesType.AroundCheek => "AroundCheek",
            FrecklesType.Nose => "Nose",
            FrecklesType.forehead => "forehead",
            FrecklesType.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Only the lower-case "forehead" selects that member; "Forehead" falls back to AroundCheek.
    /// </summary>
    public static FrecklesType ParseFrecklesType(string text)
    {
        return text switch
        {
            "AroundCheek" => FrecklesType.AroundCheek,
            "Nose" => FrecklesType.Nose,
            "forehead" => FrecklesType.forehead,
            "Other" => FrecklesType.Other,
            _ => FrecklesType.AroundCheek
        };
    }

    /// <summary>
    /// Male and Female are written as named, and other values give null.
    /// </summary>
    public static string ToXml(Gender value)
    {
        return value switch
        {
            Gender.Male => "Male",
            Gender.Female => "Female",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Male, so "female" in lower case parses as Male.
    /// </summary>
    public static Gender ParseGender(string text)
    {
        return text switch
        {
            "Male" => Gender.Male,
            "Female" => Gender.Female,
            _ => Gender.Male
        };
    }

    /// <summary>
    /// Five patterns, with PureColour as a single word.
    /// </summary>
    public static string ToXml(Grain value)
    {
        return value switch
        {
            Grain.Stria => "Stria",
            Grain.Plaid => "Plaid",
            Grain.PureColour => "PureColour",
            Grain.Decal => "Decal",
            Grain.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Stria.
    /// </summary>
    public static Grain ParseGrain(string text)
    {
        return text switch
        {
            "Stria" => Grain.Stria,
            "Plaid" => Grain.Plaid,
            "PureColour" => Grain.PureColour,
            "Decal" => Grain.Decal,
            "Other" => Grain.Other,
            _ => Grain.Stria
        };
    }

    /// <summary>
    /// Four profiles written under their member names.
    /// </summary>
    public static string ToXml(H264Profile value)
    {
        return value switch
        {
            H264Profile.Baseline => "Baseline",
            H264Profile.Main => "Main",
            H264Profile.Extended => "Extended",
            H264Profile.High => "High",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Baseline; "high" in lower case reads as Baseline.
    /// </summary>
    public static H264Profile ParseH264Profile(string text)
    {
        return text switch
        {
            "Baseline" => H264Profile.Baseline,
            "Main" => H264Profile.Main,
            "Extended" => H264Profile.Extended,
            "High" => H264Profile.High,
            _ => H264Profile.Baseline
        };
    }

    /// <summary>
    /// Eight styles, Other included, each written verbatim.
    /// </summary>
    public static string ToXml(HairStyle value)
    {
        return value switch
        {
            HairStyle.Straight => "Straight",
            HairStyle.Wave => "Wave",
            HairStyle.Curly => "Curly",
            HairStyle.CrewCut => "CrewCut",
            HairStyle.Bald => "Bald",
            HairStyle.Ponytail => "Ponytail",
            HairStyle.Pigtail => "Pigtail",
            HairStyle.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Straight, so "Crew Cut" with a space parses as Straight.
    /// </summary>
    public static HairStyle ParseHairStyle(string text)
    {
        return text switch
        {
            "Straight" => HairStyle.Straight,
            "Wave" => HairStyle.Wave,
            "Curly" => HairStyle.Curly,
            "CrewCut" => HairStyle.CrewCut,
            "Bald" => HairStyle.Bald,
            "Ponytail" => HairStyle.Ponytail,
            "Pigtail" => HairStyle.Pigtail,
            "Other" => HairStyle.Other,
            _ => HairStyle.Straight
        };
    }

    /// <summary>
    /// A single-member table: Cap writes "Cap" and any other value writes null.
    /// </summary>
    public static string ToXml(HatType value)
    {
        return value switch
        {
            HatType.Cap => "Cap",
            _ => null
        };
    }

    /// <summary>
    /// Both arms return Cap, so every input, null included, parses as HatType.Cap.
    /// </summary>
    public static HatType ParseHatType(string text)
    {
        return text switch
        {
            "Cap" => HatType.Cap,
            _ => HatType.Cap
        };
    }

    /// <summary>
    /// Three helmet kinds, written as named.
    /// </summary>
    public static string ToXml(HelmetType value)
    {
        return value switch
        {
            HelmetType.ConstructionCap => "ConstructionCap",
            HelmetType.CycleCap => "CycleCap",
            HelmetType.RidingHat => "RidingHat",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is ConstructionCap.
    /// </summary>
    public static HelmetType ParseHelmetType(string text)
    {
        return text switch
        {
            "ConstructionCap" => HelmetType.ConstructionCap,
            "CycleCap" => HelmetType.CycleCap,
            "RidingHat" => HelmetType.RidingHat,
            _ => HelmetType.ConstructionCap
        };
    }

    /// <summary>
    /// Eight activities, Other included, written under their member names.
    /// </summary>
    public static string ToXml(HumanActivity value)
    {
        return value switch
        {
            HumanActivity.Walking => "Walking",
            HumanActivity.Running => "Running",
            HumanActivity.Fallen => "Fallen",
            HumanActivity.Squatting => "Squatting",
            HumanActivity.Sitting => "Sitting",
            HumanActivity.Standing => "Standing",
            HumanActivity.Driving => "Driving",
            HumanActivity.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Walking, so "running" in lower case parses as Walking.
    /// </summary>
    public static HumanActivity ParseHumanActivity(string text)
    {
        return text switch
        {
            "Walking" => HumanActivity.Walking,
            "Running" => HumanActivity.Running,
            "Fallen" => HumanActivity.Fallen,
            "Squatting" => HumanActivity.Squatting,
            "Sitting" => HumanActivity.Sitting,
            "Standing" => HumanActivity.Standing,
            "Driving" => HumanActivity.Driving,
            "Other" => HumanActivity.Other,
            _ => HumanActivity.Walking
        };
    }

    /// <summary>
    /// Allow and Deny are written verbatim.
    /// </summary>
    public static string ToXml(IPAddressFilterType value)
    {
        return value switch
        {
            IPAddressFilterType.Allow => "Allow",
            IPAddressFilterType.Deny => "Deny",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Allow, so "deny" in lower case parses as Allow: only the exact token "Deny"
    /// gives Deny.
    /// </summary>
    public static IPAddressFilterType ParseIPAddressFilterType(string text)
    {
        return text switch
        {
            "Allow" => IPAddressFilterType.Allow,
            "Deny" => IPAddressFilterType.Deny,
            _ => IPAddressFilterType.Allow
        };
    }

    /// <summary>
    /// IPv4 and IPv6, with the mixed casing of the member names.
    /// </summary>
    public static string ToXml(IPType value)
    {
        return value switch
        {
            IPType.IPv4 => "IPv4",
            IPType.IPv6 => "IPv6",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is IPv4; "ipv6" in lower case parses as IPv4.
    /// </summary>
    public static IPType ParseIPType(string text)
    {
        return text switch
        {
            "IPv4" => IPType.IPv4,
            "IPv6" => IPType.IPv6,
            _ => IPType.IPv4
        };
    }

    /// <summary>
    /// Four modes, with Off written in mixed case as "Off" rather than the upper-case "OFF" used by
    /// other tables in this class.
    /// </summary>
    public static string ToXml(IPv6DHCPConfiguration value)
    {
        return value switch
        {
            IPv6DHCPConfiguration.Auto => "Auto",
            IPv6DHCPConfiguration.Stateful => "Stateful",
            IPv6DHCPConfiguration.Stateless => "Stateless",
            IPv6DHCPConfiguration.Off => "Off",
            _ => null
        };
    }

    /// <summary>
    /// Only "Off" selects Off; the upper-case "OFF" falls back to Auto.
    /// </summary>
    public static IPv6DHCPConfiguration ParseIPv6DHCPConfiguration(string text)
    {
        return text switch
        {
            "Auto" => IPv6DHCPConfiguration.Auto,
            "Stateful" => IPv6DHCPConfiguration.Stateful,
            "Stateless" => IPv6DHCPConfiguration.Stateless,
            "Off" => IPv6DHCPConfiguration.Off,
            _ => IPv6DHCPConfiguration.Auto
        };
    }

    /// <summary>
    /// Three sending types written as named.
    /// </summary>
    public static string ToXml(ImageSendingType value)
    {
        return value switch
        {
            ImageSendingType.Embedded => "Embedded",
            ImageSendingType.LocalStorage => "LocalStorage",
            ImageSendingType.RemoteStorage => "RemoteStorage",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Embedded.
    /// </summary>
    public static ImageSendingType ParseImageSendingType(string text)
    {
        return text switch
        {
            "Embedded" => ImageSendingType.Embedded,
            "LocalStorage" => ImageSendingType.LocalStorage,
            "RemoteStorage" => ImageSendingType.RemoteStorage,
            _ => ImageSendingType.Embedded
        };
    }

    /// <summary>
    /// Four modes, with Extended alongside the upper-case OFF, ON and AUTO.
    /// </summary>
    public static string ToXml(ImageStabilizationMode value)
    {
        return value switch
        {
            ImageStabilizationMode.OFF => "OFF",
            ImageStabilizationMode.ON => "ON",
            ImageStabilizationMode.AUTO => "AUTO",
            ImageStabilizationMode.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is OFF.
    /// </summary>
    public static ImageStabilizationMode ParseImageStabilizationMode(string text)
    {
        return text switch
        {
            "OFF" => ImageStabilizationMode.OFF,
            "ON" => ImageStabilizationMode.ON,
            "AUTO" => ImageStabilizationMode.AUTO,
            "Extended" => ImageStabilizationMode.Extended,
            _ => ImageStabilizationMode.OFF
        };
    }

    /// <summary>
    /// Four boundary types written under their member names.
    /// </summary>
    public static string ToXml(IrCutFilterAutoBoundaryType value)
    {
        return value switch
        {
            IrCutFilterAutoBoundaryType.Common => "Common",
            IrCutFilterAutoBoundaryType.ToOn => "ToOn",
            IrCutFilterAutoBoundaryType.ToOff => "ToOff",
            IrCutFilterAutoBoundaryType.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Common, so "toon" in lower case parses as Common.
    /// </summary>
    public static IrCutFilterAutoBoundaryType ParseIrCutFilterAutoBoundaryType(string text)
    {
        return text switch
        {
            "Common" => IrCutFilterAutoBoundaryType.Common,
            "ToOn" => IrCutFilterAutoBoundaryType.ToOn,
            "ToOff" => IrCutFilterAutoBoundaryType.ToOff,
            "Extended" => IrCutFilterAutoBoundaryType.Extended,
            _ => IrCutFilterAutoBoundaryType.Common
        };
    }

    /// <summary>
    /// ON is listed first here, while most other mode tables in this class put OFF first.
    /// </summary>
    public static string ToXml(IrCutFilterMode value)
    {
        return value switch
        {
            IrCutFilterMode.ON => "ON",
            IrCutFilterMode.OFF => "OFF",
            IrCutFilterMode.AUTO => "AUTO",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is ON, not OFF: unmatched text, e.g. "off", yields IrCutFilterMode.ON.
    /// </summary>
    public static IrCutFilterMode ParseIrCutFilterMode(string text)
    {
        return text switch
        {
            "ON" => IrCutFilterMode.ON,
            "OFF" => IrCutFilterMode.OFF,
            "AUTO" => IrCutFilterMode.AUTO,
            _ => IrCutFilterMode.ON
        };
    }

    /// <summary>
    /// Item writes the literal "##any:" rather than an element name, and the other five members use
    /// their own names.
    /// </summary>
    public static string ToXml(ItemsChoiceType value)
    {
        return value switch
        {
            ItemsChoiceType.VideoAnalytics => "VideoAnalytics",
            ItemsChoiceType.PTZ => "PTZ",
            ItemsChoiceType.Event => "Event",
            ItemsChoiceType.Extension => "Extension",
            ItemsChoiceType.SensorData => "SensorData",
            ItemsChoiceType.Item => "##any:",
            _ => null
        };
    }

    /// <summary>
    /// "##any:" must match exactly, trailing colon included, to produce Item. Any other text gives
    /// VideoAnalytics.
    /// </summary>
    public static ItemsChoiceType ParseItemsChoiceType(string text)
    {
        return text switch
        {
            "VideoAnalytics" => ItemsChoiceType.VideoAnalytics,
            "PTZ" => ItemsChoiceType.PTZ,
            "Event" => ItemsChoiceType.Event,
            "Extension" => ItemsChoiceType.Extension,
            "SensorData" => ItemsChoiceType.SensorData,
            "##any:" => ItemsChoiceType.Item,
            _ => ItemsChoiceType.VideoAnalytics
        };
    }

    /// <summary>
    /// Frame and Extension use their names, and Item writes the literal "##any:".
    /// </summary>
    public static string ToXml(ItemsChoiceType1 value)
    {
        return value switch
        {
            ItemsChoiceType1.Frame => "Frame",
            ItemsChoiceType1.Extension => "Extension",
            ItemsChoiceType1.Item => "##any:",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Frame, so "##any" without the colon parses as Frame.
    /// </summary>
    public static ItemsChoiceType1 ParseItemsChoiceType1(string text)
    {
        return text switch
        {
            "Frame" => ItemsChoiceType1.Frame,
            "Extension" => ItemsChoiceType1.Extension,
            "##any:" => ItemsChoiceType1.Item,
            _ => ItemsChoiceType1.Frame
        };
    }

    /// <summary>
    /// PTZStatus and Extension use their names, and Item writes "##any:".
    /// </summary>
    public static string ToXml(ItemsChoiceType2 value)
    {
        return value switch
        {
            ItemsChoiceType2.PTZStatus => "PTZStatus",
            ItemsChoiceType2.Extension => "Extension",
            ItemsChoiceType2.Item => "##any:",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is PTZStatus.
    /// </summary>
    public static ItemsChoiceType2 ParseItemsChoiceType2(string text)
    {
        return text switch
        {
            "PTZStatus" => ItemsChoiceType2.PTZStatus,
            "Extension" => ItemsChoiceType2.Extension,
            "##any:" => ItemsChoiceType2.Item,
            _ => ItemsChoiceType2.PTZStatus
        };
    }

    /// <summary>
    /// NotificationMessage and Extension use their names, and Item writes "##any:".
    /// </summary>
    public static string ToXml(ItemsChoiceType3 value)
    {
        return value switch
        {
            ItemsChoiceType3.NotificationMessage => "NotificationMessage",
            ItemsChoiceType3.Extension => "Extension",
            ItemsChoiceType3.Item => "##any:",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is NotificationMessage, which is also what the literal "NotificationMessage"
    /// gives.
    /// </summary>
    public static ItemsChoiceType3 ParseItemsChoiceType3(string text)
    {
        return text switch
        {
            "NotificationMessage" => ItemsChoiceType3.NotificationMessage,
            "Extension" => ItemsChoiceType3.Extension,
            "##any:" => ItemsChoiceType3.Item,
            _ => ItemsChoiceType3.NotificationMessage
        };
    }

    /// <summary>
    /// Tokens keep their underscores, e.g. ISO_7010 writes "ISO_7010" and UNECE_GHS writes
    /// "UNECE_GHS".
    /// </summary>
    public static string ToXml(LabelAuthority value)
    {
        return value switch
        {
            LabelAuthority.ISO_3864 => "ISO_3864",
            LabelAuthority.ISO_7010 => "ISO_7010",
            LabelAuthority.UNECE_ADR => "UNECE_ADR",
            LabelAuthority.UNECE_GHS => "UNECE_GHS",
            _ => null
        };
    }

    /// <summary>
    /// "ISO 7010" with a space or "ISO-7010" with a hyphen misses every arm and returns ISO_3864.
    /// </summary>
    public static LabelAuthority ParseLabelAuthority(string text)
    {
        return text switch
        {
            "ISO_3864" => LabelAuthority.ISO_3864,
            "ISO_7010" => LabelAuthority.ISO_7010,
            "UNECE_ADR" => LabelAuthority.UNECE_ADR,
            "UNECE_GHS" => LabelAuthority.UNECE_GHS,
            _ => LabelAuthority.ISO_3864
        };
    }

    /// <summary>
    /// Long, Medium and Short are written as named.
    /// </summary>
    public static string ToXml(Length value)
    {
        return value switch
        {
            Length.Long => "Long",
            Length.Medium => "Medium",
            Length.Short => "Short",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Long.
    /// </summary>
    public static Length ParseLength(string text)
    {
        return text switch
        {
            "Long" => Length.Long,
            "Medium" => Length.Medium,
            "Short" => Length.Short,
            _ => Length.Long
        };
    }

    /// <summary>
    /// Full, Medium and Thin are written verbatim.
    /// </summary>
    public static string ToXml(Lip value)
    {
        return value switch
        {
            Lip.Full => "Full",
            Lip.Medium => "Medium",
            Lip.Thin => "Thin",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Full.
    /// </summary>
    public static Lip ParseLip(string text)
    {
        return text switch
        {
            "Full" => Lip.Full,
            "Medium" => Lip.Medium,
            "Thin" => Lip.Thin,
            _ => Lip.Full
        };
    }

    /// <summary>
    /// None, GZIP and EXI, the last two in upper case.
    /// </summary>
    public static string ToXml(MetadataCompressionType value)
    {
        return value switch
        {
            MetadataCompressionType.None => "None",
            MetadataCompressionType.GZIP => "GZIP",
            MetadataCompressionType.EXI => "EXI",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is None, so "gzip" in lower case reads as None.
    /// </summary>
    public static MetadataCompressionType ParseMetadataCompressionType(string text)
    {
        return text switch
        {
            "None" => MetadataCompressionType.None,
            "GZIP" => MetadataCompressionType.GZIP,
            "EXI" => MetadataCompressionType.EXI,
            _ => MetadataCompressionType.None
        };
    }

    /// <summary>
    /// Idle, Active and Unknown, where Unknown has its own token separate from the null returned
    /// for unmapped values.
    /// </summary>
    public static string ToXml(ModeOfOperation value)
    {
        return value switch
        {
            ModeOfOperation.Idle => "Idle",
            ModeOfOperation.Active => "Active",
            ModeOfOperation.Unknown => "Unknown",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Idle, not Unknown: unmatched text returns Idle even though an Unknown member
    /// exists.
    /// </summary>
    public static ModeOfOperation ParseModeOfOperation(string text)
    {
        return text switch
        {
            "Idle" => ModeOfOperation.Idle,
            "Active" => ModeOfOperation.Active,
            "Unknown" => ModeOfOperation.Unknown,
            _ => ModeOfOperation.Idle
        };
    }

    /// <summary>
    /// Four methods, each written under its member name.
    /// </summary>
    public static string ToXml(MoveAndTrackMethod value)
    {
        return value switch
        {
            MoveAndTrackMethod.PresetToken => "PresetToken",
            MoveAndTrackMethod.GeoLocation => "GeoLocation",
            MoveAndTrackMethod.PTZVector => "PTZVector",
            MoveAndTrackMethod.ObjectID => "ObjectID",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is PresetToken.
    /// </summary>
    public static MoveAndTrackMethod ParseMoveAndTrackMethod(string text)
    {
        return text switch
        {
            "PresetToken" => MoveAndTrackMethod.PresetToken,
            "GeoLocation" => MoveAndTrackMethod.GeoLocation,
            "PTZVector" => MoveAndTrackMethod.PTZVector,
            "ObjectID" => MoveAndTrackMethod.ObjectID,
            _ => MoveAndTrackMethod.PresetToken
        };
    }

    /// <summary>
    /// The tokens are upper case: IDLE, MOVING and UNKNOWN.
    /// </summary>
    public static string ToXml(MoveStatus value)
    {
        return value switch
        {
            MoveStatus.IDLE => "IDLE",
            MoveStatus.MOVING => "MOVING",
            MoveStatus.UNKNOWN => "UNKNOWN",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is IDLE, so "Moving" in mixed case parses as IDLE, not MOVING.
    /// </summary>
    public static MoveStatus ParseMoveStatus(string text)
    {
        return text switch
        {
            "IDLE" => MoveStatus.IDLE,
            "MOVING" => MoveStatus.MOVING,
            "UNKNOWN" => MoveStatus.UNKNOWN,
            _ => MoveStatus.IDLE
        };
    }

    /// <summary>
    /// SP and ASP are written verbatim.
    /// </summary>
    public static string ToXml(Mpeg4Profile value)
    {
        return value switch
        {
            Mpeg4Profile.SP => "SP",
            Mpeg4Profile.ASP => "ASP",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is SP.
    /// </summary>
    public static Mpeg4Profile ParseMpeg4Profile(string text)
    {
        return text switch
        {
            "SP" => Mpeg4Profile.SP,
            "ASP" => Mpeg4Profile.ASP,
            _ => Mpeg4Profile.SP
        };
    }

    /// <summary>
    /// IPv4, IPv6 and DNS.
    /// </summary>
    public static string ToXml(NetworkHostType value)
    {
        return value switch
        {
            NetworkHostType.IPv4 => "IPv4",
            NetworkHostType.IPv6 => "IPv6",
            NetworkHostType.DNS => "DNS",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is IPv4, so "dns" in lower case parses as IPv4.
    /// </summary>
    public static NetworkHostType ParseNetworkHostType(string text)
    {
        return text switch
        {
            "IPv4" => NetworkHostType.IPv4,
            "IPv6" => NetworkHostType.IPv6,
            "DNS" => NetworkHostType.DNS,
            _ => NetworkHostType.IPv4
        };
    }

    /// <summary>
    /// HTTP, HTTPS and RTSP in upper case.
    /// </summary>
    public static string ToXml(NetworkProtocolType value)
    {
        return value switch
        {
            NetworkProtocolType.HTTP => "HTTP",
            NetworkProtocolType.HTTPS => "HTTPS",
            NetworkProtocolType.RTSP => "RTSP",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is HTTP, so "https" in lower case parses as HTTP.
    /// </summary>
    public static NetworkProtocolType ParseNetworkProtocolType(string text)
    {
        return text switch
        {
            "HTTP" => NetworkProtocolType.HTTP,
            "HTTPS" => NetworkProtocolType.HTTPS,
            "RTSP" => NetworkProtocolType.RTSP,
            _ => NetworkProtocolType.HTTP
        };
    }

    /// <summary>
    /// Straight and Arch are written as named.
    /// </summary>
    public static string ToXml(NoseBridge value)
    {
        return value switch
        {
            NoseBridge.Straight => "Straight",
            NoseBridge.Arch => "Arch",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Straight.
    /// </summary>
    public static NoseBridge ParseNoseBridge(string text)
    {
        return text switch
        {
            "Straight" => NoseBridge.Straight,
            "Arch" => NoseBridge.Arch,
            _ => NoseBridge.Straight
        };
    }

    /// <summary>
    /// Five nose ends, with the token "Turnedup" spelt exactly as the member.
    /// </summary>
    public static string ToXml(NoseEnd value)
    {
        return value switch
        {
            NoseEnd.Snub => "Snub",
            NoseEnd.Turnedup => "Turnedup",
            NoseEnd.Flat => "Flat",
            NoseEnd.Hooked => "Hooked",
            NoseEnd.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// Only the exact "Turnedup" selects that member; "TurnedUp" falls back to Snub.
    /// </summary>
    public static NoseEnd ParseNoseEnd(string text)
    {
        return text switch
        {
            "Snub" => NoseEnd.Snub,
            "Turnedup" => NoseEnd.Turnedup,
            "Flat" => NoseEnd.Flat,
            "Hooked" => NoseEnd.Hooked,
            "Other" => NoseEnd.Other,
            _ => NoseEnd.Snub
        };
    }

    /// <summary>
    /// Short and Long are written verbatim.
    /// </summary>
    public static string ToXml(NoseLength value)
    {
        return value switch
        {
            NoseLength.Short => "Short",
            NoseLength.Long => "Long",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Short, unlike ParseLength and ParseEyebrowWidth, which fall back to Long.
    /// </summary>
    public static NoseLength ParseNoseLength(string text)
    {
        return text switch
        {
            "Short" => NoseLength.Short,
            "Long" => NoseLength.Long,
            _ => NoseLength.Short
        };
    }

    /// <summary>
    /// Narrow and Broad.
    /// </summary>
    public static string ToXml(NoseWing value)
    {
        return value switch
        {
            NoseWing.Narrow => "Narrow",
            NoseWing.Broad => "Broad",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Narrow.
    /// </summary>
    public static NoseWing ParseNoseWing(string text)
    {
        return text switch
        {
            "Narrow" => NoseWing.Narrow,
            "Broad" => NoseWing.Broad,
            _ => NoseWing.Narrow
        };
    }

    /// <summary>
    /// Text, Image and Extended are written as named.
    /// </summary>
    public static string ToXml(OSDType value)
    {
        return value switch
        {
            OSDType.Text => "Text",
            OSDType.Image => "Image",
            OSDType.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Text, so "image" in lower case parses as Text.
    /// </summary>
    public static OSDType ParseOSDType(string text)
    {
        return text switch
        {
            "Text" => OSDType.Text,
            "Image" => OSDType.Image,
            "Extended" => OSDType.Extended,
            _ => OSDType.Text
        };
    }

    /// <summary>
    /// Ten object types, where Bicycle and Bike are separate members with separate tokens.
    /// </summary>
    public static string ToXml(ObjectType value)
    {
        return value switch
        {
            ObjectType.Animal => "Animal",
            ObjectType.HumanFace => "HumanFace",
            ObjectType.Human => "Human",
            ObjectType.Bicycle => "Bicycle",
            ObjectType.Vehicle => "Vehicle",
            ObjectType.LicensePlate => "LicensePlate",
            ObjectType.Bike => "Bike",
            ObjectType.Barcode => "Barcode",
            ObjectType.Fire => "Fire",
            ObjectType.Smoke => "Smoke",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Animal; "Bike" and "Bicycle" each map only to their own member.
    /// </summary>
    public static ObjectType ParseObjectType(string text)
    {
        return text switch
        {
            "Animal" => ObjectType.Animal,
            "HumanFace" => ObjectType.HumanFace,
            "Human" => ObjectType.Human,
            "Bicycle" => ObjectType.Bicycle,
            "Vehicle" => ObjectType.Vehicle,
            "LicensePlate" => ObjectType.LicensePlate,
            "Bike" => ObjectType.Bike,
            "Barcode" => ObjectType.Barcode,
            "Fire" => ObjectType.Fire,
            "Smoke" => ObjectType.Smoke,
            _ => ObjectType.Animal
        };
    }

    /// <summary>
    /// Forward, Backward and Extended.
    /// </summary>
    public static string ToXml(PTZPresetTourDirection value)
    {
        return value switch
        {
            PTZPresetTourDirection.Forward => "Forward",
            PTZPresetTourDirection.Backward => "Backward",
            PTZPresetTourDirection.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Forward, so "backward" in lower case parses as Forward.
    /// </summary>
    public static PTZPresetTourDirection ParsePTZPresetTourDirection(string text)
    {
        return text switch
        {
            "Forward" => PTZPresetTourDirection.Forward,
            "Backward" => PTZPresetTourDirection.Backward,
            "Extended" => PTZPresetTourDirection.Extended,
            _ => PTZPresetTourDirection.Forward
        };
    }

    /// <summary>
    /// Start, Stop, Pause and Extended are written as named.
    /// </summary>
    public static string ToXml(PTZPresetTourOperation value)
    {
        return value switch
        {
            PTZPresetTourOperation.Start => "Start",
            PTZPresetTourOperation.Stop => "Stop",
            PTZPresetTourOperation.Pause => "Pause",
            PTZPresetTourOperation.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Start, so unmatched text such as "stop" in lower case parses as the Start
    /// operation.
    /// </summary>
    public static PTZPresetTourOperation ParsePTZPresetTourOperation(string text)
    {
        return text switch
        {
            "Start" => PTZPresetTourOperation.Start,
            "Stop" => PTZPresetTourOperation.Stop,
            "Pause" => PTZPresetTourOperation.Pause,
            "Extended" => PTZPresetTourOperation.Extended,
            _ => PTZPresetTourOperation.Start
        };
    }

    /// <summary>
    /// Four states, Extended included.
    /// </summary>
    public static string ToXml(PTZPresetTourState value)
    {
        return value switch
        {
            PTZPresetTourState.Idle => "Idle",
            PTZPresetTourState.Touring => "Touring",
            PTZPresetTourState.Paused => "Paused",
            PTZPresetTourState.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Idle.
    /// </summary>
    public static PTZPresetTourState ParsePTZPresetTourState(string text)
    {
        return text switch
        {
            "Idle" => PTZPresetTourState.Idle,
            "Touring" => PTZPresetTourState.Touring,
            "Paused" => PTZPresetTourState.Paused,
            "Extended" => PTZPresetTourState.Extended,
            _ => PTZPresetTourState.Idle
        };
    }

    /// <summary>
    /// Four plate types written under their member names.
    /// </summary>
    public static string ToXml(PlateType value)
    {
        return value switch
        {
            PlateType.Normal => "Normal",
            PlateType.Police => "Police",
            PlateType.Diplomat => "Diplomat",
            PlateType.Temporary => "Temporary",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Normal.
    /// </summary>
    public static PlateType ParsePlateType(string text)
    {
        return text switch
        {
            "Normal" => PlateType.Normal,
            "Police" => PlateType.Police,
            "Diplomat" => PlateType.Diplomat,
            "Temporary" => PlateType.Temporary,
            _ => PlateType.Normal
        };
    }

    /// <summary>
    /// Initialized, Deleted and Changed.
    /// </summary>
    public static string ToXml(PropertyOperation value)
    {
        return value switch
        {
            PropertyOperation.Initialized => "Initialized",
            PropertyOperation.Deleted => "Deleted",
            PropertyOperation.Changed => "Changed",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Initialized, so "changed" in lower case parses as Initialized.
    /// </summary>
    public static PropertyOperation ParsePropertyOperation(string text)
    {
        return text switch
        {
            "Initialized" => PropertyOperation.Initialized,
            "Deleted" => PropertyOperation.Deleted,
            "Changed" => PropertyOperation.Changed,
            _ => PropertyOperation.Initialized
        };
    }

    /// <summary>
    /// Four modes, with Unknown as an explicit token.
    /// </summary>
    public static string ToXml(ReceiverMode value)
    {
        return value switch
        {
            ReceiverMode.AutoConnect => "AutoConnect",
            ReceiverMode.AlwaysConnect => "AlwaysConnect",
            ReceiverMode.NeverConnect => "NeverConnect",
            ReceiverMode.Unknown => "Unknown",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is AutoConnect rather than Unknown, so unmatched text does not map to the
    /// Unknown member.
    /// </summary>
    public static ReceiverMode ParseReceiverMode(string text)
    {
        return text switch
        {
            "AutoConnect" => ReceiverMode.AutoConnect,
            "AlwaysConnect" => ReceiverMode.AlwaysConnect,
            "NeverConnect" => ReceiverMode.NeverConnect,
            "Unknown" => ReceiverMode.Unknown,
            _ => ReceiverMode.AutoConnect
        };
    }

    /// <summary>
    /// Four states, including an explicit Unknown.
    /// </summary>
    public static string ToXml(ReceiverState value)
    {
        return value switch
        {
            ReceiverState.NotConnected => "NotConnected",
            ReceiverState.Connecting => "Connecting",
            ReceiverState.Connected => "Connected",
            ReceiverState.Unknown => "Unknown",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is NotConnected.
    /// </summary>
    public static ReceiverState ParseReceiverState(string text)
    {
        return text switch
        {
            "NotConnected" => ReceiverState.NotConnected,
            "Connecting" => ReceiverState.Connecting,
            "Connected" => ReceiverState.Connected,
            "Unknown" => ReceiverState.Unknown,
            _ => ReceiverState.NotConnected
        };
    }

    /// <summary>
    /// Each token carries a literal "pt:" prefix that the member names fold in, e.g. ptREX writes
    /// "pt:REX".
    /// </summary>
    public static string ToXml(RecognitionType value)
    {
        return value switch
        {
            RecognitionType.ptCard => "pt:Card",
            RecognitionType.ptPIN => "pt:PIN",
            RecognitionType.ptFingerprint => "pt:Fingerprint",
            RecognitionType.ptFace => "pt:Face",
            RecognitionType.ptIris => "pt:Iris",
            RecognitionType.ptVein => "pt:Vein",
            RecognitionType.ptPalm => "pt:Palm",
            RecognitionType.ptRetina => "pt:Retina",
            RecognitionType.ptLicensePlate => "pt:LicensePlate",
            RecognitionType.ptREX => "pt:REX",
            _ => null
        };
    }

    /// <summary>
    /// The "pt:" prefix is part of the match: a bare "Face" misses every arm and returns ptCard, as
    /// does any other unprefixed name.
    /// </summary>
    public static RecognitionType ParseRecognitionType(string text)
    {
        return text switch
        {
            "pt:Card" => RecognitionType.ptCard,
            "pt:PIN" => RecognitionType.ptPIN,
            "pt:Fingerprint" => RecognitionType.ptFingerprint,
            "pt:Face" => RecognitionType.ptFace,
            "pt:Iris" => RecognitionType.ptIris,
            "pt:Vein" => RecognitionType.ptVein,
            "pt:Palm" => RecognitionType.ptPalm,
            "pt:Retina" => RecognitionType.ptRetina,
            "pt:LicensePlate" => RecognitionType.ptLicensePlate,
            "pt:REX" => RecognitionType.ptREX,
            _ => RecognitionType.ptCard
        };
    }

    /// <summary>
    /// Six statuses written as named, Unknown included.
    /// </summary>
    public static string ToXml(RecordingStatus value)
    {
        return value switch
        {
            RecordingStatus.Initiated => "Initiated",
            RecordingStatus.Recording => "Recording",
            RecordingStatus.Stopped => "Stopped",
            RecordingStatus.Removing => "Removing",
            RecordingStatus.Removed => "Removed",
            RecordingStatus.Unknown => "Unknown",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Initiated, so "stopped" in lower case parses as Initiated.
    /// </summary>
    public static RecordingStatus ParseRecordingStatus(string text)
    {
        return text switch
        {
            "Initiated" => RecordingStatus.Initiated,
            "Recording" => RecordingStatus.Recording,
            "Stopped" => RecordingStatus.Stopped,
            "Removing" => RecordingStatus.Removing,
            "Removed" => RecordingStatus.Removed,
            "Unknown" => RecordingStatus.Unknown,
            _ => RecordingStatus.Initiated
        };
    }

    /// <summary>
    /// The single member is written as the full reply-relationship URI string rather than a short
    /// word. Any other value gives null.
    /// </summary>
    public static string ToXml(RelationshipType value)
    {
        return value switch
        {
            RelationshipType.httpwwww3org200508addressingreply => "http://www.w3.org/2005/08/addressing/reply",
            _ => null
        };
    }

    /// <summary>
    /// Both arms return the single member, so any text, null included, parses the same.
    /// </summary>
    public static RelationshipType ParseRelationshipType(string text)
    {
        return text switch
        {
            "http://www.w3.org/2005/08/addressing/reply" => RelationshipType.httpwwww3org200508addressingreply,
            _ => RelationshipType.httpwwww3org200508addressingreply
        };
    }

    /// <summary>
    /// The tokens are lower case, closed and open, as in DigitalIdleState.
    /// </summary>
    public static string ToXml(RelayIdleState value)
    {
        return value switch
        {
            RelayIdleState.closed => "closed",
            RelayIdleState.open => "open",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is closed.
    /// </summary>
    public static RelayIdleState ParseRelayIdleState(string text)
    {
        return text switch
        {
            "closed" => RelayIdleState.closed,
            "open" => RelayIdleState.open,
            _ => RelayIdleState.closed
        };
    }

    /// <summary>
    /// The tokens are lower case: active and inactive.
    /// </summary>
    public static string ToXml(RelayLogicalState value)
    {
        return value switch
        {
            RelayLogicalState.active => "active",
            RelayLogicalState.inactive => "inactive",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is active, so the capitalised "Inactive" parses as active.
    /// </summary>
    public static RelayLogicalState ParseRelayLogicalState(string text)
    {
        return text switch
        {
            "active" => RelayLogicalState.active,
            "inactive" => RelayLogicalState.inactive,
            _ => RelayLogicalState.active
        };
    }

    /// <summary>
    /// Monostable and Bistable are written verbatim.
    /// </summary>
    public static string ToXml(RelayMode value)
    {
        return value switch
        {
            RelayMode.Monostable => "Monostable",
            RelayMode.Bistable => "Bistable",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Monostable.
    /// </summary>
    public static RelayMode ParseRelayMode(string text)
    {
        return text switch
        {
            "Monostable" => RelayMode.Monostable,
            "Bistable" => RelayMode.Bistable,
            _ => RelayMode.Monostable
        };
    }

    /// <summary>
    /// Four modes, with Extended beside OFF, ON and AUTO.
    /// </summary>
    public static string ToXml(ReverseMode value)
    {
        return value switch
        {
            ReverseMode.OFF => "OFF",
            ReverseMode.ON => "ON",
            ReverseMode.AUTO => "AUTO",
            ReverseMode.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is OFF.
    /// </summary>
    public static ReverseMode ParseReverseMode(string text)
    {
        return text switch
        {
            "OFF" => ReverseMode.OFF,
            "ON" => ReverseMode.ON,
            "AUTO" => ReverseMode.AUTO,
            "Extended" => ReverseMode.Extended,
            _ => ReverseMode.OFF
        };
    }

    /// <summary>
    /// OFF, ON and AUTO in upper case.
    /// </summary>
    public static string ToXml(RotateMode value)
    {
        return value switch
        {
            RotateMode.OFF => "OFF",
            RotateMode.ON => "ON",
            RotateMode.AUTO => "AUTO",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is OFF, so "auto" in lower case parses as OFF.
    /// </summary>
    public static RotateMode ParseRotateMode(string text)
    {
        return text switch
        {
            "OFF" => RotateMode.OFF,
            "ON" => RotateMode.ON,
            "AUTO" => RotateMode.AUTO,
            _ => RotateMode.OFF
        };
    }

    /// <summary>
    /// MANUAL is listed first and AUTO second.
    /// </summary>
    public static string ToXml(SceneOrientationMode value)
    {
        return value switch
        {
            SceneOrientationMode.MANUAL => "MANUAL",
            SceneOrientationMode.AUTO => "AUTO",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is MANUAL, unlike the exposure, focus and white-balance parsers here, which
    /// fall back to AUTO.
    /// </summary>
    public static SceneOrientationMode ParseSceneOrientationMode(string text)
    {
        return text switch
        {
            "MANUAL" => SceneOrientationMode.MANUAL,
            "AUTO" => SceneOrientationMode.AUTO,
            _ => SceneOrientationMode.MANUAL
        };
    }

    /// <summary>
    /// Below, Horizon and Above are written as named.
    /// </summary>
    public static string ToXml(SceneOrientationOption value)
    {
        return value switch
        {
            SceneOrientationOption.Below => "Below",
            SceneOrientationOption.Horizon => "Horizon",
            SceneOrientationOption.Above => "Above",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Below.
    /// </summary>
    public static SceneOrientationOption ParseSceneOrientationOption(string text)
    {
        return text switch
        {
            "Below" => SceneOrientationOption.Below,
            "Horizon" => SceneOrientationOption.Horizon,
            "Above" => SceneOrientationOption.Above,
            _ => SceneOrientationOption.Below
        };
    }

    /// <summary>
    /// Fixed and Configurable are written verbatim.
    /// </summary>
    public static string ToXml(ScopeDefinition value)
    {
        return value switch
        {
            ScopeDefinition.Fixed => "Fixed",
            ScopeDefinition.Configurable => "Configurable",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Fixed, so "configurable" in lower case parses as Fixed.
    /// </summary>
    public static ScopeDefinition ParseScopeDefinition(string text)
    {
        return text switch
        {
            "Fixed" => ScopeDefinition.Fixed,
            "Configurable" => ScopeDefinition.Configurable,
            _ => ScopeDefinition.Fixed
        };
    }

    /// <summary>
    /// Four states, with Unknown as an explicit token.
    /// </summary>
    public static string ToXml(SearchState value)
    {
        return value switch
        {
            SearchState.Queued => "Queued",
            SearchState.Searching => "Searching",
            SearchState.Completed => "Completed",
            SearchState.Unknown => "Unknown",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Queued, not Unknown.
    /// </summary>
    public static SearchState ParseSearchState(string text)
    {
        return text switch
        {
            "Queued" => SearchState.Queued,
            "Searching" => SearchState.Searching,
            "Completed" => SearchState.Completed,
            "Unknown" => SearchState.Unknown,
            _ => SearchState.Queued
        };
    }

    /// <summary>
    /// Manual and NTP, the latter in upper case.
    /// </summary>
    public static string ToXml(SetDateTimeType value)
    {
        return value switch
        {
            SetDateTimeType.Manual => "Manual",
            SetDateTimeType.NTP => "NTP",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Manual, so "ntp" in lower case parses as Manual.
    /// </summary>
    public static SetDateTimeType ParseSetDateTimeType(string text)
    {
        return text switch
        {
            "Manual" => SetDateTimeType.Manual,
            "NTP" => SetDateTimeType.NTP,
            _ => SetDateTimeType.Manual
        };
    }

    /// <summary>
    /// Six shoe categories, Other included.
    /// </summary>
    public static string ToXml(ShoesCategory value)
    {
        return value switch
        {
            ShoesCategory.Boots => "Boots",
            ShoesCategory.LeatherShoes => "LeatherShoes",
            ShoesCategory.Sneakers => "Sneakers",
            ShoesCategory.Sandal => "Sandal",
            ShoesCategory.Slipper => "Slipper",
            ShoesCategory.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Boots.
    /// </summary>
    public static ShoesCategory ParseShoesCategory(string text)
    {
        return text switch
        {
            "Boots" => ShoesCategory.Boots,
            "LeatherShoes" => ShoesCategory.LeatherShoes,
            "Sneakers" => ShoesCategory.Sneakers,
            "Sandal" => ShoesCategory.Sandal,
            "Slipper" => ShoesCategory.Slipper,
            "Other" => ShoesCategory.Other,
            _ => ShoesCategory.Boots
        };
    }

    /// <summary>
    /// Four values written under their member names.
    /// </summary>
    public static string ToXml(Smoking value)
    {
        return value switch
        {
            Smoking.NoSmoking => "NoSmoking",
            Smoking.Cigar => "Cigar",
            Smoking.ElectronicCigarettes => "ElectronicCigarettes",
            Smoking.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is NoSmoking.
    /// </summary>
    public static Smoking ParseSmoking(string text)
    {
        return text switch
        {
            "NoSmoking" => Smoking.NoSmoking,
            "Cigar" => Smoking.Cigar,
            "ElectronicCigarettes" => Smoking.ElectronicCigarettes,
            "Other" => Smoking.Other,
            _ => Smoking.NoSmoking
        };
    }

    /// <summary>
    /// The underscored algorithm names are kept as tokens, e.g. AEAD_AES_256_GCM writes
    /// "AEAD_AES_256_GCM".
    /// </summary>
    public static string ToXml(SrtpSecurityAlgorithms value)
    {
        return value switch
        {
            SrtpSecurityAlgorithms.NONE => "NONE",
            SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80 => "AES_CM_128_HMAC_SHA1_80",
            SrtpSecurityAlgorithms.AEAD_AES_128_GCM => "AEAD_AES_128_GCM",
            SrtpSecurityAlgorithms.AEAD_AES_256_GCM => "AEAD_AES_256_GCM",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is NONE, so a lower-case name such as "aead_aes_128_gcm" parses as NONE.
    /// </summary>
    public static SrtpSecurityAlgorithms ParseSrtpSecurityAlgorithms(string text)
    {
        return text switch
        {
            "NONE" => SrtpSecurityAlgorithms.NONE,
            "AES_CM_128_HMAC_SHA1_80" => SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80,
            "AEAD_AES_128_GCM" => SrtpSecurityAlgorithms.AEAD_AES_128_GCM,
            "AEAD_AES_256_GCM" => SrtpSecurityAlgorithms.AEAD_AES_256_GCM,
            _ => SrtpSecurityAlgorithms.NONE
        };
    }

    /// <summary>
    /// External, Local and Both are written as named.
    /// </summary>
    public static string ToXml(StorageStrategy value)
    {
        return value switch
        {
            StorageStrategy.External => "External",
            StorageStrategy.Local => "Local",
            StorageStrategy.Both => "Both",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is External.
    /// </summary>
    public static StorageStrategy ParseStorageStrategy(string text)
    {
        return text switch
        {
            "External" => StorageStrategy.External,
            "Local" => StorageStrategy.Local,
            "Both" => StorageStrategy.Both,
            _ => StorageStrategy.External
        };
    }

    /// <summary>
    /// Tokens insert a hyphen after RTP, e.g. RTPUnicast writes "RTP-Unicast".
    /// </summary>
    public static string ToXml(StreamType value)
    {
        return value switch
        {
            StreamType.RTPUnicast => "RTP-Unicast",
            StreamType.RTPMulticast => "RTP-Multicast",
            _ => null
        };
    }

    /// <summary>
    /// The hyphen is required: "RTPMulticast" misses its arm and returns RTPUnicast.
    /// </summary>
    public static StreamType ParseStreamType(string text)
    {
        return text switch
        {
            "RTP-Unicast" => StreamType.RTPUnicast,
            "RTP-Multicast" => StreamType.RTPMulticast,
            _ => StreamType.RTPUnicast
        };
    }

    /// <summary>
    /// System and Access are written verbatim.
    /// </summary>
    public static string ToXml(SystemLogType value)
    {
        return value switch
        {
            SystemLogType.System => "System",
            SystemLogType.Access => "Access",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is System.
    /// </summary>
    public static SystemLogType ParseSystemLogType(string text)
    {
        return text switch
        {
            "System" => SystemLogType.System,
            "Access" => SystemLogType.Access,
            _ => SystemLogType.System
        };
    }

    /// <summary>
    /// MP4 and CMAF in upper case.
    /// </summary>
    public static string ToXml(TargetFormat value)
    {
        return value switch
        {
            TargetFormat.MP4 => "MP4",
            TargetFormat.CMAF => "CMAF",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is MP4, so "cmaf" in lower case parses as MP4.
    /// </summary>
    public static TargetFormat ParseTargetFormat(string text)
    {
        return text switch
        {
            "MP4" => TargetFormat.MP4,
            "CMAF" => TargetFormat.CMAF,
            _ => TargetFormat.MP4
        };
    }

    /// <summary>
    /// OFF, ON and AUTO.
    /// </summary>
    public static string ToXml(ToneCompensationMode value)
    {
        return value switch
        {
            ToneCompensationMode.OFF => "OFF",
            ToneCompensationMode.ON => "ON",
            ToneCompensationMode.AUTO => "AUTO",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is OFF.
    /// </summary>
    public static ToneCompensationMode ParseToneCompensationMode(string text)
    {
        return text switch
        {
            "OFF" => ToneCompensationMode.OFF,
            "ON" => ToneCompensationMode.ON,
            "AUTO" => ToneCompensationMode.AUTO,
            _ => ToneCompensationMode.OFF
        };
    }

    /// <summary>
    /// Four categories, Other included.
    /// </summary>
    public static string ToXml(TopsCategory value)
    {
        return value switch
        {
            TopsCategory.LongSleeve => "LongSleeve",
            TopsCategory.ShortSleeve => "ShortSleeve",
            TopsCategory.Sleeveless => "Sleeveless",
            TopsCategory.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is LongSleeve, so "Long Sleeve" with a space parses the same as the exact
    /// token.
    /// </summary>
    public static TopsCategory ParseTopsCategory(string text)
    {
        return text switch
        {
            "LongSleeve" => TopsCategory.LongSleeve,
            "ShortSleeve" => TopsCategory.ShortSleeve,
            "Sleeveless" => TopsCategory.Sleeveless,
            "Other" => TopsCategory.Other,
            _ => TopsCategory.LongSleeve
        };
    }

    /// <summary>
    /// Nine styles, with SafetyVest and Vest as distinct tokens.
    /// </summary>
    public static string ToXml(TopsStyle value)
    {
        return value switch
        {
            TopsStyle.Tailor => "Tailor",
            TopsStyle.Jacket => "Jacket",
            TopsStyle.Shirt => "Shirt",
            TopsStyle.Sweater => "Sweater",
            TopsStyle.Overcoat => "Overcoat",
            TopsStyle.Dress => "Dress",
            TopsStyle.Vest => "Vest",
            TopsStyle.SafetyVest => "SafetyVest",
            TopsStyle.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Tailor; "Safety Vest" with a space parses as Tailor, not SafetyVest.
    /// </summary>
    public static TopsStyle ParseTopsStyle(string text)
    {
        return text switch
        {
            "Tailor" => TopsStyle.Tailor,
            "Jacket" => TopsStyle.Jacket,
            "Shirt" => TopsStyle.Shirt,
            "Sweater" => TopsStyle.Sweater,
            "Overcoat" => TopsStyle.Overcoat,
            "Dress" => TopsStyle.Dress,
            "Vest" => TopsStyle.Vest,
            "SafetyVest" => TopsStyle.SafetyVest,
            "Other" => TopsStyle.Other,
            _ => TopsStyle.Tailor
        };
    }

    /// <summary>
    /// Four track types, Extended included.
    /// </summary>
    public static string ToXml(TrackType value)
    {
        return value switch
        {
            TrackType.Video => "Video",
            TrackType.Audio => "Audio",
            TrackType.Metadata => "Metadata",
            TrackType.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Video.
    /// </summary>
    public static TrackType ParseTrackType(string text)
    {
        return text switch
        {
            "Video" => TrackType.Video,
            "Audio" => TrackType.Audio,
            "Metadata" => TrackType.Metadata,
            "Extended" => TrackType.Extended,
            _ => TrackType.Video
        };
    }

    /// <summary>
    /// UDP, TCP, RTSP and HTTP in upper case.
    /// </summary>
    public static string ToXml(TransportProtocol value)
    {
        return value switch
        {
            TransportProtocol.UDP => "UDP",
            TransportProtocol.TCP => "TCP",
            TransportProtocol.RTSP => "RTSP",
            TransportProtocol.HTTP => "HTTP",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is UDP, so "tcp" in lower case parses as UDP.
    /// </summary>
    public static TransportProtocol ParseTransportProtocol(string text)
    {
        return text switch
        {
            "UDP" => TransportProtocol.UDP,
            "TCP" => TransportProtocol.TCP,
            "RTSP" => TransportProtocol.RTSP,
            "HTTP" => TransportProtocol.HTTP,
            _ => TransportProtocol.UDP
        };
    }

    /// <summary>
    /// Five levels written under their member names, Extended included.
    /// </summary>
    public static string ToXml(UserLevel value)
    {
        return value switch
        {
            UserLevel.Administrator => "Administrator",
            UserLevel.Operator => "Operator",
            UserLevel.User => "User",
            UserLevel.Anonymous => "Anonymous",
            UserLevel.Extended => "Extended",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Administrator, the same member the exact token "Administrator" gives, so
    /// "user" in lower case parses as Administrator.
    /// </summary>
    public static UserLevel ParseUserLevel(string text)
    {
        return text switch
        {
            "Administrator" => UserLevel.Administrator,
            "Operator" => UserLevel.Operator,
            "User" => UserLevel.User,
            "Anonymous" => UserLevel.Anonymous,
            "Extended" => UserLevel.Extended,
            _ => UserLevel.Administrator
        };
    }

    /// <summary>
    /// ByLeftHand, ByRightHand and Other are written verbatim.
    /// </summary>
    public static string ToXml(UsingMobile value)
    {
        return value switch
        {
            UsingMobile.ByLeftHand => "ByLeftHand",
            UsingMobile.ByRightHand => "ByRightHand",
            UsingMobile.Other => "Other",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is ByLeftHand.
    /// </summary>
    public static UsingMobile ParseUsingMobile(string text)
    {
        return text switch
        {
            "ByLeftHand" => UsingMobile.ByLeftHand,
            "ByRightHand" => UsingMobile.ByRightHand,
            "Other" => UsingMobile.Other,
            _ => UsingMobile.ByLeftHand
        };
    }

    /// <summary>
    /// Five vehicle types written as named.
    /// </summary>
    public static string ToXml(VehicleType value)
    {
        return value switch
        {
            VehicleType.Bus => "Bus",
            VehicleType.Car => "Car",
            VehicleType.Truck => "Truck",
            VehicleType.Bicycle => "Bicycle",
            VehicleType.Motorcycle => "Motorcycle",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Bus, so "car" in lower case parses as Bus.
    /// </summary>
    public static VehicleType ParseVehicleType(string text)
    {
        return text switch
        {
            "Bus" => VehicleType.Bus,
            "Car" => VehicleType.Car,
            "Truck" => VehicleType.Truck,
            "Bicycle" => VehicleType.Bicycle,
            "Motorcycle" => VehicleType.Motorcycle,
            _ => VehicleType.Bus
        };
    }

    /// <summary>
    /// Seven codecs, each written under its member name.
    /// </summary>
    public static string ToXml(VideoEncoding value)
    {
        return value switch
        {
            VideoEncoding.JPEG => "JPEG",
            VideoEncoding.MPEG4 => "MPEG4",
            VideoEncoding.H264 => "H264",
            VideoEncoding.H265 => "H265",
            VideoEncoding.AV1 => "AV1",
            VideoEncoding.H266 => "H266",
            VideoEncoding.AV2 => "AV2",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is JPEG, so "h265" in lower case parses as JPEG.
    /// </summary>
    public static VideoEncoding ParseVideoEncoding(string text)
    {
        return text switch
        {
            "JPEG" => VideoEncoding.JPEG,
            "MPEG4" => VideoEncoding.MPEG4,
            "H264" => VideoEncoding.H264,
            "H265" => VideoEncoding.H265,
            "AV1" => VideoEncoding.AV1,
            "H266" => VideoEncoding.H266,
            "AV2" => VideoEncoding.AV2,
            _ => VideoEncoding.JPEG
        };
    }

    /// <summary>
    /// MPV4ES writes the hyphenated "MPV4-ES", and the other three keep their names.
    /// </summary>
    public static string ToXml(VideoEncodingMimeNames value)
    {
        return value switch
        {
            VideoEncodingMimeNames.JPEG => "JPEG",
            VideoEncodingMimeNames.MPV4ES => "MPV4-ES",
            VideoEncodingMimeNames.H264 => "H264",
            VideoEncodingMimeNames.H265 => "H265",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is JPEG; "MPV4ES" without the hyphen parses as JPEG.
    /// </summary>
    public static VideoEncodingMimeNames ParseVideoEncodingMimeNames(string text)
    {
        return text switch
        {
            "JPEG" => VideoEncodingMimeNames.JPEG,
            "MPV4-ES" => VideoEncodingMimeNames.MPV4ES,
            "H264" => VideoEncodingMimeNames.H264,
            "H265" => VideoEncodingMimeNames.H265,
            _ => VideoEncodingMimeNames.JPEG
        };
    }

    /// <summary>
    /// Seven profiles, with Main and Main10 as separate tokens.
    /// </summary>
    public static string ToXml(VideoEncodingProfiles value)
    {
        return value switch
        {
            VideoEncodingProfiles.Simple => "Simple",
            VideoEncodingProfiles.AdvancedSimple => "AdvancedSimple",
            VideoEncodingProfiles.Baseline => "Baseline",
            VideoEncodingProfiles.Main => "Main",
            VideoEncodingProfiles.Main10 => "Main10",
            VideoEncodingProfiles.Extended => "Extended",
            VideoEncodingProfiles.High => "High",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Simple, so "main10" in lower case parses as Simple.
    /// </summary>
    public static VideoEncodingProfiles ParseVideoEncodingProfiles(string text)
    {
        return text switch
        {
            "Simple" => VideoEncodingProfiles.Simple,
            "AdvancedSimple" => VideoEncodingProfiles.AdvancedSimple,
            "Baseline" => VideoEncodingProfiles.Baseline,
            "Main" => VideoEncodingProfiles.Main,
            "Main10" => VideoEncodingProfiles.Main10,
            "Extended" => VideoEncodingProfiles.Extended,
            "High" => VideoEncodingProfiles.High,
            _ => VideoEncodingProfiles.Simple
        };
    }

    /// <summary>
    /// Each token carries a literal "tt:" prefix, e.g. ttFisheye writes "tt:Fisheye" and
    /// tt360Panorama writes "tt:360Panorama".
    /// </summary>
    public static string ToXml(ViewModes value)
    {
        return value switch
        {
            ViewModes.ttFisheye => "tt:Fisheye",
            ViewModes.tt360Panorama => "tt:360Panorama",
            ViewModes.tt180Panorama => "tt:180Panorama",
            ViewModes.ttQuad => "tt:Quad",
            ViewModes.ttOriginal => "tt:Original",
            ViewModes.ttLeftHalf => "tt:LeftHalf",
            ViewModes.ttRightHalf => "tt:RightHalf",
            ViewModes.ttDewarp => "tt:Dewarp",
            _ => null
        };
    }

    /// <summary>
    /// The prefix is part of the match: a bare "Dewarp" misses and returns ttFisheye.
    /// </summary>
    public static ViewModes ParseViewModes(string text)
    {
        return text switch
        {
            "tt:Fisheye" => ViewModes.ttFisheye,
            "tt:360Panorama" => ViewModes.tt360Panorama,
            "tt:180Panorama" => ViewModes.tt180Panorama,
            "tt:Quad" => ViewModes.ttQuad,
            "tt:Original" => ViewModes.ttOriginal,
            "tt:LeftHalf" => ViewModes.ttLeftHalf,
            "tt:RightHalf" => ViewModes.ttRightHalf,
            "tt:Dewarp" => ViewModes.ttDewarp,
            _ => ViewModes.ttFisheye
        };
    }

    /// <summary>
    /// Four categories written under their member names.
    /// </summary>
    public static string ToXml(WeaponCategory value)
    {
        return value switch
        {
            WeaponCategory.Knife => "Knife",
            WeaponCategory.Rifle => "Rifle",
            WeaponCategory.Pistol => "Pistol",
            WeaponCategory.Revolver => "Revolver",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is Knife.
    /// </summary>
    public static WeaponCategory ParseWeaponCategory(string text)
    {
        return text switch
        {
            "Knife" => WeaponCategory.Knife,
            "Rifle" => WeaponCategory.Rifle,
            "Pistol" => WeaponCategory.Pistol,
            "Revolver" => WeaponCategory.Revolver,
            _ => WeaponCategory.Knife
        };
    }

    /// <summary>
    /// InHolster, InHand and Aiming.
    /// </summary>
    public static string ToXml(WeaponPose value)
    {
        return value switch
        {
            WeaponPose.InHolster => "InHolster",
            WeaponPose.InHand => "InHand",
            WeaponPose.Aiming => "Aiming",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is InHolster, so "aiming" in lower case parses as InHolster.
    /// </summary>
    public static WeaponPose ParseWeaponPose(string text)
    {
        return text switch
        {
            "InHolster" => WeaponPose.InHolster,
            "InHand" => WeaponPose.InHand,
            "Aiming" => WeaponPose.Aiming,
            _ => WeaponPose.InHolster
        };
    }

    /// <summary>
    /// AUTO and MANUAL in upper case.
    /// </summary>
    public static string ToXml(WhiteBalanceMode value)
    {
        return value switch
        {
            WhiteBalanceMode.AUTO => "AUTO",
            WhiteBalanceMode.MANUAL => "MANUAL",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is AUTO.
    /// </summary>
    public static WhiteBalanceMode ParseWhiteBalanceMode(string text)
    {
        return text switch
        {
            "AUTO" => WhiteBalanceMode.AUTO,
            "MANUAL" => WhiteBalanceMode.MANUAL,
            _ => WhiteBalanceMode.AUTO
        };
    }

    /// <summary>
    /// OFF and ON in upper case.
    /// </summary>
    public static string ToXml(WideDynamicMode value)
    {
        return value switch
        {
            WideDynamicMode.OFF => "OFF",
            WideDynamicMode.ON => "ON",
            _ => null
        };
    }

    /// <summary>
    /// The fallback is OFF, so "On" in mixed case parses as OFF.
    /// </summary>
    public static WideDynamicMode ParseWideDynamicMode(string text)
    {
        return text switch
        {
            "OFF" => WideDynamicMode.OFF,
            "ON" => WideDynamicMode.ON,
            _ => WideDynamicMode.OFF
        };
    }

    /// <summary>
    /// Writes each SOAP fault code with a literal "tns:" prefix, e.g. tnsSender gives "tns:Sender".
    /// ToQName below gives it as a separate local name and namespace.
    /// </summary>
    public static string ToXml(faultcodeEnum value)
    {
        return value switch
        {
            faultcodeEnum.tnsDataEncodingUnknown => "tns:DataEncodingUnknown",
            faultcodeEnum.tnsMustUnderstand => "tns:MustUnderstand",
            faultcodeEnum.tnsReceiver => "tns:Receiver",
            faultcodeEnum.tnsSender => "tns:Sender",
            faultcodeEnum.tnsVersionMismatch => "tns:VersionMismatch",
            _ => null
        };
    }

    /// <summary>
    /// Matching is on the whole prefixed string, so "Sender" alone, or with a prefix other than
    /// "tns:", returns tnsDataEncodingUnknown.
    /// </summary>
    public static faultcodeEnum ParsefaultcodeEnum(string text)
    {
        return text switch
        {
            "tns:DataEncodingUnknown" => faultcodeEnum.tnsDataEncodingUnknown,
            "tns:MustUnderstand" => faultcodeEnum.tnsMustUnderstand,
            "tns:Receiver" => faultcodeEnum.tnsReceiver,
            "tns:Sender" => faultcodeEnum.tnsSender,
            "tns:VersionMismatch" => faultcodeEnum.tnsVersionMismatch,
            _ => faultcodeEnum.tnsDataEncodingUnknown
        };
    }

    /// <summary>
    /// Builds a new XmlQualifiedName on each call, with the unprefixed code as local name and the
    /// SOAP envelope namespace string shared by all five arms. Unmapped values give null.
    /// </summary>
    public static System.Xml.XmlQualifiedName ToQName(faultcodeEnum value)
    {
        return value switch
        {
            faultcodeEnum.tnsDataEncodingUnknown => new System.Xml.XmlQualifiedName("DataEncodingUnknown", "http://www.w3.org/2003/05/soap-envelope"),
            faultcodeEnum.tnsMustUnderstand => new System.Xml.XmlQualifiedName("MustUnderstand", "http://www.w3.org/2003/05/soap-envelope"),
            faultcodeEnum.tnsReceiver => new System.Xml.XmlQualifiedName("Receiver", "http://www.w3.org/2003/05/soap-envelope"),
            faultcodeEnum.tnsSender => new System.Xml.XmlQualifiedName("Sender", "http://www.w3.org/2003/05/soap-envelope"),
            faultcodeEnum.tnsVersionMismatch => new System.Xml.XmlQualifiedName("VersionMismatch", "http://www.w3.org/2003/05/soap-envelope"),
            _ => null
        };
    }

    /// <summary>
    /// The inverse of ToQName: a match needs both the local name and the envelope namespace, so
    /// "Receiver" in any other namespace falls through to the default.
    /// </summary>
    public static faultcodeEnum ParsefaultcodeEnum(System.Xml.XmlQualifiedName name)
    {
        // Null returns the default member instead of throwing, so null and tnsDataEncodingUnknown
        // give the same result.
        if (name == null)
        {
            return faultcodeEnum.tnsDataEncodingUnknown;
        }
        // The checks run in order and stop at the first hit. The five local names all differ, so
        // the order cannot change which member is returned.
        if (name.Name == "DataEncodingUnknown" && name.Namespace == "http://www.w3.org/2003/05/soap-envelope")
        {
            return faultcodeEnum.tnsDataEncodingUnknown;
        }
        if (name.Name == "MustUnderstand" && name.Namespace == "http://www.w3.org/2003/05/soap-envelope")
        {
            return faultcodeEnum.tnsMustUnderstand;
        }
        if (name.Name == "Receiver" && name.Namespace == "http://www.w3.org/2003/05/soap-envelope")
        {
            return faultcodeEnum.tnsReceiver;
        }
        if (name.Name == "Sender" && name.Namespace == "http://www.w3.org/2003/05/soap-envelope")
        {
            return faultcodeEnum.tnsSender;
        }
        if (name.Name == "VersionMismatch" && name.Namespace == "http://www.w3.org/2003/05/soap-envelope")
        {
            return faultcodeEnum.tnsVersionMismatch;
        }
        // Reached on a wrong namespace or an unlisted local name. For example, "Sender" with an
        // empty namespace ends here as tnsDataEncodingUnknown.
        return faultcodeEnum.tnsDataEncodingUnknown;
    }
}
