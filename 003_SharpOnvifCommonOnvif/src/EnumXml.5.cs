using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// XML string ↔ enum conversion helpers.
/// </summary>
public static partial class EnumXml
{
    /// <summary>
    /// The enumeration RelayMode — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfRelayMode()
    {
        // The null check skips EnsureInitialized once the field is set. Under a race
        // EnsureInitialized may run the factory more than once, but only one array is stored, and
        // every later call returns that same instance. The factory is static, so it captures
        // nothing and allocates no closure.
        return s_valuesOfRelayMode
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfRelayMode, static () => new XmlEnumValue[] { new XmlEnumValue(RelayMode.Monostable, "Monostable", nameof(RelayMode.Monostable)), new XmlEnumValue(RelayMode.Bistable, "Bistable", nameof(RelayMode.Bistable)) });
    }

    /// <summary>
    /// Converts ReverseMode enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(ReverseMode value)
    {
        // nameof ties the XML text to the member name. Renaming a member changes the text written
        // here and the text Parse accepts, but not the string literal beside it in
        // ValuesOfReverseMode.
        switch (value) {
            case ReverseMode.OFF:return nameof(ReverseMode.OFF);
            case ReverseMode.ON:return nameof(ReverseMode.ON);
            case ReverseMode.AUTO:return nameof(ReverseMode.AUTO);
            case ReverseMode.Extended:return nameof(ReverseMode.Extended);
            // Only the four named members map to text. A value cast from an integer that matches
            // none of them, such as (ReverseMode)99, returns null, so callers must handle a null
            // result before writing it.
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a ReverseMode enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static ReverseMode ParseReverseMode(string text)
    {
        // A switch on a string compares ordinally and is case-sensitive: "ON" gives ON, but "on"
        // or "On" falls to the default. A null argument matches no constant case and also reaches
        // the default instead of throwing.
        switch (text) {
            case nameof(ReverseMode.OFF):return ReverseMode.OFF;
            case nameof(ReverseMode.ON):return ReverseMode.ON;
            case nameof(ReverseMode.AUTO):return ReverseMode.AUTO;
            case nameof(ReverseMode.Extended):return ReverseMode.Extended;
            // The fallback is the first member, so a missing element and the literal text "OFF"
            // give the same result, and a caller cannot tell them apart. For named members
            // ParseReverseMode(ToXml(v)) == v; the reverse round trip does not hold for
            // unrecognised text.
            default:return ReverseMode.OFF;
        }
    }

    /// <summary>
    /// The enumeration ReverseMode — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfReverseMode()
    {
        // Entries follow declaration order, so element 0 is the value ParseReverseMode falls back
        // to. Keep that first element and the default case in step when reordering.
        return s_valuesOfReverseMode
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfReverseMode, static () => new XmlEnumValue[] { new XmlEnumValue(ReverseMode.OFF, "OFF", nameof(ReverseMode.OFF)), new XmlEnumValue(ReverseMode.ON, "ON", nameof(ReverseMode.ON)), new XmlEnumValue(ReverseMode.AUTO, "AUTO", nameof(ReverseMode.AUTO)), new XmlEnumValue(ReverseMode.Extended, "Extended", nameof(ReverseMode.Extended)) });
    }

    /// <summary>
    /// Converts RotateMode enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(RotateMode value)
    {
        // Only OFF, ON and AUTO map to text; any other numeric value returns null.
        switch (value) {
            case RotateMode.OFF:return nameof(RotateMode.OFF);
            case RotateMode.ON:return nameof(RotateMode.ON);
            case RotateMode.AUTO:return nameof(RotateMode.AUTO);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a RotateMode enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static RotateMode ParseRotateMode(string text)
    {
        // Ordinal, case-sensitive match. Unrecognised or null text gives OFF, the same as element
        // 0 of ValuesOfRotateMode.
        switch (text) {
            case nameof(RotateMode.OFF):return RotateMode.OFF;
            case nameof(RotateMode.ON):return RotateMode.ON;
            case nameof(RotateMode.AUTO):return RotateMode.AUTO;
            default:return RotateMode.OFF;
        }
    }

    /// <summary>
    /// The enumeration RotateMode — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfRotateMode()
    {
        return s_valuesOfRotateMode
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfRotateMode, static () => new XmlEnumValue[] { new XmlEnumValue(RotateMode.OFF, "OFF", nameof(RotateMode.OFF)), new XmlEnumValue(RotateMode.ON, "ON", nameof(RotateMode.ON)), new XmlEnumValue(RotateMode.AUTO, "AUTO", nameof(RotateMode.AUTO)) });
    }

    /// <summary>
    /// Converts SceneOrientationMode enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(SceneOrientationMode value)
    {
        // The texts are upper case as declared, "MANUAL" and "AUTO". Any other numeric value
        // returns null.
        switch (value) {
            case SceneOrientationMode.MANUAL:return nameof(SceneOrientationMode.MANUAL);
            case SceneOrientationMode.AUTO:return nameof(SceneOrientationMode.AUTO);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a SceneOrientationMode enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static SceneOrientationMode ParseSceneOrientationMode(string text)
    {
        // "Auto" in mixed case does not match and falls to MANUAL, the first declared value.
        switch (text) {
            case nameof(SceneOrientationMode.MANUAL):return SceneOrientationMode.MANUAL;
            case nameof(SceneOrientationMode.AUTO):return SceneOrientationMode.AUTO;
            default:return SceneOrientationMode.MANUAL;
        }
    }

    /// <summary>
    /// The enumeration SceneOrientationMode — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSceneOrientationMode()
    {
        return s_valuesOfSceneOrientationMode
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSceneOrientationMode, static () => new XmlEnumValue[] { new XmlEnumValue(SceneOrientationMode.MANUAL, "MANUAL", nameof(SceneOrientationMode.MANUAL)), new XmlEnumValue(SceneOrientationMode.AUTO, "AUTO", nameof(SceneOrientationMode.AUTO)) });
    }

    /// <summary>
    /// Converts SceneOrientationOption enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(SceneOrientationOption value)
    {
        // Only Below, Horizon and Above map to text; any other numeric value returns null.
        switch (value) {
            case SceneOrientationOption.Below:return nameof(SceneOrientationOption.Below);
            case SceneOrientationOption.Horizon:return nameof(SceneOrientationOption.Horizon);
            case SceneOrientationOption.Above:return nameof(SceneOrientationOption.Above);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a SceneOrientationOption enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static SceneOrientationOption ParseSceneOrientationOption(string text)
    {
        // Unrecognised or null text gives Below, which is also element 0 of
        // ValuesOfSceneOrientationOption.
        switch (text) {
            case nameof(SceneOrientationOption.Below):return SceneOrientationOption.Below;
            case nameof(SceneOrientationOption.Horizon):return SceneOrientationOption.Horizon;
            case nameof(SceneOrientationOption.Above):return SceneOrientationOption.Above;
            default:return SceneOrientationOption.Below;
        }
    }

    /// <summary>
    /// The enumeration SceneOrientationOption — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSceneOrientationOption()
    {
        return s_valuesOfSceneOrientationOption
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSceneOrientationOption, static () => new XmlEnumValue[] { new XmlEnumValue(SceneOrientationOption.Below, "Below", nameof(SceneOrientationOption.Below)), new XmlEnumValue(SceneOrientationOption.Horizon, "Horizon", nameof(SceneOrientationOption.Horizon)), new XmlEnumValue(SceneOrientationOption.Above, "Above", nameof(SceneOrientationOption.Above)) });
    }

    /// <summary>
    /// Converts ScopeDefinition enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(ScopeDefinition value)
    {
        // Only Fixed and Configurable map to text; any other numeric value returns null.
        switch (value) {
            case ScopeDefinition.Fixed:return nameof(ScopeDefinition.Fixed);
            case ScopeDefinition.Configurable:return nameof(ScopeDefinition.Configurable);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a ScopeDefinition enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static ScopeDefinition ParseScopeDefinition(string text)
    {
        // Unrecognised or null text gives Fixed, so a missing value reads the same as an explicit
        // "Fixed".
        switch (text) {
            case nameof(ScopeDefinition.Fixed):return ScopeDefinition.Fixed;
            case nameof(ScopeDefinition.Configurable):return ScopeDefinition.Configurable;
            default:return ScopeDefinition.Fixed;
        }
    }

    /// <summary>
    /// The enumeration ScopeDefinition — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfScopeDefinition()
    {
        return s_valuesOfScopeDefinition
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfScopeDefinition, static () => new XmlEnumValue[] { new XmlEnumValue(ScopeDefinition.Fixed, "Fixed", nameof(ScopeDefinition.Fixed)), new XmlEnumValue(ScopeDefinition.Configurable, "Configurable", nameof(ScopeDefinition.Configurable)) });
    }

    /// <summary>
    /// Converts SearchState enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(SearchState value)
    {
        // Unknown is a named member here and is written as the text "Unknown", not as null.
        switch (value) {
            case SearchState.Queued:return nameof(SearchState.Queued);
            case SearchState.Searching:return nameof(SearchState.Searching);
            case SearchState.Completed:return nameof(SearchState.Completed);
            case SearchState.Unknown:return nameof(SearchState.Unknown);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a SearchState enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static SearchState ParseSearchState(string text)
    {
        // Only the exact text "Unknown" yields SearchState.Unknown. Any other unrecognised text,
        // including null, yields Queued, the first declared value.
        switch (text) {
            case nameof(SearchState.Queued):return SearchState.Queued;
            case nameof(SearchState.Searching):return SearchState.Searching;
            case nameof(SearchState.Completed):return SearchState.Completed;
            case nameof(SearchState.Unknown):return SearchState.Unknown;
            default:return SearchState.Queued;
        }
    }

    /// <summary>
    /// The enumeration SearchState — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSearchState()
    {
        // Element 0 is Queued, matching the default case in ParseSearchState.
        return s_valuesOfSearchState
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSearchState, static () => new XmlEnumValue[] { new XmlEnumValue(SearchState.Queued, "Queued", nameof(SearchState.Queued)), new XmlEnumValue(SearchState.Searching, "Searching", nameof(SearchState.Searching)), new XmlEnumValue(SearchState.Completed, "Completed", nameof(SearchState.Completed)), new XmlEnumValue(SearchState.Unknown, "Unknown", nameof(SearchState.Unknown)) });
    }

    /// <summary>
    /// Converts SetDateTimeType enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(SetDateTimeType value)
    {
        // "NTP" is written upper case exactly as the member name reads.
        switch (value) {
            case SetDateTimeType.Manual:return nameof(SetDateTimeType.Manual);
            case SetDateTimeType.NTP:return nameof(SetDateTimeType.NTP);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a SetDateTimeType enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static SetDateTimeType ParseSetDateTimeType(string text)
    {
        // The match is case-sensitive, so "Ntp" or "ntp" falls to Manual.
        switch (text) {
            case nameof(SetDateTimeType.Manual):return SetDateTimeType.Manual;
            case nameof(SetDateTimeType.NTP):return SetDateTimeType.NTP;
            default:return SetDateTimeType.Manual;
        }
    }

    /// <summary>
    /// The enumeration SetDateTimeType — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSetDateTimeType()
    {
        return s_valuesOfSetDateTimeType
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSetDateTimeType, static () => new XmlEnumValue[] { new XmlEnumValue(SetDateTimeType.Manual, "Manual", nameof(SetDateTimeType.Manual)), new XmlEnumValue(SetDateTimeType.NTP, "NTP", nameof(SetDateTimeType.NTP)) });
    }

    /// <summary>
    /// Converts ShoesCategory enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(ShoesCategory value)
    {
        // Six named members map to text; any other numeric value returns null.
        switch (value) {
            case ShoesCategory.Boots:return nameof(ShoesCategory.Boots);
            case ShoesCategory.LeatherShoes:return nameof(ShoesCategory.LeatherShoes);
            case ShoesCategory.Sneakers:return nameof(ShoesCategory.Sneakers);
            case ShoesCategory.Sandal:return nameof(ShoesCategory.Sandal);
            case ShoesCategory.Slipper:return nameof(ShoesCategory.Slipper);
            case ShoesCategory.Other:return nameof(ShoesCategory.Other);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a ShoesCategory enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static ShoesCategory ParseShoesCategory(string text)
    {
        // Unrecognised or null text gives Boots, not Other, even though Other is a named member.
        switch (text) {
            case nameof(ShoesCategory.Boots):return ShoesCategory.Boots;
            case nameof(ShoesCategory.LeatherShoes):return ShoesCategory.LeatherShoes;
            case nameof(ShoesCategory.Sneakers):return ShoesCategory.Sneakers;
            case nameof(ShoesCategory.Sandal):return ShoesCategory.Sandal;
            case nameof(ShoesCategory.Slipper):return ShoesCategory.Slipper;
            case nameof(ShoesCategory.Other):return ShoesCategory.Other;
            default:return ShoesCategory.Boots;
        }
    }

    /// <summary>
    /// The enumeration ShoesCategory — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfShoesCategory()
    {
        // Element 0 is Boots, matching the default case in ParseShoesCategory.
        return s_valuesOfShoesCategory
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfShoesCategory, static () => new XmlEnumValue[] { new XmlEnumValue(ShoesCategory.Boots, "Boots", nameof(ShoesCategory.Boots)), new XmlEnumValue(ShoesCategory.LeatherShoes, "LeatherShoes", nameof(ShoesCategory.LeatherShoes)), new XmlEnumValue(ShoesCategory.Sneakers, "Sneakers", nameof(ShoesCategory.Sneakers)), new XmlEnumValue(ShoesCategory.Sandal, "Sandal", nameof(ShoesCategory.Sandal)), new XmlEnumValue(ShoesCategory.Slipper, "Slipper", nameof(ShoesCategory.Slipper)), new XmlEnumValue(ShoesCategory.Other, "Other", nameof(ShoesCategory.Other)) });
    }

    /// <summary>
    /// Converts Smoking enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(Smoking value)
    {
        // Four named members map to text; any other numeric value returns null.
        switch (value) {
            case Smoking.NoSmoking:return nameof(Smoking.NoSmoking);
            case Smoking.Cigar:return nameof(Smoking.Cigar);
            case Smoking.ElectronicCigarettes:return nameof(Smoking.ElectronicCigarettes);
            case Smoking.Other:return nameof(Smoking.Other);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a Smoking enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static Smoking ParseSmoking(string text)
    {
        // Unrecognised or null text gives NoSmoking, the first declared value, not Other.
        switch (text) {
            case nameof(Smoking.NoSmoking):return Smoking.NoSmoking;
            case nameof(Smoking.Cigar):return Smoking.Cigar;
            case nameof(Smoking.ElectronicCigarettes):return Smoking.ElectronicCigarettes;
            case nameof(Smoking.Other):return Smoking.Other;
            default:return Smoking.NoSmoking;
        }
    }

    /// <summary>
    /// The enumeration Smoking — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSmoking()
    {
        return s_valuesOfSmoking
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSmoking, static () => new XmlEnumValue[] { new XmlEnumValue(Smoking.NoSmoking, "NoSmoking", nameof(Smoking.NoSmoking)), new XmlEnumValue(Smoking.Cigar, "Cigar", nameof(Smoking.Cigar)), new XmlEnumValue(Smoking.ElectronicCigarettes, "ElectronicCigarettes", nameof(Smoking.ElectronicCigarettes)), new XmlEnumValue(Smoking.Other, "Other", nameof(Smoking.Other)) });
    }

    /// <summary>
    /// Converts SrtpSecurityAlgorithms enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(SrtpSecurityAlgorithms value)
    {
        // The underscores are valid in identifiers, so nameof yields the full XML text unchanged,
        // for example "AEAD_AES_128_GCM".
        switch (value) {
            case SrtpSecurityAlgorithms.NONE:return nameof(SrtpSecurityAlgorithms.NONE);
            case SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80:return nameof(SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80);
            case SrtpSecurityAlgorithms.AEAD_AES_128_GCM:return nameof(SrtpSecurityAlgorithms.AEAD_AES_128_GCM);
            case SrtpSecurityAlgorithms.AEAD_AES_256_GCM:return nameof(SrtpSecurityAlgorithms.AEAD_AES_256_GCM);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a SrtpSecurityAlgorithms enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static SrtpSecurityAlgorithms ParseSrtpSecurityAlgorithms(string text)
    {
        // Matching is ordinal and exact. Text differing only in case or separators, such as
        // "aead-aes-128-gcm", falls to the first declared value.
        switch (text) {
            case nameof(SrtpSecurityAlgorithms.NONE):return SrtpSecurityAlgorithms.NONE;
            case nameof(SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80):return SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80;
            case nameof(SrtpSecurityAlgorithms.AEAD_AES_128_GCM):return SrtpSecurityAlgorithms.AEAD_AES_128_GCM;
            case nameof(SrtpSecurityAlgorithms.AEAD_AES_256_GCM):return SrtpSecurityAlgorithms.AEAD_AES_256_GCM;
            default:return SrtpSecurityAlgorithms.NONE;
        }
    }

    /// <summary>
    /// The enumeration SrtpSecurityAlgorithms — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSrtpSecurityAlgorithms()
    {
        // Element 0 is NONE, matching the default case in ParseSrtpSecurityAlgorithms.
        return s_valuesOfSrtpSecurityAlgorithms
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSrtpSecurityAlgorithms, static () => new XmlEnumValue[] { new XmlEnumValue(SrtpSecurityAlgorithms.NONE, "NONE", nameof(SrtpSecurityAlgorithms.NONE)), new XmlEnumValue(SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80, "AES_CM_128_HMAC_SHA1_80", nameof(SrtpSecurityAlgorithms.AES_CM_128_HMAC_SHA1_80)), new XmlEnumValue(SrtpSecurityAlgorithms.AEAD_AES_128_GCM, "AEAD_AES_128_GCM", nameof(SrtpSecurityAlgorithms.AEAD_AES_128_GCM)), new XmlEnumValue(SrtpSecurityAlgorithms.AEAD_AES_256_GCM, "AEAD_AES_256_GCM", nameof(SrtpSecurityAlgorithms.AEAD_AES_256_GCM)) });
    }

    /// <summary>
    /// Converts StorageStrategy enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(StorageStrategy value)
    {
        // Only External, Local and Both map to text; any other numeric value returns null.
        switch (value) {
            case StorageStrategy.External:return nameof(StorageStrategy.External);
            case StorageStrategy.Local:return nameof(StorageStrategy.Local);
            case StorageStrategy.Both:return nameof(StorageStrategy.Both);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a StorageStrategy enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static StorageStrategy ParseStorageStrategy(string text)
    {
        // Unrecognised or null text gives External, the first declared value.
        switch (text) {
            case nameof(StorageStrategy.External):return StorageStrategy.External;
            case nameof(StorageStrategy.Local):return StorageStrategy.Local;
            case nameof(StorageStrategy.Both):return StorageStrategy.Both;
            default:return StorageStrategy.External;
        }
    }

    /// <summary>
    /// The enumeration StorageStrategy — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfStorageStrategy()
    {
        return s_valuesOfStorageStrategy
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfStorageStrategy, static () => new XmlEnumValue[] { new XmlEnumValue(StorageStrategy.External, "External", nameof(StorageStrategy.External)), new XmlEnumValue(StorageStrategy.Local, "Local", nameof(StorageStrategy.Local)), new XmlEnumValue(StorageStrategy.Both, "Both", nameof(StorageStrategy.Both)) });
    }

    /// <summary>
    /// Converts StreamType enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(StreamType value)
    {
        switch (value) {
            // The XML texts contain a hyphen, which no C# identifier can hold, so they are written
            // as literals rather than nameof. Renaming the members therefore leaves the wire text
            // unchanged. Each literal must still match its case in ParseStreamType and the third
            // argument in ValuesOfStreamType, or a value written here will not read back.
            case StreamType.RTPUnicast:return "RTP-Unicast";
            case StreamType.RTPMulticast:return "RTP-Multicast";
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a StreamType enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static StreamType ParseStreamType(string text)
    {
        // Matching is exact against the hyphenated forms only. The member name itself is not
        // accepted, so "RTPMulticast" without the hyphen falls to the default and yields
        // RTPUnicast, not RTPMulticast.
        switch (text) {
            case "RTP-Unicast":return StreamType.RTPUnicast;
            case "RTP-Multicast":return StreamType.RTPMulticast;
            // The fallback equals the first entry of ValuesOfStreamType. Unknown, empty or null
            // text all give RTPUnicast.
            default:return StreamType.RTPUnicast;
        }
    }

    /// <summary>
    /// The enumeration StreamType — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfStreamType()
    {
        // The second argument is the member name and the third is the XML text. Only here do they
        // differ, "RTPUnicast" against "RTP-Unicast", which is how the argument order shows. Keep
        // the third argument in step with the literals in ToXml and ParseStreamType.
        return s_valuesOfStreamType
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfStreamType, static () => new XmlEnumValue[] { new XmlEnumValue(StreamType.RTPUnicast, "RTPUnicast", "RTP-Unicast"), new XmlEnumValue(StreamType.RTPMulticast, "RTPMulticast", "RTP-Multicast") });
    }

    /// <summary>
    /// Converts SystemLogType enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(SystemLogType value)
    {
        // Only System and Access map to text; any other numeric value returns null.
        switch (value) {
            case SystemLogType.System:return nameof(SystemLogType.System);
            case SystemLogType.Access:return nameof(SystemLogType.Access);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a SystemLogType enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static SystemLogType ParseSystemLogType(string text)
    {
        // Unrecognised or null text gives System, the first declared value.
        switch (text) {
            case nameof(SystemLogType.System):return SystemLogType.System;
            case nameof(SystemLogType.Access):return SystemLogType.Access;
            default:return SystemLogType.System;
        }
    }

    /// <summary>
    /// The enumeration SystemLogType — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfSystemLogType()
    {
        return s_valuesOfSystemLogType
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfSystemLogType, static () => new XmlEnumValue[] { new XmlEnumValue(SystemLogType.System, "System", nameof(SystemLogType.System)), new XmlEnumValue(SystemLogType.Access, "Access", nameof(SystemLogType.Access)) });
    }

    /// <summary>
    /// Converts TargetFormat enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(TargetFormat value)
    {
        // "MP4" and "CMAF" are written upper case as declared; any other numeric value returns
        // null.
        switch (value) {
            case TargetFormat.MP4:return nameof(TargetFormat.MP4);
            case TargetFormat.CMAF:return nameof(TargetFormat.CMAF);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a TargetFormat enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static TargetFormat ParseTargetFormat(string text)
    {
        // The match is case-sensitive, so "mp4" falls to MP4 only through the default case, the
        // same as any unknown text such as "CMAF2".
        switch (text) {
            case nameof(TargetFormat.MP4):return TargetFormat.MP4;
            case nameof(TargetFormat.CMAF):return TargetFormat.CMAF;
            default:return TargetFormat.MP4;
        }
    }

    /// <summary>
    /// The enumeration TargetFormat — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfTargetFormat()
    {
        return s_valuesOfTargetFormat
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfTargetFormat, static () => new XmlEnumValue[] { new XmlEnumValue(TargetFormat.MP4, "MP4", nameof(TargetFormat.MP4)), new XmlEnumValue(TargetFormat.CMAF, "CMAF", nameof(TargetFormat.CMAF)) });
    }

    /// <summary>
    /// Converts ToneCompensationMode enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(ToneCompensationMode value)
    {
        // Only OFF, ON and AUTO map to text; any other numeric value returns null.
        switch (value) {
            case ToneCompensationMode.OFF:return nameof(ToneCompensationMode.OFF);
            case ToneCompensationMode.ON:return nameof(ToneCompensationMode.ON);
            case ToneCompensationMode.AUTO:return nameof(ToneCompensationMode.AUTO);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a ToneCompensationMode enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static ToneCompensationMode ParseToneCompensationMode(string text)
    {
        // Unrecognised or null text gives OFF, which is also element 0 of
        // ValuesOfToneCompensationMode.
        switch (text) {
            case nameof(ToneCompensationMode.OFF):return ToneCompensationMode.OFF;
            case nameof(ToneCompensationMode.ON):return ToneCompensationMode.ON;
            case nameof(ToneCompensationMode.AUTO):return ToneCompensationMode.AUTO;
            default:return ToneCompensationMode.OFF;
        }
    }

    /// <summary>
    /// The enumeration ToneCompensationMode — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfToneCompensationMode()
    {
        return s_valuesOfToneCompensationMode
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfToneCompensationMode, static () => new XmlEnumValue[] { new XmlEnumValue(ToneCompensationMode.OFF, "OFF", nameof(ToneCompensationMode.OFF)), new XmlEnumValue(ToneCompensationMode.ON, "ON", nameof(ToneCompensationMode.ON)), new XmlEnumValue(ToneCompensationMode.AUTO, "AUTO", nameof(ToneCompensationMode.AUTO)) });
    }

    /// <summary>
    /// Converts TopsCategory enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(TopsCategory value)
    {
        // Four named members map to text; any other numeric value returns null.
        switch (value) {
            case TopsCategory.LongSleeve:return nameof(TopsCategory.LongSleeve);
            case TopsCategory.ShortSleeve:return nameof(TopsCategory.ShortSleeve);
            case TopsCategory.Sleeveless:return nameof(TopsCategory.Sleeveless);
            case TopsCategory.Other:return nameof(TopsCategory.Other);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a TopsCategory enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static TopsCategory ParseTopsCategory(string text)
    {
        // Unrecognised or null text gives LongSleeve, not Other.
        switch (text) {
            case nameof(TopsCategory.LongSleeve):return TopsCategory.LongSleeve;
            case nameof(TopsCategory.ShortSleeve):return TopsCategory.ShortSleeve;
            case nameof(TopsCategory.Sleeveless):return TopsCategory.Sleeveless;
            case nameof(TopsCategory.Other):return TopsCategory.Other;
            default:return TopsCategory.LongSleeve;
        }
    }

    /// <summary>
    /// The enumeration TopsCategory — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfTopsCategory()
    {
        return s_valuesOfTopsCategory
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfTopsCategory, static () => new XmlEnumValue[] { new XmlEnumValue(TopsCategory.LongSleeve, "LongSleeve", nameof(TopsCategory.LongSleeve)), new XmlEnumValue(TopsCategory.ShortSleeve, "ShortSleeve", nameof(TopsCategory.ShortSleeve)), new XmlEnumValue(TopsCategory.Sleeveless, "Sleeveless", nameof(TopsCategory.Sleeveless)), new XmlEnumValue(TopsCategory.Other, "Other", nameof(TopsCategory.Other)) });
    }

    /// <summary>
    /// Converts TopsStyle enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(TopsStyle value)
    {
        // Nine named members map to text; any other numeric value returns null.
        switch (value) {
            case TopsStyle.Tailor:return nameof(TopsStyle.Tailor);
            case TopsStyle.Jacket:return nameof(TopsStyle.Jacket);
            case TopsStyle.Shirt:return nameof(TopsStyle.Shirt);
            case TopsStyle.Sweater:return nameof(TopsStyle.Sweater);
            case TopsStyle.Overcoat:return nameof(TopsStyle.Overcoat);
            case TopsStyle.Dress:return nameof(TopsStyle.Dress);
            case TopsStyle.Vest:return nameof(TopsStyle.Vest);
            case TopsStyle.SafetyVest:return nameof(TopsStyle.SafetyVest);
            case TopsStyle.Other:return nameof(TopsStyle.Other);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a TopsStyle enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static TopsStyle ParseTopsStyle(string text)
    {
        // Unrecognised or null text gives Tailor, the first declared value, not Other.
        switch (text) {
            case nameof(TopsStyle.Tailor):return TopsStyle.Tailor;
            case nameof(TopsStyle.Jacket):return TopsStyle.Jacket;
            case nameof(TopsStyle.Shirt):return TopsStyle.Shirt;
            case nameof(TopsStyle.Sweater):return TopsStyle.Sweater;
            case nameof(TopsStyle.Overcoat):return TopsStyle.Overcoat;
            case nameof(TopsStyle.Dress):return TopsStyle.Dress;
            case nameof(TopsStyle.Vest):return TopsStyle.Vest;
            case nameof(TopsStyle.SafetyVest):return TopsStyle.SafetyVest;
            case nameof(TopsStyle.Other):return TopsStyle.Other;
            default:return TopsStyle.Tailor;
        }
    }

    /// <summary>
    /// The enumeration TopsStyle — one value per distinct normalized XmlName.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfTopsStyle()
    {
        // Element 0 is Tailor, matching the default case in ParseTopsStyle. Keep both in step if
        // members are reordered.
        return s_valuesOfTopsStyle
            ?? LazyInitializer.EnsureInitialized(ref s_valuesOfTopsStyle, static () => new XmlEnumValue[] { new XmlEnumValue(TopsStyle.Tailor, "Tailor", nameof(TopsStyle.Tailor)), new XmlEnumValue(TopsStyle.Jacket, "Jacket", nameof(TopsStyle.Jacket)), new XmlEnumValue(TopsStyle.Shirt, "Shirt", nameof(TopsStyle.Shirt)), new XmlEnumValue(TopsStyle.Sweater, "Sweater", nameof(TopsStyle.Sweater)), new XmlEnumValue(TopsStyle.Overcoat, "Overcoat", nameof(TopsStyle.Overcoat)), new XmlEnumValue(TopsStyle.Dress, "Dress", nameof(TopsStyle.Dress)), new XmlEnumValue(TopsStyle.Vest, "Vest", nameof(TopsStyle.Vest)), new XmlEnumValue(TopsStyle.SafetyVest, "SafetyVest", nameof(TopsStyle.SafetyVest)), new XmlEnumValue(TopsStyle.Other, "Other", nameof(TopsStyle.Other)) });
    }

    /// <summary>
    /// Converts TrackType enum value to a refined XmlName.
    /// </summary>
    public static string? ToXml(TrackType value)
    {
        // Extended is a named member and is written as "Extended". Any other numeric value returns
        // null.
        switch (value) {
            case TrackType.Video:return nameof(TrackType.Video);
            case TrackType.Audio:return nameof(TrackType.Audio);
            case TrackType.Metadata:return nameof(TrackType.Metadata);
            case TrackType.Extended:return nameof(TrackType.Extended);
            default:return null;
        }
    }

    /// <summary>
    /// Converts a refined XmlName string to a TrackType enum value.
    /// Absent or unrecognised text falls back to the first declared value.
    /// </summary>
    public static TrackType ParseTrackType(string text)
    {
        // Unrecognised or null text gives Video, so an absent track type reads as Video.
        switch (text) {
            case nameof(TrackType.Video):return TrackType.Video;
            case nameof(TrackType.Audio):return TrackType.Audio;
            case nameof(TrackType.Metadata):return TrackType.Metadata;
            case nameof(TrackType.Extended):return TrackType.Extended;
            default:return TrackType.Video;
        }
    }
}
