/*
 * Describes a detected vehicle in the ONVIF schema: Type, Brand and Model as StringLikelihood
 * values and a ColorDescriptor, plus any extra elements and attributes. It serialises them by hand
 * through the XmlContract hooks. Writing emits the extra attributes, then the four typed elements
 * in schema order, then the collected extra elements. Reading turns known child elements into new
 * nested objects and appends every other element and attribute to anyField and anyAttrField, which
 * EndXmlRead hands to reader.Trim after the last Append. A shared, lazily built XmlMember table
 * describes the same six members for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class VehicleInfo: XmlContract
{
    #region Fields

    /// <summary>
    /// Backing field for Any. ReadXmlElement appends into it by ref, so unrecognised child elements
    /// are kept and written back after Color.
    /// </summary>
    private System.Xml.XmlElement[]? anyField;

    /// <summary>
    /// Backing field for AnyAttr. ReadXmlAttribute appends every attribute into it by ref.
    /// </summary>
    private System.Xml.XmlAttribute[]? anyAttrField;

    #endregion

    #region Properties

    [System.Xml.Serialization.XmlElement(Order=0)]
    public StringLikelihood? Type { get; set; }

    [System.Xml.Serialization.XmlElement(Order=1)]
    public StringLikelihood? Brand { get; set; }

    [System.Xml.Serialization.XmlElement(Order=2)]
    public StringLikelihood? Model { get; set; }

    [System.Xml.Serialization.XmlElement(Order=3)]
    public ColorDescriptor? Color { get; set; }

    [System.Xml.Serialization.XmlAnyElement(Order=4)]
    public System.Xml.XmlElement[]? Any { get => this.anyField; set => this.anyField = value; }

    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[]? AnyAttr { get => this.anyAttrField; set => this.anyAttrField = value; }

    #endregion

    #region Propervys

    protected override string XmlTypeName { get => "VehicleInfo"; }

    protected override string XmlTypeNamespace { get => "http://www.onvif.org/ver10/schema"; }

    #endregion

    #region Constructors

    public VehicleInfo()
    {
    }

    #endregion

    #region XML Services

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.AnyAttr);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Each nested object is written under its element name in the ONVIF namespace, together
        // with its schema type name, StringLikelihood or ColorDescriptor. What happens for a null
        // property is left to WriteElement.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Type", this.Type, "http://www.onvif.org/ver10/schema", "StringLikelihood");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Brand", this.Brand, "http://www.onvif.org/ver10/schema", "StringLikelihood");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Model", this.Model, "http://www.onvif.org/ver10/schema", "StringLikelihood");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", this.Color, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        // Extension elements come last, after Color, matching their Order of 4.
        writer.WriteAny(this.Any);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute, whatever its name or namespace, is appended, so this method returns
        // true for all of them.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A known name counts only in the ONVIF namespace. Each match builds a fresh object
        // through its factory and lets it read its own content. A repeated Type, Brand, Model or
        // Color element replaces the earlier value rather than adding to it.
        switch (reader.LocalName)
        {
            case "Type":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Type = reader.ReadElementObject(static () => new StringLikelihood());
                    return true;
                }
                break;
            case "Brand":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Brand = reader.ReadElementObject(static () => new StringLikelihood());
                    return true;
                }
                break;
            case "Model":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Model = reader.ReadElementObject(static () => new StringLikelihood());
                    return true;
                }
                break;
            case "Color":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Color = reader.ReadElementObject(static () => new ColorDescriptor());
                    return true;
                }
                break;
        }

        // Any element not matched above is kept as an XmlElement, so this method returns true for
        // every element and never defers to the base class. This includes a Type in another
        // namespace.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays are handed to Trim only after every Append call for this element has run.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    #endregion

    #region Manual XML Static Maps

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Lazily builds the shared table. Racing first calls may each run BuildXmlMembers, but all
    /// receive the single array that was stored first.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => Volatile.Read(ref s_xmlMembers) ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    #endregion

    #region Manual XML Contract

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new VehicleInfo();

    /// <summary>
    /// Type is the only typed element marked required, while Brand, Model and Color are optional,
    /// and each of the four has a factory for a fresh nested object. Any is marked not optional,
    /// and its Create yields an empty array. The two catch-all members have blank names and null
    /// namespaces, and their CreateArray gives a sized array.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() =>
    [
        new XmlMember(
            "Type",
            XmlMemberKind.Element,
            typeof(StringLikelihood),
            typeof(StringLikelihood),
            XmlValueKind.Contract,
            false,
            "Type",
            "http://www.onvif.org/ver10/schema",
            Order: 0,
            Optional: false,
            Get: static o => ((VehicleInfo)o).Type,
            Set: static (o, v) => ((VehicleInfo)o).Type = (StringLikelihood?)v,
            Create: static () => new StringLikelihood(),
            CreateOptional: static () => (StringLikelihood)new StringLikelihood()),
        new XmlMember(
            "Brand",
            XmlMemberKind.Element,
            typeof(StringLikelihood),
            typeof(StringLikelihood),
            XmlValueKind.Contract,
            false,
            "Brand",
            "http://www.onvif.org/ver10/schema",
            Order: 1,
            Optional: true,
            Get: static o => ((VehicleInfo)o).Brand,
            Set: static (o, v) => ((VehicleInfo)o).Brand = (StringLikelihood?)v,
            Create: static () => new StringLikelihood(),
            CreateOptional: static () => (StringLikelihood)new StringLikelihood()),
        new XmlMember(
            "Model",
            XmlMemberKind.Element,
            typeof(StringLikelihood),
            typeof(StringLikelihood),
            XmlValueKind.Contract,
            false,
            "Model",
            "http://www.onvif.org/ver10/schema",
            Order: 2,
            Optional: true,
            Get: static o => ((VehicleInfo)o).Model,
            Set: static (o, v) => ((VehicleInfo)o).Model = (StringLikelihood?)v,
            Create: static () => new StringLikelihood(),
            CreateOptional: static () => (StringLikelihood)new StringLikelihood()),
        new XmlMember(
            "Color",
            XmlMemberKind.Element,
            typeof(ColorDescriptor),
            typeof(ColorDescriptor),
            XmlValueKind.Contract,
            false,
            "Color",
            "http://www.onvif.org/ver10/schema",
            Order: 3,
            Optional: true,
            Get: static o => ((VehicleInfo)o).Color,
            Set: static (o, v) => ((VehicleInfo)o).Color = (ColorDescriptor?)v,
            Create: static () => new ColorDescriptor(),
            CreateOptional: static () => (ColorDescriptor)new ColorDescriptor()),
        new XmlMember(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            XmlValueKind.XmlElement,
            true,
            "",
            null,
            Order: 4,
            Optional: false,
            Get: static o => ((VehicleInfo)o).Any,
            Set: static (o, v) => ((VehicleInfo)o).Any = (System.Xml.XmlElement[]?)v,
            Create: static () => new System.Xml.XmlElement[0],
            CreateArray: static count => new System.Xml.XmlElement[count]),
        new XmlMember(
            "AnyAttr",
            XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            Order: 0,
            Optional: true,
            Get: static o => ((VehicleInfo)o).AnyAttr,
            Set: static (o, v) => ((VehicleInfo)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
            Create: static () => new System.Xml.XmlAttribute[0],
            CreateArray: static count => new System.Xml.XmlAttribute[count])
    ];

    #endregion
}
