/*
 * Maps the ONVIF schema type SystemCapabilities to and from XML by hand: six boolean flags, a
 * repeated list of OnvifVersion items, an optional SystemCapabilitiesExtension and a wildcard set
 * of extra attributes. WriteXmlAttributes and WriteXmlContent write these in the fixed element
 * order 0 to 7 declared by the XmlElement attributes. ReadXmlAttribute and ReadXmlElement fill the
 * fields one node at a time, matching each element by local name and then by the schema namespace.
 * EndXmlRead then trims the two arrays built up while reading. A static, lazily built XmlMember
 * table describes the same nine members, with getters, setters and factories, for code that works
 * on contracts generically.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class SystemCapabilities : XmlContract
{
    /// <summary>
    /// Compared with == against reader.NamespaceUri, so only an exact, case-sensitive match of this
    /// string counts. It equals the value returned by XmlTypeNamespace.
    /// </summary>
    private const string Ns0 = "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Backing field for SupportedVersions, kept as a field so the reader can pass it by ref to
    /// Append and Trim.
    /// </summary>
    private OnvifVersion[]? supportedVersionsField;

    /// <summary>
    /// Backing field for AnyAttr, passed by ref to Append and Trim in the same way.
    /// </summary>
    private XmlAttribute[]? anyAttrField;

    /// <summary>
    /// The Order values 0 to 7 match the sequence that WriteXmlContent writes and the integer given
    /// to each XmlMember in BuildXmlMembers.
    /// </summary>
    [XmlElement(Order = 0)]
    public bool DiscoveryResolve { get; set; }

    [XmlElement(Order = 1)]
    public bool DiscoveryBye { get; set; }

    [XmlElement(Order = 2)]
    public bool RemoteDiscovery { get; set; }

    [XmlElement(Order = 3)]
    public bool SystemBackup { get; set; }

    [XmlElement(Order = 4)]
    public bool SystemLogging { get; set; }

    [XmlElement(Order = 5)]
    public bool FirmwareUpgrade { get; set; }

    /// <summary>
    /// Because the array has an element name and no wrapper, each item becomes its own sibling
    /// SupportedVersions element rather than a child of one container.
    /// </summary>
    [XmlElement("SupportedVersions", Order = 6)]
    public OnvifVersion[]? SupportedVersions { get => supportedVersionsField; set => supportedVersionsField = value; }

    [XmlElement(Order = 7)]
    public SystemCapabilitiesExtension? Extension { get; set; }

    /// <summary>
    /// Receives every attribute read on this element, since ReadXmlAttribute accepts all of them.
    /// </summary>
    [XmlAnyAttribute]
    public XmlAttribute[]? AnyAttr { get => anyAttrField; set => anyAttrField = value; }

    /// <inheritdoc />
    protected override string XmlTypeName => "SystemCapabilities";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(AnyAttr);
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The six flags are written every time, false included, so an unset bool appears in the
        // output as its false value rather than being left out.
        writer.WriteElementString(Ns0, "DiscoveryResolve", writer.ToXml(DiscoveryResolve));
        writer.WriteElementString(Ns0, "DiscoveryBye", writer.ToXml(DiscoveryBye));
        writer.WriteElementString(Ns0, "RemoteDiscovery", writer.ToXml(RemoteDiscovery));
        writer.WriteElementString(Ns0, "SystemBackup", writer.ToXml(SystemBackup));
        writer.WriteElementString(Ns0, "SystemLogging", writer.ToXml(SystemLogging));
        writer.WriteElementString(Ns0, "FirmwareUpgrade", writer.ToXml(FirmwareUpgrade));
        // A null array writes nothing; an empty array also writes nothing, because the loop has no
        // items.
        if (SupportedVersions != null)
        {
            foreach (var item in SupportedVersions)
            {
                // Each item is written as a separate SupportedVersions element typed as
                // OnvifVersion. For example, two versions yield two sibling SupportedVersions
                // elements in array order.
                writer.WriteElement(Ns0, "SupportedVersions", item,
                    Ns0, "OnvifVersion");
            }
        }
        // Called even when Extension is null, so how a null value is handled is up to
        // WriteElement.
        writer.WriteElement(Ns0, "Extension", Extension,
            Ns0, "SystemCapabilitiesExtension");
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Wildcard for unknown attributes
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        // Always true, because this type declares no named attributes and every attribute goes to
        // AnyAttr.
        return true;
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Dispatches on the local name first and then checks the namespace. An element whose name
        // is not listed, or whose name matches in another namespace, falls through to return
        // false.
        switch (reader.LocalName)
        {
            case "DiscoveryResolve":
                if (reader.NamespaceUri == Ns0)
                {
                    // Each flag case reads the element text and converts it with reader.ToBoolean.
                    // A later duplicate of the same element overwrites the earlier value.
                    DiscoveryResolve = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "DiscoveryBye":
                if (reader.NamespaceUri == Ns0)
                {
                    DiscoveryBye = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "RemoteDiscovery":
                if (reader.NamespaceUri == Ns0)
                {
                    RemoteDiscovery = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "SystemBackup":
                if (reader.NamespaceUri == Ns0)
                {
                    SystemBackup = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "SystemLogging":
                if (reader.NamespaceUri == Ns0)
                {
                    SystemLogging = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "FirmwareUpgrade":
                if (reader.NamespaceUri == Ns0)
                {
                    FirmwareUpgrade = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "SupportedVersions":
                if (reader.NamespaceUri == Ns0)
                {
                    // Unlike the flags, repeated SupportedVersions elements accumulate. Each one
                    // creates a fresh OnvifVersion, fills it from the element and is added to the
                    // backing array by ref.
                    reader.Append(ref supportedVersionsField,
                        reader.ReadElementObject(() => new OnvifVersion()));
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == Ns0)
                {
                    // A second Extension element replaces the first one rather than adding to it.
                    Extension = reader.ReadElementObject(() => new SystemCapabilitiesExtension());
                    return true;
                }
                break;
        }
        // Reached for unknown names and for known names in another namespace, for example
        // DiscoveryBye under a different namespace URI.
        return false;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays are passed by ref, so Trim may store a new array in each field.
        reader.Trim(ref supportedVersionsField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>
    /// Shared by all instances; it stays null until the first GetXmlMembers call builds it.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // The ??= skips the call once the table exists. Otherwise
        // LazyInitializer.EnsureInitialized publishes one array atomically, so concurrent first
        // callers all see the same instance even if BuildXmlMembers runs more than once.
        return s_xmlMembers ??= LazyInitializer.EnsureInitialized(
            ref s_xmlMembers, BuildXmlMembers);
    }

    /// <inheritdoc />
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <inheritdoc />
    public override XmlContract CreateXmlInstance()
    {
        // Returns a new instance with every flag false and every reference null.
        return new SystemCapabilities();
    }

    /// <summary>
    /// Builds one descriptor per public member, nine in all, in property order. Each getter and
    /// setter casts its object argument to SystemCapabilities, so another type throws
    /// InvalidCastException. The flag setters unbox with (bool)v, so a null value throws
    /// NullReferenceException instead of setting false.
    /// </summary>
    private static XmlMember[] BuildXmlMembers()
    {
        // The integer after the namespace equals the Order of each member's XmlElement attribute,
        // 0 to 7, and AnyAttr uses 0. Only the two array members supply a length-based factory
        // such as n => new OnvifVersion[n]; the flag and Extension entries leave that slot null.
        return new[]
        {
            new XmlMember(
                "DiscoveryResolve",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "DiscoveryResolve",
                "http://www.onvif.org/ver10/schema",
                0,
                false,
                o => ((SystemCapabilities)o).DiscoveryResolve,
                (o, v) => ((SystemCapabilities)o).DiscoveryResolve = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
                null,
                null,
                null,
                null),
            new XmlMember(
                "DiscoveryBye",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "DiscoveryBye",
                "http://www.onvif.org/ver10/schema",
                1,
                false,
                o => ((SystemCapabilities)o).DiscoveryBye,
                (o, v) => ((SystemCapabilities)o).DiscoveryBye = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
                null,
                null,
                null,
                null),
            new XmlMember(
                "RemoteDiscovery",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "RemoteDiscovery",
                "http://www.onvif.org/ver10/schema",
                2,
                false,
                o => ((SystemCapabilities)o).RemoteDiscovery,
                (o, v) => ((SystemCapabilities)o).RemoteDiscovery = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
                null,
                null,
                null,
                null),
            new XmlMember(
                "SystemBackup",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "SystemBackup",
                "http://www.onvif.org/ver10/schema",
                3,
                false,
                o => ((SystemCapabilities)o).SystemBackup,
                (o, v) => ((SystemCapabilities)o).SystemBackup = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
                null,
                null,
                null,
                null),
            new XmlMember(
                "SystemLogging",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "SystemLogging",
                "http://www.onvif.org/ver10/schema",
                4,
                false,
                o => ((SystemCapabilities)o).SystemLogging,
                (o, v) => ((SystemCapabilities)o).SystemLogging = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
                null,
                null,
                null,
                null),
            new XmlMember(
                "FirmwareUpgrade",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "FirmwareUpgrade",
                "http://www.onvif.org/ver10/schema",
                5,
                false,
                o => ((SystemCapabilities)o).FirmwareUpgrade,
                (o, v) => ((SystemCapabilities)o).FirmwareUpgrade = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
                null,
                null,
                null,
                null),
            new XmlMember(
                "SupportedVersions",
                XmlMemberKind.Element,
                typeof(OnvifVersion[]),
                typeof(OnvifVersion),
                XmlValueKind.Contract,
                true,
                "SupportedVersions",
                "http://www.onvif.org/ver10/schema",
                6,
                false,
                o => ((SystemCapabilities)o).SupportedVersions,
                (o, v) => ((SystemCapabilities)o).SupportedVersions = (OnvifVersion[]?)v,
                null,
                null,
                () => new OnvifVersion[0],
                () => new OnvifVersion(),
                n => new OnvifVersion[n],
                null,
                null,
                null),
            new XmlMember(
                "Extension",
                XmlMemberKind.Element,
                typeof(SystemCapabilitiesExtension),
                typeof(SystemCapabilitiesExtension),
                XmlValueKind.Contract,
                false,
                "Extension",
                "http://www.onvif.org/ver10/schema",
                7,
                true,
                o => ((SystemCapabilities)o).Extension,
                (o, v) => ((SystemCapabilities)o).Extension = (SystemCapabilitiesExtension?)v,
                null,
                null,
                () => new SystemCapabilitiesExtension(),
                () => new SystemCapabilitiesExtension(),
                null,
                null,
                null,
                null),
            new XmlMember(
                "AnyAttr",
                XmlMemberKind.AnyAttribute,
                typeof(XmlAttribute[]),
                typeof(XmlAttribute),
                XmlValueKind.XmlAttribute,
                true,
                "",
                null,
                0,
                true,
                o => ((SystemCapabilities)o).AnyAttr,
                (o, v) => ((SystemCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
                null,
                null,
                () => new XmlAttribute[0],
                null,
                n => new XmlAttribute[n],
                null,
                null,
                null),
        };
    }
}
