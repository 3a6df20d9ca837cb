/*
 * Serializes a description made of Category, Grain and Style text elements and a Color element
 * holding a ColorDescriptor, plus open slots for extra elements and attributes, in the humanbody
 * analytics namespace. It derives straight from XmlContract, and none of its read or write methods
 * call a base implementation. Reading sends every attribute to AnyAttr, and any element that is
 * not one of the four known names in the humanbody namespace goes to Any. Writing emits the
 * attributes, then the four elements in order, then the raw nodes.
 */
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(TypeName="Tops", Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
public partial class Tops : XmlContract {
    
    private string categoryField;
    
    private ColorDescriptor colorField;
    
    private string grainField;
    
    private string styleField;
    
    private XmlElement[] anyField;
    
    /// <summary>
    /// Catch-all for attributes: this type defines no named attributes, so every attribute read is
    /// stored here.
    /// </summary>
    private XmlAttribute[] anyAttrField;
    [System.Xml.Serialization.XmlElement(Order=0)]
    public string Category {
        get {
            return this.categoryField;
        }
        set {
            this.categoryField = value;
        }
    }
    [System.Xml.Serialization.XmlElement(Order=1)]
    public ColorDescriptor Color {
        get {
            return this.colorField;
        }
        set {
            this.colorField = value;
        }
    }
    [System.Xml.Serialization.XmlElement(Order=2)]
    public string Grain {
        get {
            return this.grainField;
        }
        set {
            this.grainField = value;
        }
    }
    [System.Xml.Serialization.XmlElement(Order=3)]
    public string Style {
        get {
            return this.styleField;
        }
        set {
            this.styleField = value;
        }
    }
    [System.Xml.Serialization.XmlAnyElement(Order=4)]
    public XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    [System.Xml.Serialization.XmlAnyAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }
    protected override string XmlTypeName => "Tops";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";
    private static XmlMember[]? s_xmlMembers;
    /// <summary>
    /// Only the captured raw attributes are written; no base call is made here.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
        // The element sits in the humanbody namespace, but its declared type name is
        // ColorDescriptor in the ver10 schema namespace, so the two namespace arguments differ.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Grain", this.grainField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Style", this.styleField);
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// Unconditionally appends the current attribute to anyAttrField and returns true, so no
    /// attribute is rejected or handed elsewhere.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    /// <summary>
    /// Known names are claimed only in the humanbody namespace; a Category element in another
    /// namespace, for example, breaks out of the switch and is kept as a raw element in anyField.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Category":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                    // Text content is read as a plain string; Category, Grain and Style get no
                    // further parsing.
                    this.categoryField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Color":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                    // The nested ColorDescriptor is created fresh and filled through
                    // ReadElementObject.
                    this.colorField = reader.ReadElementObject(static () => new ColorDescriptor());
                    return true;
                }
                break;
            case "Grain":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                    this.grainField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Style":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                    this.styleField = reader.ReadElementText();
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Called once reading ends; both collected arrays are passed by reference to Trim so it may
    /// replace them.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    /// <summary>
    /// Caches the member table in s_xmlMembers; EnsureInitialized publishes one array even when
    /// first calls race, and later calls skip it through the null check.
    /// </summary>
    public static new IReadOnlyList<XmlMember> GetXmlMembers() {
        XmlMember[]? members = s_xmlMembers;
        if (members is null) {
            members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        return members;
    }
    /// <summary>
    /// Instance-level access to the same shared static table, so every Tops object returns the same
    /// list.
    /// </summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    /// <summary>
    /// Gives metadata-driven readers a blank Tops to fill.
    /// </summary>
    public override XmlContract CreateXmlInstance() {
        return new Tops();
    }
    /// <summary>
    /// Returns the local members without a Combine step, unlike the ExtensibleDocumented-based
    /// types. Element orders 0 to 4 match WriteXmlContent; AnyAttr uses order 0 and is the only one
    /// of the two catch-all members marked optional.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        return [
            new XmlMember(
                "Category",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                isArray: false,
                name: "Category",
                ns: "http://www.onvif.org/ver20/analytics/humanbody",
                order: 0,
                isOptional: true,
                get: static o => ((Tops)o).Category,
                set: static (o, v) => ((Tops)o).Category = (string)v!),
            new XmlMember(
                "Color",
                XmlMemberKind.Element,
                typeof(ColorDescriptor),
                typeof(ColorDescriptor),
                XmlValueKind.Contract,
                isArray: false,
                name: "Color",
                ns: "http://www.onvif.org/ver20/analytics/humanbody",
                order: 1,
                isOptional: true,
                get: static o => ((Tops)o).Color,
                set: static (o, v) => ((Tops)o).Color = (ColorDescriptor)v,
                createContract: static () => new ColorDescriptor(),
                createContractItem: static () => new ColorDescriptor()),
            new XmlMember(
                "Grain",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                isArray: false,
                name: "Grain",
                ns: "http://www.onvif.org/ver20/analytics/humanbody",
                order: 2,
                isOptional: true,
                get: static o => ((Tops)o).Grain,
                set: static (o, v) => ((Tops)o).Grain = (string)v!),
            new XmlMember(
                "Style",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                isArray: false,
                name: "Style",
                ns: "http://www.onvif.org/ver20/analytics/humanbody",
                order: 3,
                isOptional: true,
                get: static o => ((Tops)o).Style,
                set: static (o, v) => ((Tops)o).Style = (string)v!),
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                isArray: true,
                name: "",
                ns: null,
                order: 4,
                isOptional: false,
                get: static o => ((Tops)o).Any,
                set: static (o, v) => ((Tops)o).Any = (XmlElement[])v,
                createArray: static () => new XmlElement[0],
                createArrayOfSize: static n => new XmlElement[n]),
            new XmlMember(
                "AnyAttr",
                XmlMemberKind.AnyAttribute,
                typeof(XmlAttribute[]),
                typeof(XmlAttribute),
                XmlValueKind.XmlAttribute,
                isArray: true,
                name: "",
                ns: null,
                order: 0,
                isOptional: true,
                get: static o => ((Tops)o).AnyAttr,
                set: static (o, v) => ((Tops)o).AnyAttr = (XmlAttribute[])v,
                createArray: static () => new XmlAttribute[0],
                createArrayOfSize: static n => new XmlAttribute[n])];
    }
}
