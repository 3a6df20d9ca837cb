/*
 * Converts a group of enumerations to and from the text they take in XML. For each enum, ToXml
 * maps a value to its text through a switch, and the matching Parse method maps exact text back to
 * a value. The ValuesOf methods build a table of value, name and text for an enum once, then cache
 * it in a static field. The only state the methods share is those cached tables, so they can be
 * called in any order. For each enum that has a ToXml case here, the last string of its table
 * entry is the same text that ToXml writes, so ToXml followed by Parse returns the starting value
 * for every listed member.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;

    public static partial class EnumXml
    {
        /// <summary>
        /// Returns the four image stabilization modes with their XML text, building the array only
        /// on the first call.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfImageStabilizationMode()
        {
            // EnsureInitialized runs the factory only while the field is null; if threads race,
            // the factory may run more than once, but one array is published and every caller gets
            // that instance. The trailing ! only silences the nullable warning on the result.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfImageStabilizationMode, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(ImageStabilizationMode.OFF, "OFF", "OFF"),
                    new XmlEnumValue(ImageStabilizationMode.ON, "ON", "ON"),
                    new XmlEnumValue(ImageStabilizationMode.AUTO, "AUTO", "AUTO"),
                    new XmlEnumValue(ImageStabilizationMode.Extended, "Extended", "Extended"),
                })!;
        }

        /// <summary>
        /// The switch has no default, so any value outside the four cases, such as
        /// (IrCutFilterAutoBoundaryType)42, falls through to the null return below.
        /// </summary>
        public static String? ToXml(IrCutFilterAutoBoundaryType value)
        {
            switch (value)
            {
                case IrCutFilterAutoBoundaryType.Common:
                    return "Common";
                case IrCutFilterAutoBoundaryType.ToOn:
                    return "ToOn";
                case IrCutFilterAutoBoundaryType.ToOff:
                    return "ToOff";
                case IrCutFilterAutoBoundaryType.Extended:
                    return "Extended";
            }
            // Null, not an exception, signals a value with no XML text, so callers must check for
            // it before writing.
            return null;
        }

        /// <summary>
        /// C# string switches compare exactly and case-sensitively: "ToOn" matches, but "toon" or "
        /// ToOn" does not.
        /// </summary>
        public static IrCutFilterAutoBoundaryType ParseIrCutFilterAutoBoundaryType(String text)
        {
            switch (text)
            {
                case "Common":
                    return IrCutFilterAutoBoundaryType.Common;
                case "ToOn":
                    return IrCutFilterAutoBoundaryType.ToOn;
                case "ToOff":
                    return IrCutFilterAutoBoundaryType.ToOff;
                case "Extended":
                    return IrCutFilterAutoBoundaryType.Extended;
            }
            // Any unmatched text, including null (a string switch sends null to no case), becomes
            // Common, so a bad input cannot be told apart from a real "Common".
            return IrCutFilterAutoBoundaryType.Common;
        }

        /// <summary>
        /// Table of the four boundary types, cached after the first call like the other ValuesOf
        /// methods.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfIrCutFilterAutoBoundaryType()
        {
            // The factory only runs while the cache field is null; later calls return the cached
            // array without allocating.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfIrCutFilterAutoBoundaryType, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(IrCutFilterAutoBoundaryType.Common, "Common", "Common"),
                    new XmlEnumValue(IrCutFilterAutoBoundaryType.ToOn, "ToOn", "ToOn"),
                    new XmlEnumValue(IrCutFilterAutoBoundaryType.ToOff, "ToOff", "ToOff"),
                    new XmlEnumValue(IrCutFilterAutoBoundaryType.Extended, "Extended", "Extended"),
                })!;
        }

        /// <summary>
        /// Writes ON, OFF or AUTO; any other numeric value of the enum gives null.
        /// </summary>
        public static String? ToXml(IrCutFilterMode value)
        {
            switch (value)
            {
                case IrCutFilterMode.ON:
                    return "ON";
                case IrCutFilterMode.OFF:
                    return "OFF";
                case IrCutFilterMode.AUTO:
                    return "AUTO";
            }
            // Reached only for values not named in the three cases.
            return null;
        }

        /// <summary>
        /// Matching is exact, so "auto" in lower case is not AUTO.
        /// </summary>
        public static IrCutFilterMode ParseIrCutFilterMode(String text)
        {
            switch (text)
            {
                case "ON":
                    return IrCutFilterMode.ON;
                case "OFF":
                    return IrCutFilterMode.OFF;
                case "AUTO":
                    return IrCutFilterMode.AUTO;
            }
            // Unknown text falls back to ON. For example, "auto" ends up here and yields ON, not
            // AUTO.
            return IrCutFilterMode.ON;
        }

        /// <summary>
        /// Three entries, in the same order as the ToXml cases.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfIrCutFilterMode()
        {
            // The array is built once and shared by all callers, so callers must not change its
            // entries.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfIrCutFilterMode, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(IrCutFilterMode.ON, "ON", "ON"),
                    new XmlEnumValue(IrCutFilterMode.OFF, "OFF", "OFF"),
                    new XmlEnumValue(IrCutFilterMode.AUTO, "AUTO", "AUTO"),
                })!;
        }

        /// <summary>
        /// Five members write their own names, but Item writes the wildcard text "##any:" rather
        /// than "Item".
        /// </summary>
        public static String? ToXml(ItemsChoiceType value)
        {
            switch (value)
            {
                case ItemsChoiceType.VideoAnalytics:
                    return "VideoAnalytics";
                case ItemsChoiceType.PTZ:
                    return "PTZ";
                case ItemsChoiceType.Event:
                    return "Event";
                case ItemsChoiceType.Extension:
                    return "Extension";
                case ItemsChoiceType.SensorData:
                    return "SensorData";
                case ItemsChoiceType.Item:
                    // This is the one case whose XML text differs from the member name; Parse only
                    // accepts this exact text for Item.
                    return "##any:";
            }
            return null;
        }

        /// <summary>
        /// The inverse of ToXml: "##any:" maps to Item, while the plain word "Item" is not a case.
        /// </summary>
        public static ItemsChoiceType ParseItemsChoiceType(String text)
        {
            switch (text)
            {
                case "VideoAnalytics":
                    return ItemsChoiceType.VideoAnalytics;
                case "PTZ":
                    return ItemsChoiceType.PTZ;
                case "Event":
                    return ItemsChoiceType.Event;
                case "Extension":
                    return ItemsChoiceType.Extension;
                case "SensorData":
                    return ItemsChoiceType.SensorData;
                // For example, ParseItemsChoiceType("##any:") returns Item, but
                // ParseItemsChoiceType("Item") falls through to the default below.
                case "##any:":
                    return ItemsChoiceType.Item;
            }
            // Any unmatched text, null included, becomes VideoAnalytics, the first listed member.
            return ItemsChoiceType.VideoAnalytics;
        }

        /// <summary>
        /// Six entries. The Item entry carries "Item" as its second string and "##any:" as its
        /// third, which is the text ToXml writes.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfItemsChoiceType()
        {
            // The same lazy, thread-safe caching as the other tables; the Item entry's third
            // string matches the ToXml case above.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfItemsChoiceType, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(ItemsChoiceType.VideoAnalytics, "VideoAnalytics", "VideoAnalytics"),
                    new XmlEnumValue(ItemsChoiceType.PTZ, "PTZ", "PTZ"),
                    new XmlEnumValue(ItemsChoiceType.Event, "Event", "Event"),
                    new XmlEnumValue(ItemsChoiceType.Extension, "Extension", "Extension"),
                    new XmlEnumValue(ItemsChoiceType.SensorData, "SensorData", "SensorData"),
                    new XmlEnumValue(ItemsChoiceType.Item, "Item", "##any:"),
                })!;
        }

        /// <summary>
        /// Frame and Extension write their own names; Item writes "##any:".
        /// </summary>
        public static String? ToXml(ItemsChoiceType1 value)
        {
            switch (value)
            {
                case ItemsChoiceType1.Frame:
                    return "Frame";
                case ItemsChoiceType1.Extension:
                    return "Extension";
                case ItemsChoiceType1.Item:
                    return "##any:";
            }
            // Null for any value outside the three cases.
            return null;
        }

        /// <summary>
        /// Accepts only the three exact strings that ToXml writes.
        /// </summary>
        public static ItemsChoiceType1 ParseItemsChoiceType1(String text)
        {
            switch (text)
            {
                case "Frame":
                    return ItemsChoiceType1.Frame;
                case "Extension":
                    return ItemsChoiceType1.Extension;
                case "##any:":
                    return ItemsChoiceType1.Item;
            }
            // Unmatched text, such as "Item" or "frame", gives Frame.
            return ItemsChoiceType1.Frame;
        }

        /// <summary>
        /// Three entries; the Item entry has name "Item" and XML text "##any:".
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfItemsChoiceType1()
        {
            // Cached after the first successful initialization.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfItemsChoiceType1, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(ItemsChoiceType1.Frame, "Frame", "Frame"),
                    new XmlEnumValue(ItemsChoiceType1.Extension, "Extension", "Extension"),
                    new XmlEnumValue(ItemsChoiceType1.Item, "Item", "##any:"),
                })!;
        }

        /// <summary>
        /// PTZStatus and Extension write their own names; Item writes the wildcard text.
        /// </summary>
        public static String? ToXml(ItemsChoiceType2 value)
        {
            switch (value)
            {
                case ItemsChoiceType2.PTZStatus:
                    return "PTZStatus";
                case ItemsChoiceType2.Extension:
                    return "Extension";
                case ItemsChoiceType2.Item:
                    return "##any:";
            }
            // Null for values outside the cases.
            return null;
        }

        /// <summary>
        /// The exact inverse of the ToXml cases above.
        /// </summary>
        public static ItemsChoiceType2 ParseItemsChoiceType2(String text)
        {
            switch (text)
            {
                case "PTZStatus":
                    return ItemsChoiceType2.PTZStatus;
                case "Extension":
                    return ItemsChoiceType2.Extension;
                case "##any:":
                    return ItemsChoiceType2.Item;
            }
            // Unmatched text gives PTZStatus, the first listed member.
            return ItemsChoiceType2.PTZStatus;
        }

        /// <summary>
        /// Entry order follows the ToXml switch.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfItemsChoiceType2()
        {
            // Built at most once per published result and shared after that.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfItemsChoiceType2, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(ItemsChoiceType2.PTZStatus, "PTZStatus", "PTZStatus"),
                    new XmlEnumValue(ItemsChoiceType2.Extension, "Extension", "Extension"),
                    new XmlEnumValue(ItemsChoiceType2.Item, "Item", "##any:"),
                })!;
        }

        /// <summary>
        /// NotificationMessage and Extension write their names; Item writes "##any:".
        /// </summary>
        public static String? ToXml(ItemsChoiceType3 value)
        {
            switch (value)
            {
                case ItemsChoiceType3.NotificationMessage:
                    return "NotificationMessage";
                case ItemsChoiceType3.Extension:
                    return "Extension";
                case ItemsChoiceType3.Item:
                    return "##any:";
            }
            // Null marks a value with no XML text.
            return null;
        }

        /// <summary>
        /// The match is case-sensitive and exact.
        /// </summary>
        public static ItemsChoiceType3 ParseItemsChoiceType3(String text)
        {
            switch (text)
            {
                case "NotificationMessage":
                    return ItemsChoiceType3.NotificationMessage;
                case "Extension":
                    return ItemsChoiceType3.Extension;
                case "##any:":
                    return ItemsChoiceType3.Item;
            }
            // For example, "notificationmessage" in lower case matches nothing and yields
            // NotificationMessage only through this fallback.
            return ItemsChoiceType3.NotificationMessage;
        }

        /// <summary>
        /// Three entries, with "##any:" as the XML text for Item.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfItemsChoiceType3()
        {
            // The factory result is cached in its static field.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfItemsChoiceType3, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(ItemsChoiceType3.NotificationMessage, "NotificationMessage", "NotificationMessage"),
                    new XmlEnumValue(ItemsChoiceType3.Extension, "Extension", "Extension"),
                    new XmlEnumValue(ItemsChoiceType3.Item, "Item", "##any:"),
                })!;
        }

        /// <summary>
        /// Member names and XML text are identical, underscores included.
        /// </summary>
        public static String? ToXml(LabelAuthority value)
        {
            switch (value)
            {
                case LabelAuthority.ISO_3864:
                    return "ISO_3864";
                case LabelAuthority.ISO_7010:
                    return "ISO_7010";
                case LabelAuthority.UNECE_ADR:
                    return "UNECE_ADR";
                case LabelAuthority.UNECE_GHS:
                    return "UNECE_GHS";
            }
            // Null for any value outside the four cases.
            return null;
        }

        /// <summary>
        /// The underscores are part of the text, so "ISO 3864" or "ISO-3864" do not match.
        /// </summary>
        public static LabelAuthority ParseLabelAuthority(String text)
        {
            switch (text)
            {
                case "ISO_3864":
                    return LabelAuthority.ISO_3864;
                case "ISO_7010":
                    return LabelAuthority.ISO_7010;
                case "UNECE_ADR":
                    return LabelAuthority.UNECE_ADR;
                case "UNECE_GHS":
                    return LabelAuthority.UNECE_GHS;
            }
            // Unmatched text, null included, gives ISO_3864.
            return LabelAuthority.ISO_3864;
        }

        /// <summary>
        /// Four entries, each with the same name and text.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfLabelAuthority()
        {
            // Built lazily and cached.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfLabelAuthority, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(LabelAuthority.ISO_3864, "ISO_3864", "ISO_3864"),
                    new XmlEnumValue(LabelAuthority.ISO_7010, "ISO_7010", "ISO_7010"),
                    new XmlEnumValue(LabelAuthority.UNECE_ADR, "UNECE_ADR", "UNECE_ADR"),
                    new XmlEnumValue(LabelAuthority.UNECE_GHS, "UNECE_GHS", "UNECE_GHS"),
                })!;
        }

        /// <summary>
        /// Writes Long, Medium or Short; other values give null.
        /// </summary>
        public static String? ToXml(Length value)
        {
            switch (value)
            {
                case Length.Long:
                    return "Long";
                case Length.Medium:
                    return "Medium";
                case Length.Short:
                    return "Short";
            }
            return null;
        }

        /// <summary>
        /// Exact match only.
        /// </summary>
        public static Length ParseLength(String text)
        {
            switch (text)
            {
                case "Long":
                    return Length.Long;
                case "Medium":
                    return Length.Medium;
                case "Short":
                    return Length.Short;
            }
            // For example, "long" or "" both give Long here.
            return Length.Long;
        }

        /// <summary>
        /// Three entries, in switch order.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfLength()
        {
            // Built once and shared.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfLength, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(Length.Long, "Long", "Long"),
                    new XmlEnumValue(Length.Medium, "Medium", "Medium"),
                    new XmlEnumValue(Length.Short, "Short", "Short"),
                })!;
        }

        /// <summary>
        /// Writes Full, Medium or Thin.
        /// </summary>
        public static String? ToXml(Lip value)
        {
            switch (value)
            {
                case Lip.Full:
                    return "Full";
                case Lip.Medium:
                    return "Medium";
                case Lip.Thin:
                    return "Thin";
            }
            // Null for values outside the cases.
            return null;
        }

        /// <summary>
        /// Case-sensitive inverse of ToXml(Lip).
        /// </summary>
        public static Lip ParseLip(String text)
        {
            switch (text)
            {
                case "Full":
                    return Lip.Full;
                case "Medium":
                    return Lip.Medium;
                case "Thin":
                    return Lip.Thin;
            }
            // Unmatched text gives Full.
            return Lip.Full;
        }

        /// <summary>
        /// Three entries, cached after the first call.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfLip()
        {
            // The factory only runs while the field is null.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfLip, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(Lip.Full, "Full", "Full"),
                    new XmlEnumValue(Lip.Medium, "Medium", "Medium"),
                    new XmlEnumValue(Lip.Thin, "Thin", "Thin"),
                })!;
        }

        /// <summary>
        /// None is a real member with its own text "None", which is different from the null this
        /// method returns for unnamed values.
        /// </summary>
        public static String? ToXml(MetadataCompressionType value)
        {
            switch (value)
            {
                case MetadataCompressionType.None:
                    return "None";
                case MetadataCompressionType.GZIP:
                    return "GZIP";
                case MetadataCompressionType.EXI:
                    return "EXI";
            }
            // Null only for values that none of the three cases names.
            return null;
        }

        /// <summary>
        /// Matching is case-sensitive: "gzip" does not match "GZIP".
        /// </summary>
        public static MetadataCompressionType ParseMetadataCompressionType(String text)
        {
            switch (text)
            {
                case "None":
                    return MetadataCompressionType.None;
                case "GZIP":
                    return MetadataCompressionType.GZIP;
                case "EXI":
                    return MetadataCompressionType.EXI;
            }
            // Unmatched text becomes None, so "gzip" parses as None, not GZIP, and looks the same
            // as an explicit "None".
            return MetadataCompressionType.None;
        }

        /// <summary>
        /// Three entries, with None first.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfMetadataCompressionType()
        {
            // Cached like the other tables.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfMetadataCompressionType, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(MetadataCompressionType.None, "None", "None"),
                    new XmlEnumValue(MetadataCompressionType.GZIP, "GZIP", "GZIP"),
                    new XmlEnumValue(MetadataCompressionType.EXI, "EXI", "EXI"),
                })!;
        }

        /// <summary>
        /// Writes Idle, Active or Unknown.
        /// </summary>
        public static String? ToXml(ModeOfOperation value)
        {
            switch (value)
            {
                case ModeOfOperation.Idle:
                    return "Idle";
                case ModeOfOperation.Active:
                    return "Active";
                case ModeOfOperation.Unknown:
                    return "Unknown";
            }
            // Null for values outside the cases.
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match.
        /// </summary>
        public static ModeOfOperation ParseModeOfOperation(String text)
        {
            switch (text)
            {
                case "Idle":
                    return ModeOfOperation.Idle;
                case "Active":
                    return ModeOfOperation.Active;
                case "Unknown":
                    return ModeOfOperation.Unknown;
            }
            // Unmatched text gives Idle, not the Unknown member. For example, "active" parses as
            // Idle.
            return ModeOfOperation.Idle;
        }

        /// <summary>
        /// Three entries, in switch order.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfModeOfOperation()
        {
            // Built lazily and shared.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfModeOfOperation, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(ModeOfOperation.Idle, "Idle", "Idle"),
                    new XmlEnumValue(ModeOfOperation.Active, "Active", "Active"),
                    new XmlEnumValue(ModeOfOperation.Unknown, "Unknown", "Unknown"),
                })!;
        }

        /// <summary>
        /// Writes one of four method names, each spelled like its member.
        /// </summary>
        public static String? ToXml(MoveAndTrackMethod value)
        {
            switch (value)
            {
                case MoveAndTrackMethod.PresetToken:
                    return "PresetToken";
                case MoveAndTrackMethod.GeoLocation:
                    return "GeoLocation";
                case MoveAndTrackMethod.PTZVector:
                    return "PTZVector";
                case MoveAndTrackMethod.ObjectID:
                    return "ObjectID";
            }
            // Null for values outside the four cases.
            return null;
        }

        /// <summary>
        /// Inverse of ToXml(MoveAndTrackMethod).
        /// </summary>
        public static MoveAndTrackMethod ParseMoveAndTrackMethod(String text)
        {
            switch (text)
            {
                case "PresetToken":
                    return MoveAndTrackMethod.PresetToken;
                case "GeoLocation":
                    return MoveAndTrackMethod.GeoLocation;
                case "PTZVector":
                    return MoveAndTrackMethod.PTZVector;
                case "ObjectID":
                    return MoveAndTrackMethod.ObjectID;
            }
            // Unmatched text, such as "ObjectId" with a lower-case d, gives PresetToken.
            return MoveAndTrackMethod.PresetToken;
        }

        /// <summary>
        /// Four entries, cached after the first call.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfMoveAndTrackMethod()
        {
            // The factory only runs while the field is null.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfMoveAndTrackMethod, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(MoveAndTrackMethod.PresetToken, "PresetToken", "PresetToken"),
                    new XmlEnumValue(MoveAndTrackMethod.GeoLocation, "GeoLocation", "GeoLocation"),
                    new XmlEnumValue(MoveAndTrackMethod.PTZVector, "PTZVector", "PTZVector"),
                    new XmlEnumValue(MoveAndTrackMethod.ObjectID, "ObjectID", "ObjectID"),
                })!;
        }

        /// <summary>
        /// The XML text is all upper case, like the member names.
        /// </summary>
        public static String? ToXml(MoveStatus value)
        {
            switch (value)
            {
                case MoveStatus.IDLE:
                    return "IDLE";
                case MoveStatus.MOVING:
                    return "MOVING";
                case MoveStatus.UNKNOWN:
                    return "UNKNOWN";
            }
            // Null for values outside the cases.
            return null;
        }

        /// <summary>
        /// The match is case-sensitive, so "Moving" does not match "MOVING".
        /// </summary>
        public static MoveStatus ParseMoveStatus(String text)
        {
            switch (text)
            {
                case "IDLE":
                    return MoveStatus.IDLE;
                case "MOVING":
                    return MoveStatus.MOVING;
                case "UNKNOWN":
                    return MoveStatus.UNKNOWN;
            }
            // Unmatched text gives IDLE, not UNKNOWN. For example, "Moving" parses as IDLE.
            return MoveStatus.IDLE;
        }

        /// <summary>
        /// Three entries, in switch order.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfMoveStatus()
        {
            // Built once and shared.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfMoveStatus, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(MoveStatus.IDLE, "IDLE", "IDLE"),
                    new XmlEnumValue(MoveStatus.MOVING, "MOVING", "MOVING"),
                    new XmlEnumValue(MoveStatus.UNKNOWN, "UNKNOWN", "UNKNOWN"),
                })!;
        }

        /// <summary>
        /// Only two cases, SP and ASP.
        /// </summary>
        public static String? ToXml(Mpeg4Profile value)
        {
            switch (value)
            {
                case Mpeg4Profile.SP:
                    return "SP";
                case Mpeg4Profile.ASP:
                    return "ASP";
            }
            // Null for any other value.
            return null;
        }

        /// <summary>
        /// Exact inverse of the two ToXml cases.
        /// </summary>
        public static Mpeg4Profile ParseMpeg4Profile(String text)
        {
            switch (text)
            {
                case "SP":
                    return Mpeg4Profile.SP;
                case "ASP":
                    return Mpeg4Profile.ASP;
            }
            // Unmatched text gives SP.
            return Mpeg4Profile.SP;
        }

        /// <summary>
        /// Two entries, cached after the first call.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfMpeg4Profile()
        {
            return LazyInitializer.EnsureInitialized(ref s_valuesOfMpeg4Profile, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(Mpeg4Profile.SP, "SP", "SP"),
                    new XmlEnumValue(Mpeg4Profile.ASP, "ASP", "ASP"),
                })!;
        }

        /// <summary>
        /// Writes IPv4, IPv6 or DNS, with the mixed case kept.
        /// </summary>
        public static String? ToXml(NetworkHostType value)
        {
            switch (value)
            {
                case NetworkHostType.IPv4:
                    return "IPv4";
                case NetworkHostType.IPv6:
                    return "IPv6";
                case NetworkHostType.DNS:
                    return "DNS";
            }
            // Null for values outside the cases.
            return null;
        }

        /// <summary>
        /// "ipv4" or "IPV4" does not match; only "IPv4" does.
        /// </summary>
        public static NetworkHostType ParseNetworkHostType(String text)
        {
            switch (text)
            {
                case "IPv4":
                    return NetworkHostType.IPv4;
                case "IPv6":
                    return NetworkHostType.IPv6;
                case "DNS":
                    return NetworkHostType.DNS;
            }
            // Unmatched text gives IPv4. For example, "IPV6" parses as IPv4.
            return NetworkHostType.IPv4;
        }

        /// <summary>
        /// Three entries, in switch order.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfNetworkHostType()
        {
            // Built lazily and cached.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfNetworkHostType, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(NetworkHostType.IPv4, "IPv4", "IPv4"),
                    new XmlEnumValue(NetworkHostType.IPv6, "IPv6", "IPv6"),
                    new XmlEnumValue(NetworkHostType.DNS, "DNS", "DNS"),
                })!;
        }

        /// <summary>
        /// Writes HTTP, HTTPS or RTSP.
        /// </summary>
        public static String? ToXml(NetworkProtocolType value)
        {
            switch (value)
            {
                case NetworkProtocolType.HTTP:
                    return "HTTP";
                case NetworkProtocolType.HTTPS:
                    return "HTTPS";
                case NetworkProtocolType.RTSP:
                    return "RTSP";
            }
            // Null for values outside the cases.
            return null;
        }

        /// <summary>
        /// Whole-string equality, so "HTTPS" never matches the "HTTP" case.
        /// </summary>
        public static NetworkProtocolType ParseNetworkProtocolType(String text)
        {
            switch (text)
            {
                case "HTTP":
                    return NetworkProtocolType.HTTP;
                case "HTTPS":
                    return NetworkProtocolType.HTTPS;
                case "RTSP":
                    return NetworkProtocolType.RTSP;
            }
            // Unmatched text, such as "https", gives HTTP.
            return NetworkProtocolType.HTTP;
        }

        /// <summary>
        /// Three entries, cached.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfNetworkProtocolType()
        {
            // The factory only runs while the field is null.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfNetworkProtocolType, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(NetworkProtocolType.HTTP, "HTTP", "HTTP"),
                    new XmlEnumValue(NetworkProtocolType.HTTPS, "HTTPS", "HTTPS"),
                    new XmlEnumValue(NetworkProtocolType.RTSP, "RTSP", "RTSP"),
                })!;
        }

        /// <summary>
        /// Two cases; any other value gives null.
        /// </summary>
        public static String? ToXml(NoseBridge value)
        {
            switch (value)
            {
                case NoseBridge.Straight:
                    return "Straight";
                case NoseBridge.Arch:
                    return "Arch";
            }
            // Null for values outside Straight and Arch.
            return null;
        }

        /// <summary>
        /// Exact match on the two strings ToXml writes.
        /// </summary>
        public static NoseBridge ParseNoseBridge(String text)
        {
            switch (text)
            {
                case "Straight":
                    return NoseBridge.Straight;
                case "Arch":
                    return NoseBridge.Arch;
            }
            // Unmatched text gives Straight.
            return NoseBridge.Straight;
        }

        /// <summary>
        /// Two entries, built once and shared.
        /// </summary>
        public static IReadOnlyList<XmlEnumValue> ValuesOfNoseBridge()
        {
            // Cached after the first successful initialization.
            return LazyInitializer.EnsureInitialized(ref s_valuesOfNoseBridge, () => new XmlEnumValue[]
                {
                    new XmlEnumValue(NoseBridge.Straight, "Straight", "Straight"),
                    new XmlEnumValue(NoseBridge.Arch, "Arch", "Arch"),
                })!;
        }

        /// <summary>
        /// Turnedup is written as one word with a lower-case u, matching the member name.
        /// </summary>
        public static String? ToXml(NoseEnd value)
        {
            switch (value)
            {
                case NoseEnd.Snub:
                    return "Snub";
                case NoseEnd.Turnedup:
                    return "Turnedup";
                case NoseEnd.Flat:
                    return "Flat";
                case NoseEnd.Hooked:
                    return "Hooked";
                case NoseEnd.Other:
                    return "Other";
            }
            // Null for values outside the five cases.
            return null;
        }

        /// <summary>
        /// Inverse of ToXml(NoseEnd); "TurnedUp" with a capital U does not match.
        /// </summary>
        public static NoseEnd ParseNoseEnd(String text)
        {
            switch (text)
            {
                case "Snub":
                    return NoseEnd.Snub;
                case "Turnedup":
                    return NoseEnd.Turnedup;
                case "Flat":
                    return NoseEnd.Flat;
                case "Hooked":
                    return NoseEnd.Hooked;
                case "Other":
                    return NoseEnd.Other;
            }
            // Unmatched text gives Snub, not Other. For example, "TurnedUp" ends up here as Snub.
            return NoseEnd.Snub;
        }

    }
}
