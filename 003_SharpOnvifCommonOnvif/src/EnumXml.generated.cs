/*
 * Translates a set of enumerations to and from the literal strings used for them in XML. Each enum
 * has a ToXml overload that maps a member to its exact text, and a Parse method that maps text
 * back using exact, case-sensitive matching. Fault codes also have a qualified-name pair, which
 * matches on the local name and the WS-Addressing namespace instead of on prefixed text. Most
 * enums also have a ValuesOf method that builds, once, a list pairing each member with its member
 * name and XML text. That list is cached in a static field shared by all threads, and these cached
 * lists are the only state any method here keeps.
 */
#nullable disable annotations

using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif;

public static partial class EnumXml
{
    /// <summary>
    /// Returns the prefixed text, for example tnsActionMismatch gives "tns:ActionMismatch". The
    /// prefix is part of the string and is not resolved against any namespace here. A value outside
    /// the listed members, such as one produced by casting an integer, yields null.
    /// </summary>
    public static string ToXml(FaultCodesType value)
        => value switch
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
            _ => null,
        };

    /// <summary>
    /// Inverse of ToXml, and only exact, case-sensitive prefixed text matches. Text without the
    /// prefix, text with another prefix, null, and empty text all fall to the default arm and
    /// return tnsInvalidAddressingHeader. So getting that member back does not prove the input was
    /// "tns:InvalidAddressingHeader".
    /// </summary>
    public static FaultCodesType ParseFaultCodesType(string text)
        => text switch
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
            _ => FaultCodesType.tnsInvalidAddressingHeader,
        };

    /// <summary>
    /// Builds a new XmlQualifiedName on each call. It uses the local name without the tns prefix,
    /// paired with the WS-Addressing namespace, so the result identifies the code regardless of any
    /// prefix. Values outside the listed members return null.
    /// </summary>
    public static XmlQualifiedName ToQName(FaultCodesType value)
        => value switch
        {
            FaultCodesType.tnsInvalidAddressingHeader => new XmlQualifiedName("InvalidAddressingHeader", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsInvalidAddress => new XmlQualifiedName("InvalidAddress", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsInvalidEPR => new XmlQualifiedName("InvalidEPR", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsInvalidCardinality => new XmlQualifiedName("InvalidCardinality", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsMissingAddressInEPR => new XmlQualifiedName("MissingAddressInEPR", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsDuplicateMessageID => new XmlQualifiedName("DuplicateMessageID", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsActionMismatch => new XmlQualifiedName("ActionMismatch", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsMessageAddressingHeaderRequired => new XmlQualifiedName("MessageAddressingHeaderRequired", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsDestinationUnreachable => new XmlQualifiedName("DestinationUnreachable", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsActionNotSupported => new XmlQualifiedName("ActionNotSupported", "http://www.w3.org/2005/08/addressing"),
            FaultCodesType.tnsEndpointUnavailable => new XmlQualifiedName("EndpointUnavailable", "http://www.w3.org/2005/08/addressing"),
            _ => null,
        };

    /// <summary>
    /// Matches on the namespace URI rather than a prefix, so a name read with any prefix bound to
    /// the addressing namespace resolves. For example, ("ActionMismatch", that namespace) gives
    /// tnsActionMismatch, but the same local name in another namespace does not match.
    /// </summary>
    public static FaultCodesType ParseFaultCodesType(XmlQualifiedName name)
    {
        // A null name returns the same default as an unmatched one, and its members are never
        // read.
        if (name is null) return FaultCodesType.tnsInvalidAddressingHeader;
        // Both parts are compared with ordinal string equality. The checks return at the first
        // hit, and since the local names are all distinct, their order does not change the result.
        if (name.Name == "InvalidAddressingHeader" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsInvalidAddressingHeader;
        if (name.Name == "InvalidAddress" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsInvalidAddress;
        if (name.Name == "InvalidEPR" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsInvalidEPR;
        if (name.Name == "InvalidCardinality" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsInvalidCardinality;
        if (name.Name == "MissingAddressInEPR" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsMissingAddressInEPR;
        if (name.Name == "DuplicateMessageID" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsDuplicateMessageID;
        if (name.Name == "ActionMismatch" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsActionMismatch;
        if (name.Name == "MessageAddressingHeaderRequired" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsMessageAddressingHeaderRequired;
        if (name.Name == "DestinationUnreachable" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsDestinationUnreachable;
        if (name.Name == "ActionNotSupported" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsActionNotSupported;
        if (name.Name == "EndpointUnavailable" && name.Namespace == "http://www.w3.org/2005/08/addressing") return FaultCodesType.tnsEndpointUnavailable;
        // Reached for any local name or namespace not listed above. The first member is the
        // fallback, the same as in the string overload.
        return FaultCodesType.tnsInvalidAddressingHeader;
    }

    /// <summary>
    /// Once built, every call returns the same list instance. Each entry holds the member, its
    /// member name such as "tnsActionMismatch", and its XML text such as "tns:ActionMismatch", in
    /// the same order as the switch arms above.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfFaultCodesType()
    {
        // The null-coalescing check skips the initializer call once the field is set. If two
        // threads race before that, the static factory may run more than once, but LazyInitializer
        // stores only one list and every caller receives that stored instance.
        return s_valuesOfFaultCodesType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfFaultCodesType, static ()
            => [
                new XmlEnumValue(FaultCodesType.tnsInvalidAddressingHeader, "tnsInvalidAddressingHeader", "tns:InvalidAddressingHeader"),
                new XmlEnumValue(FaultCodesType.tnsInvalidAddress, "tnsInvalidAddress", "tns:InvalidAddress"),
                new XmlEnumValue(FaultCodesType.tnsInvalidEPR, "tnsInvalidEPR", "tns:InvalidEPR"),
                new XmlEnumValue(FaultCodesType.tnsInvalidCardinality, "tnsInvalidCardinality", "tns:InvalidCardinality"),
                new XmlEnumValue(FaultCodesType.tnsMissingAddressInEPR, "tnsMissingAddressInEPR", "tns:MissingAddressInEPR"),
                new XmlEnumValue(FaultCodesType.tnsDuplicateMessageID, "tnsDuplicateMessageID", "tns:DuplicateMessageID"),
                new XmlEnumValue(FaultCodesType.tnsActionMismatch, "tnsActionMismatch", "tns:ActionMismatch"),
                new XmlEnumValue(FaultCodesType.tnsMessageAddressingHeaderRequired, "tnsMessageAddressingHeaderRequired", "tns:MessageAddressingHeaderRequired"),
                new XmlEnumValue(FaultCodesType.tnsDestinationUnreachable, "tnsDestinationUnreachable", "tns:DestinationUnreachable"),
                new XmlEnumValue(FaultCodesType.tnsActionNotSupported, "tnsActionNotSupported", "tns:ActionNotSupported"),
                new XmlEnumValue(FaultCodesType.tnsEndpointUnavailable, "tnsEndpointUnavailable", "tns:EndpointUnavailable"),
                ]);
    }

    /// <summary>
    /// The text keeps the lowercase "forehead" exactly as the member is spelled, unlike the
    /// capitalized names next to it.
    /// </summary>
    public static string ToXml(FrecklesType value)
        => value switch
        {
            FrecklesType.AroundCheek => "AroundCheek",
            FrecklesType.Nose => "Nose",
            FrecklesType.forehead => "forehead",
            FrecklesType.Other => "Other",
            _ => null,
        };

    /// <summary>
    /// Case matters here. "Forehead" with a capital F matches no arm and returns AroundCheek, the
    /// first member, and so do null and empty text.
    /// </summary>
    public static FrecklesType ParseFrecklesType(string text)
        => text switch
        {
            "AroundCheek" => FrecklesType.AroundCheek,
            "Nose" => FrecklesType.Nose,
            "forehead" => FrecklesType.forehead,
            "Other" => FrecklesType.Other,
            _ => FrecklesType.AroundCheek,
        };

    /// <summary>
    /// In every entry the member name and the XML text are the same string, for example
    /// ("forehead", "forehead").
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfFrecklesType()
    {
        // Uses the same publish-once pattern as the fault-code list. The lambda is static, so it
        // captures nothing from the caller.
        return s_valuesOfFrecklesType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfFrecklesType, static ()
            => [
                new XmlEnumValue(FrecklesType.AroundCheek, "AroundCheek", "AroundCheek"),
                new XmlEnumValue(FrecklesType.Nose, "Nose", "Nose"),
                new XmlEnumValue(FrecklesType.forehead, "forehead", "forehead"),
                new XmlEnumValue(FrecklesType.Other, "Other", "Other"),
                ]);
    }

    /// <summary>
    /// Only Male and Female have text, and any other numeric value of Gender yields null.
    /// </summary>
    public static string ToXml(Gender value)
        => value switch
        {
            Gender.Male => "Male",
            Gender.Female => "Female",
            _ => null,
        };

    /// <summary>
    /// Unmatched input returns Male, including lowercase "female", so female text in the wrong case
    /// silently becomes Male.
    /// </summary>
    public static Gender ParseGender(string text)
        => text switch
        {
            "Male" => Gender.Male,
            "Female" => Gender.Female,
            _ => Gender.Male,
        };

    /// <summary>
    /// Holds two entries, each with the member name equal to its XML text.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfGender()
    {
        return s_valuesOfGender ?? LazyInitializer.EnsureInitialized(ref s_valuesOfGender, static ()
            => [
                new XmlEnumValue(Gender.Male, "Male", "Male"),
                new XmlEnumValue(Gender.Female, "Female", "Female"),
                ]);
    }

    /// <summary>
    /// The text is the member name verbatim, including the spelling "PureColour". The parser below
    /// does not accept "PureColor".
    /// </summary>
    public static string ToXml(Grain value)
        => value switch
        {
            Grain.Stria => "Stria",
            Grain.Plaid => "Plaid",
            Grain.PureColour => "PureColour",
            Grain.Decal => "Decal",
            Grain.Other => "Other",
            _ => null,
        };

    /// <summary>
    /// Anything unmatched defaults to Stria, so "PureColor" or "plaid" both parse as Stria.
    /// </summary>
    public static Grain ParseGrain(string text)
        => text switch
        {
            "Stria" => Grain.Stria,
            "Plaid" => Grain.Plaid,
            "PureColour" => Grain.PureColour,
            "Decal" => Grain.Decal,
            "Other" => Grain.Other,
            _ => Grain.Stria,
        };

    /// <summary>
    /// Holds five entries in the order Stria, Plaid, PureColour, Decal, Other. This is the same
    /// order as the switch arms and the order callers will see when they enumerate.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfGrain()
    {
        return s_valuesOfGrain ?? LazyInitializer.EnsureInitialized(ref s_valuesOfGrain, static ()
            => [
                new XmlEnumValue(Grain.Stria, "Stria", "Stria"),
                new XmlEnumValue(Grain.Plaid, "Plaid", "Plaid"),
                new XmlEnumValue(Grain.PureColour, "PureColour", "PureColour"),
                new XmlEnumValue(Grain.Decal, "Decal", "Decal"),
                new XmlEnumValue(Grain.Other, "Other", "Other"),
                ]);
    }

    /// <summary>
    /// Maps the four profiles to their exact names, for example High gives "High". A value outside
    /// these four gives null.
    /// </summary>
    public static string ToXml(H264Profile value)
        => value switch
        {
            H264Profile.Baseline => "Baseline",
            H264Profile.Main => "Main",
            H264Profile.Extended => "Extended",
            H264Profile.High => "High",
            _ => null,
        };

    /// <summary>
    /// Lowercase "high", "main" or any other spelling returns Baseline rather than failing, so an
    /// unmatched string cannot be told apart from real Baseline text.
    /// </summary>
    public static H264Profile ParseH264Profile(string text)
        => text switch
        {
            "Baseline" => H264Profile.Baseline,
            "Main" => H264Profile.Main,
            "Extended" => H264Profile.Extended,
            "High" => H264Profile.High,
            _ => H264Profile.Baseline,
        };

    /// <summary>
    /// Cached list of four entries in which both strings equal the member name.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfH264Profile()
    {
        return s_valuesOfH264Profile ?? LazyInitializer.EnsureInitialized(ref s_valuesOfH264Profile, static ()
            => [
                new XmlEnumValue(H264Profile.Baseline, "Baseline", "Baseline"),
                new XmlEnumValue(H264Profile.Main, "Main", "Main"),
                new XmlEnumValue(H264Profile.Extended, "Extended", "Extended"),
                new XmlEnumValue(H264Profile.High, "High", "High"),
                ]);
    }

    /// <summary>
    /// Maps eight members one to one to identical text, with CrewCut keeping its inner capital C.
    /// </summary>
    public static string ToXml(HairStyle value)
        => value switch
        {
            HairStyle.Straight => "Straight",
            HairStyle.Wave => "Wave",
            HairStyle.Curly => "Curly",
            HairStyle.CrewCut => "CrewCut",
            HairStyle.Bald => "Bald",
            HairStyle.Ponytail => "Ponytail",
            HairStyle.Pigtail => "Pigtail",
            HairStyle.Other => "Other",
            _ => null,
        };

    /// <summary>
    /// Unmatched text falls back to Straight. "Crewcut" with a lowercase c is one such case, as is
    /// null.
    /// </summary>
    public static HairStyle ParseHairStyle(string text)
        => text switch
        {
            "Straight" => HairStyle.Straight,
            "Wave" => HairStyle.Wave,
            "Curly" => HairStyle.Curly,
            "CrewCut" => HairStyle.CrewCut,
            "Bald" => HairStyle.Bald,
            "Ponytail" => HairStyle.Ponytail,
            "Pigtail" => HairStyle.Pigtail,
            "Other" => HairStyle.Other,
            _ => HairStyle.Straight,
        };

    /// <summary>
    /// Built on first use and then shared. The entries follow the same eight-member order as the
    /// switch, with Straight first and Other last.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfHairStyle()
    {
        return s_valuesOfHairStyle ?? LazyInitializer.EnsureInitialized(ref s_valuesOfHairStyle, static ()
            => [
                new XmlEnumValue(HairStyle.Straight, "Straight", "Straight"),
                new XmlEnumValue(HairStyle.Wave, "Wave", "Wave"),
                new XmlEnumValue(HairStyle.Curly, "Curly", "Curly"),
                new XmlEnumValue(HairStyle.CrewCut, "CrewCut", "CrewCut"),
                new XmlEnumValue(HairStyle.Bald, "Bald", "Bald"),
                new XmlEnumValue(HairStyle.Ponytail, "Ponytail", "Ponytail"),
                new XmlEnumValue(HairStyle.Pigtail, "Pigtail", "Pigtail"),
                new XmlEnumValue(HairStyle.Other, "Other", "Other"),
                ]);
    }

    /// <summary>
    /// Cap is the only member with text, and any other numeric value yields null.
    /// </summary>
    public static string ToXml(HatType value)
        => value switch
        {
            HatType.Cap => "Cap",
            _ => null,
        };

    /// <summary>
    /// Every input returns Cap, because the only arm and the fallback agree. The result therefore
    /// never shows whether the text was "Cap".
    /// </summary>
    public static HatType ParseHatType(string text)
        => text switch
        {
            "Cap" => HatType.Cap,
            _ => HatType.Cap,
        };

    /// <summary>
    /// Single-entry list, created once and cached.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfHatType()
    {
        return s_valuesOfHatType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfHatType, static ()
            => [
                new XmlEnumValue(HatType.Cap, "Cap", "Cap"),
                ]);
    }

    /// <summary>
    /// Each of the three helmet kinds is written as its own member name.
    /// </summary>
    public static string ToXml(HelmetType value)
        => value switch
        {
            HelmetType.ConstructionCap => "ConstructionCap",
            HelmetType.CycleCap => "CycleCap",
            HelmetType.RidingHat => "RidingHat",
            _ => null,
        };

    /// <summary>
    /// The fallback is ConstructionCap. For example, "cyclecap" in lowercase returns
    /// ConstructionCap, not CycleCap.
    /// </summary>
    public static HelmetType ParseHelmetType(string text)
        => text switch
        {
            "ConstructionCap" => HelmetType.ConstructionCap,
            "CycleCap" => HelmetType.CycleCap,
            "RidingHat" => HelmetType.RidingHat,
            _ => HelmetType.ConstructionCap,
        };

    /// <summary>
    /// Three entries, kept in the cached field after the first call so later calls allocate
    /// nothing.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfHelmetType()
    {
        return s_valuesOfHelmetType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfHelmetType, static ()
            => [
                new XmlEnumValue(HelmetType.ConstructionCap, "ConstructionCap", "ConstructionCap"),
                new XmlEnumValue(HelmetType.CycleCap, "CycleCap", "CycleCap"),
                new XmlEnumValue(HelmetType.RidingHat, "RidingHat", "RidingHat"),
                ]);
    }

    /// <summary>
    /// Eight activities, Other included, each written exactly as the member is named.
    /// </summary>
    public static string ToXml(HumanActivity value)
        => value switch
        {
            HumanActivity.Walking => "Walking",
            HumanActivity.Running => "Running",
            HumanActivity.Fallen => "Fallen",
            HumanActivity.Squatting => "Squatting",
            HumanActivity.Sitting => "Sitting",
            HumanActivity.Standing => "Standing",
            HumanActivity.Driving => "Driving",
            HumanActivity.Other => "Other",
            _ => null,
        };

    /// <summary>
    /// Unmatched text such as "Lying" or "walking" returns Walking, the first member.
    /// </summary>
    public static HumanActivity ParseHumanActivity(string text)
        => text switch
        {
            "Walking" => HumanActivity.Walking,
            "Running" => HumanActivity.Running,
            "Fallen" => HumanActivity.Fallen,
            "Squatting" => HumanActivity.Squatting,
            "Sitting" => HumanActivity.Sitting,
            "Standing" => HumanActivity.Standing,
            "Driving" => HumanActivity.Driving,
            "Other" => HumanActivity.Other,
            _ => HumanActivity.Walking,
        };

    /// <summary>
    /// The list order matches the switch arms, starting with Walking and ending with Other.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfHumanActivity()
    {
        return s_valuesOfHumanActivity ?? LazyInitializer.EnsureInitialized(ref s_valuesOfHumanActivity, static ()
            => [
                new XmlEnumValue(HumanActivity.Walking, "Walking", "Walking"),
                new XmlEnumValue(HumanActivity.Running, "Running", "Running"),
                new XmlEnumValue(HumanActivity.Fallen, "Fallen", "Fallen"),
                new XmlEnumValue(HumanActivity.Squatting, "Squatting", "Squatting"),
                new XmlEnumValue(HumanActivity.Sitting, "Sitting", "Sitting"),
                new XmlEnumValue(HumanActivity.Standing, "Standing", "Standing"),
                new XmlEnumValue(HumanActivity.Driving, "Driving", "Driving"),
                new XmlEnumValue(HumanActivity.Other, "Other", "Other"),
                ]);
    }

    /// <summary>
    /// Only Allow and Deny produce text, and an out-of-range value yields null.
    /// </summary>
    public static string ToXml(IPAddressFilterType value)
        => value switch
        {
            IPAddressFilterType.Allow => "Allow",
            IPAddressFilterType.Deny => "Deny",
            _ => null,
        };

    /// <summary>
    /// Any text other than the exact string "Deny" results in Allow. For example, "deny", "DENY",
    /// empty text and null all give Allow.
    /// </summary>
    public static IPAddressFilterType ParseIPAddressFilterType(string text)
        => text switch
        {
            "Allow" => IPAddressFilterType.Allow,
            "Deny" => IPAddressFilterType.Deny,
            _ => IPAddressFilterType.Allow,
        };

    /// <summary>
    /// Two-entry list, shared once created.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfIPAddressFilterType()
    {
        return s_valuesOfIPAddressFilterType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfIPAddressFilterType, static ()
            => [
                new XmlEnumValue(IPAddressFilterType.Allow, "Allow", "Allow"),
                new XmlEnumValue(IPAddressFilterType.Deny, "Deny", "Deny"),
                ]);
    }

    /// <summary>
    /// Writes "IPv4" or "IPv6" with the mixed case shown, and any other value gives null.
    /// </summary>
    public static string ToXml(IPType value)
        => value switch
        {
            IPType.IPv4 => "IPv4",
            IPType.IPv6 => "IPv6",
            _ => null,
        };

    /// <summary>
    /// Matching is case-sensitive, so "ipv6" or "IPV6" returns IPv4 through the fallback.
    /// </summary>
    public static IPType ParseIPType(string text)
        => text switch
        {
            "IPv4" => IPType.IPv4,
            "IPv6" => IPType.IPv6,
            _ => IPType.IPv4,
        };

    /// <summary>
    /// Two entries, IPv4 first, with identical name and text strings.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfIPType()
    {
        return s_valuesOfIPType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfIPType, static ()
            => [
                new XmlEnumValue(IPType.IPv4, "IPv4", "IPv4"),
                new XmlEnumValue(IPType.IPv6, "IPv6", "IPv6"),
                ]);
    }

    /// <summary>
    /// Each DHCP mode is written as its member name, and out-of-range values give null.
    /// </summary>
    public static string ToXml(IPv6DHCPConfiguration value)
        => value switch
        {
            IPv6DHCPConfiguration.Auto => "Auto",
            IPv6DHCPConfiguration.Stateful => "Stateful",
            IPv6DHCPConfiguration.Stateless => "Stateless",
            IPv6DHCPConfiguration.Off => "Off",
            _ => null,
        };

    /// <summary>
    /// The fallback is Auto. Lowercase "off" yields Auto rather than Off, and so does "Disabled".
    /// </summary>
    public static IPv6DHCPConfiguration ParseIPv6DHCPConfiguration(string text)
        => text switch
        {
            "Auto" => IPv6DHCPConfiguration.Auto,
            "Stateful" => IPv6DHCPConfiguration.Stateful,
            "Stateless" => IPv6DHCPConfiguration.Stateless,
            "Off" => IPv6DHCPConfiguration.Off,
            _ => IPv6DHCPConfiguration.Auto,
        };

    /// <summary>
    /// Four entries in the order Auto, Stateful, Stateless, Off.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfIPv6DHCPConfiguration()
    {
        return s_valuesOfIPv6DHCPConfiguration ?? LazyInitializer.EnsureInitialized(ref s_valuesOfIPv6DHCPConfiguration, static ()
            => [
                new XmlEnumValue(IPv6DHCPConfiguration.Auto, "Auto", "Auto"),
                new XmlEnumValue(IPv6DHCPConfiguration.Stateful, "Stateful", "Stateful"),
                new XmlEnumValue(IPv6DHCPConfiguration.Stateless, "Stateless", "Stateless"),
                new XmlEnumValue(IPv6DHCPConfiguration.Off, "Off", "Off"),
                ]);
    }

    /// <summary>
    /// Each of the three sending kinds is written as its member name, and other values give null.
    /// </summary>
    public static string ToXml(ImageSendingType value)
        => value switch
        {
            ImageSendingType.Embedded => "Embedded",
            ImageSendingType.LocalStorage => "LocalStorage",
            ImageSendingType.RemoteStorage => "RemoteStorage",
            _ => null,
        };

    /// <summary>
    /// Unmatched text, including null, gives Embedded. "remotestorage" in lowercase is one example.
    /// </summary>
    public static ImageSendingType ParseImageSendingType(string text)
        => text switch
        {
            "Embedded" => ImageSendingType.Embedded,
            "LocalStorage" => ImageSendingType.LocalStorage,
            "RemoteStorage" => ImageSendingType.RemoteStorage,
            _ => ImageSendingType.Embedded,
        };

    /// <summary>
    /// Three entries, with Embedded first, cached after the first call.
    /// </summary>
    public static IReadOnlyList<XmlEnumValue> ValuesOfImageSendingType()
    {
        return s_valuesOfImageSendingType ?? LazyInitializer.EnsureInitialized(ref s_valuesOfImageSendingType, static ()
            => [
                new XmlEnumValue(ImageSendingType.Embedded, "Embedded", "Embedded"),
                new XmlEnumValue(ImageSendingType.LocalStorage, "LocalStorage", "LocalStorage"),
                new XmlEnumValue(ImageSendingType.RemoteStorage, "RemoteStorage", "RemoteStorage"),
                ]);
    }

    /// <summary>
    /// "OFF", "ON" and "AUTO" are written in all capitals while "Extended" is mixed case, each
    /// exactly as its member is spelled.
    /// </summary>
    public static string ToXml(ImageStabilizationMode value)
        => value switch
        {
            ImageStabilizationMode.OFF => "OFF",
            ImageStabilizationMode.ON => "ON",
            ImageStabilizationMode.AUTO => "AUTO",
            ImageStabilizationMode.Extended => "Extended",
            _ => null,
        };

    /// <summary>
    /// Only exact text matches. "Off", "on" and "extended" all return OFF through the fallback, so
    /// wrongly cased text turns stabilization off rather than raising an error.
    /// </summary>
    public static ImageStabilizationMode ParseImageStabilizationMode(string text)
        => text switch
        {
            "OFF" => ImageStabilizationMode.OFF,
            "ON" => ImageStabilizationMode.ON,
            "AUTO" => ImageStabilizationMode.AUTO,
            "Extended" => ImageStabilizationMode.Extended,
            _ => ImageStabilizationMode.OFF,
        };
}
