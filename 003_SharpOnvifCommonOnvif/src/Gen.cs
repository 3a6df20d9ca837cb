/*
 * Defines four ONVIF schema types that write and read themselves as XML through the IXmlWriter and
 * IXmlReader hooks of XmlContract, and each publishes a static table of XmlMember descriptors. On
 * writing, a type with an AnyAttr array emits those attributes first. It then writes each known
 * child element in its Order sequence, and finally the leftover elements held in Any. On reading,
 * each child element is dispatched by local name and then by namespace: a match fills a typed
 * field, and everything else is appended to Any. EndXmlRead then passes every array built by
 * Append to reader.Trim. Each member table is built on first request and cached in a per-class
 * static field.
 */
using System;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Holds two boolean flags plus open-content element and attribute arrays. WriteXmlContent calls
/// WriteElementString for both flags unconditionally, so a fresh instance still sends its default
/// false values.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class SensorDataFilterOptions : XmlContract
{
    private bool sensorIDFilterSupportedField;
    private bool typeFilterSupportedField;
    /// <summary>
    /// Collects child elements whose name and namespace pair matches neither flag, so they can be
    /// written back later by WriteAny. It is null on a fresh instance.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    /// <summary>
    /// Every attribute met while reading ends up here, because ReadXmlAttribute claims all of them.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// The Order values 0, 1 and 2 match the sequence WriteXmlContent emits and the position
    /// arguments given in BuildXmlMembers.
    /// </summary>
    [XmlElement(Order = 0)]
    public bool SensorIDFilterSupported { get => sensorIDFilterSupportedField; set => sensorIDFilterSupportedField = value; }

    [XmlElement(Order = 1)]
    public bool TypeFilterSupported { get => typeFilterSupportedField; set => typeFilterSupportedField = value; }

    [XmlAnyElement(Order = 2)]
    public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

    protected override string XmlTypeName => "SensorDataFilterOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // ToXml turns the bool into element text and ReadXmlElement parses it back with ToBoolean,
        // so the two calls must stay paired if this member's type changes.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SensorIDFilterSupported", writer.ToXml(sensorIDFilterSupportedField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TypeFilterSupported", writer.ToXml(typeFilterSupportedField));
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is appended and true is returned, so none is rejected or left to the
        // caller; WriteXmlAttributes replays them through WriteAnyAttributes on the next write.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Dispatch is by local name first and namespace second. A SensorIDFilterSupported element
        // from any other namespace breaks out of the switch and is kept in Any rather than parsed.
        // Element order is not checked, and a repeated flag element overwrites the earlier value.
        switch (reader.LocalName)
        {
            case "SensorIDFilterSupported":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    sensorIDFilterSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "TypeFilterSupported":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    typeFilterSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
        }
        // This is the fallback for unmatched elements; because this path also returns true, the
        // method never reports an element as unhandled.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Runs after all attributes and children have been consumed. Each array built up by Append is
    /// passed to Trim here, so a new array field read with Append needs a matching Trim call.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>
    /// Cache for the member table, shared by all instances of this class and filled by the first
    /// GetXmlMembers call.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// The ??= skips the call once the cache is set. If threads race on the first call,
    /// LazyInitializer may run BuildXmlMembers more than once but publishes only one array, so
    /// every caller sees the same table.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
        s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>
    /// Returns a blank instance of this exact class, letting code that holds only an XmlContract
    /// create a new object of the same kind.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SensorDataFilterOptions();

    /// <summary>
    /// Builds one descriptor per property in declaration order. The getter and setter lambdas cast
    /// through object, and a setter such as (bool)v unboxes, so passing null throws
    /// NullReferenceException and a value of another type throws InvalidCastException. The number
    /// after the namespace matches each element's Order, while AnyAttr, as an attribute, uses 0.
    /// Only the array members supply an (n) =&gt; new T[n] factory.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [
        new SharpOnvifCommon.Xml.XmlMember(
            "SensorIDFilterSupported",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(bool),
            typeof(bool),
            SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            false,
            "SensorIDFilterSupported",
            "http://www.onvif.org/ver10/schema",
            0,
            false,
            (o) => ((SensorDataFilterOptions)o).SensorIDFilterSupported,
            (o, v) => ((SensorDataFilterOptions)o).SensorIDFilterSupported = (bool)v,
            null,
            null,
            () => (object)default(bool)!,
            () => (object)default(bool)!,
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "TypeFilterSupported",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(bool),
            typeof(bool),
            SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            false,
            "TypeFilterSupported",
            "http://www.onvif.org/ver10/schema",
            1,
            false,
            (o) => ((SensorDataFilterOptions)o).TypeFilterSupported,
            (o, v) => ((SensorDataFilterOptions)o).TypeFilterSupported = (bool)v,
            null,
            null,
            () => (object)default(bool)!,
            () => (object)default(bool)!,
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "Any",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            true,
            "",
            null,
            2,
            false,
            (o) => ((SensorDataFilterOptions)o).Any,
            (o, v) => ((SensorDataFilterOptions)o).Any = (System.Xml.XmlElement[])v,
            null,
            null,
            () => (object)new System.Xml.XmlElement[0],
            null,
            (n) => new System.Xml.XmlElement[n],
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "AnyAttr",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            0,
            true,
            (o) => ((SensorDataFilterOptions)o).AnyAttr,
            (o, v) => ((SensorDataFilterOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v,
            null,
            null,
            () => (object)new System.Xml.XmlAttribute[0],
            null,
            (n) => new System.Xml.XmlAttribute[n],
            null,
            null,
            null),
    ];
}

/// <summary>
/// Describes a shape through a bounding Rectangle, a centre Vector, any number of Polygon entries
/// and an Extension, each read and written as a nested XmlContract.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ShapeDescriptor : XmlContract
{
    private Rectangle boundingBoxField;
    private Vector centerOfGravityField;
    /// <summary>
    /// Polygon repeats: each Polygon child element read adds one entry, and each entry is written
    /// as its own Polygon element.
    /// </summary>
    private Polygon[] polygonField;
    private ShapeDescriptorExtension extensionField;
    private System.Xml.XmlElement[] anyField;
    private System.Xml.XmlAttribute[] anyAttrField;

    [XmlElement(Order = 0)]
    public Rectangle BoundingBox { get => boundingBoxField; set => boundingBoxField = value; }

    [XmlElement(Order = 1)]
    public Vector CenterOfGravity { get => centerOfGravityField; set => centerOfGravityField = value; }

    [XmlElement("Polygon", Order = 2)]
    public Polygon[] Polygon { get => polygonField; set => polygonField = value; }

    [XmlElement(Order = 3)]
    public ShapeDescriptorExtension Extension { get => extensionField; set => extensionField = value; }

    [XmlAnyElement(Order = 4)]
    public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

    protected override string XmlTypeName => "ShapeDescriptor";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>
    /// Emits elements in Order 0 to 4. Each WriteElement call passes the element's namespace and
    /// name, then the value, then the namespace and name of the value's schema type.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "BoundingBox", boundingBoxField, "http://www.onvif.org/ver10/schema", "Rectangle");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "CenterOfGravity", centerOfGravityField, "http://www.onvif.org/ver10/schema", "Vector");
        // A null array writes no Polygon elements, and an empty array writes none either, because
        // the loop runs zero times.
        if (polygonField is not null)
        {
            for (int c = 0; c < polygonField.Length; c++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Polygon", polygonField[c], "http://www.onvif.org/ver10/schema", "Polygon");
            }
        }
        // Extension is written after the polygons and before the open content, following the Order
        // numbering.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "ShapeDescriptorExtension");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each nested object is created by the factory lambda given to ReadElementObject and returned
    /// filled. Single-valued fields are plain assignments, so if BoundingBox appears twice, the
    /// second one wins.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "BoundingBox":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    boundingBoxField = reader.ReadElementObject<Rectangle>(() => new Rectangle());
                    return true;
                }
                break;
            case "CenterOfGravity":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    centerOfGravityField = reader.ReadElementObject<Vector>(() => new Vector());
                    return true;
                }
                break;
            case "Polygon":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // Appends rather than assigns: three Polygon elements cause three Append
                    // calls, one per element, in document order.
                    reader.Append(ref polygonField, reader.ReadElementObject(() => new Polygon()));
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    extensionField = reader.ReadElementObject<ShapeDescriptorExtension>(() => new ShapeDescriptorExtension());
                    return true;
                }
                break;
        }
        // Any element not handled above is kept here so WriteAny can emit it again, including a
        // known local name such as Polygon in a foreign namespace.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Polygon is trimmed together with Any and AnyAttr because it is also filled through Append.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref polygonField);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Uses the same caching pattern as the other types; the static field is per class, so each
    /// type builds and keeps its own table.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
        s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new ShapeDescriptor();

    /// <summary>
    /// Apart from the open-content arrays, Polygon is the only entry whose sixth argument is true
    /// and which supplies an array factory. Its member type is Polygon[] while its item type is
    /// Polygon, matching how ReadXmlElement appends single items.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [
        new SharpOnvifCommon.Xml.XmlMember(
            "BoundingBox",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(Rectangle),
            typeof(Rectangle),
            SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "BoundingBox",
            "http://www.onvif.org/ver10/schema",
            0,
            false,
            (o) => ((ShapeDescriptor)o).BoundingBox,
            (o, v) => ((ShapeDescriptor)o).BoundingBox = (Rectangle)v,
            null,
            null,
            () => (object)new Rectangle(),
            () => (object)new Rectangle(),
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "CenterOfGravity",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(Vector),
            typeof(Vector),
            SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "CenterOfGravity",
            "http://www.onvif.org/ver10/schema",
            1,
            false,
            (o) => ((ShapeDescriptor)o).CenterOfGravity,
            (o, v) => ((ShapeDescriptor)o).CenterOfGravity = (Vector)v,
            null,
            null,
            () => (object)new Vector(),
            () => (object)new Vector(),
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "Polygon",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(Polygon[]),
            typeof(Polygon),
            SharpOnvifCommon.Xml.XmlValueKind.Contract,
            true,
            "Polygon",
            "http://www.onvif.org/ver10/schema",
            2,
            true,
            (o) => ((ShapeDescriptor)o).Polygon,
            (o, v) => ((ShapeDescriptor)o).Polygon = (Polygon[])v,
            null,
            null,
            () => (object)new Polygon[0],
            () => (object)new Polygon(),
            (n) => new Polygon[n],
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "Extension",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(ShapeDescriptorExtension),
            typeof(ShapeDescriptorExtension),
            SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            3,
            true,
            (o) => ((ShapeDescriptor)o).Extension,
            (o, v) => ((ShapeDescriptor)o).Extension = (ShapeDescriptorExtension)v,
            null,
            null,
            () => (object)new ShapeDescriptorExtension(),
            () => (object)new ShapeDescriptorExtension(),
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "Any",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            true,
            "",
            null,
            4,
            false,
            (o) => ((ShapeDescriptor)o).Any,
            (o, v) => ((ShapeDescriptor)o).Any = (System.Xml.XmlElement[])v,
            null,
            null,
            () => (object)new System.Xml.XmlElement[0],
            null,
            (n) => new System.Xml.XmlElement[n],
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "AnyAttr",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            0,
            true,
            (o) => ((ShapeDescriptor)o).AnyAttr,
            (o, v) => ((ShapeDescriptor)o).AnyAttr = (System.Xml.XmlAttribute[])v,
            null,
            null,
            () => (object)new System.Xml.XmlAttribute[0],
            null,
            (n) => new System.Xml.XmlAttribute[n],
            null,
            null,
            null),
    ];
}

/// <summary>
/// Holds only open content: every child element, whatever its name or namespace, is appended to
/// Any, and nothing is parsed into typed fields.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ShapeDescriptorExtension : XmlContract
{
    private System.Xml.XmlElement[] anyField;

    [XmlAnyElement(Order = 0)]
    public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }

    /// <summary>
    /// These match the type name and namespace that ShapeDescriptor passes when it writes its
    /// Extension element.
    /// </summary>
    protected override string XmlTypeName => "ShapeDescriptorExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(anyField);
    }

    /// <summary>
    /// There is no switch here, so even an element named like a ShapeDescriptor member is stored
    /// unparsed.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Any is the only field filled with Append, so it is the only one trimmed.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
        s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new ShapeDescriptorExtension();

    /// <summary>
    /// The single AnyElement member has an empty element name and a null namespace, as the Any
    /// members of the other types do.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [
        new SharpOnvifCommon.Xml.XmlMember(
            "Any",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            true,
            "",
            null,
            0,
            false,
            (o) => ((ShapeDescriptorExtension)o).Any,
            (o, v) => ((ShapeDescriptorExtension)o).Any = (System.Xml.XmlElement[])v,
            null,
            null,
            () => (object)new System.Xml.XmlElement[0],
            null,
            (n) => new System.Xml.XmlElement[n],
            null,
            null,
            null),
    ];
}

/// <summary>
/// Lives in the humanbody analytics namespace but holds a ColorDescriptor, whose schema type is
/// written with the ver10 schema namespace.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
public class Shoes : XmlContract
{
    private string categoryField;
    private ColorDescriptor colorField;
    private System.Xml.XmlElement[] anyField;
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Category is plain text and is kept exactly as read, with no conversion or check on its
    /// value.
    /// </summary>
    [XmlElement(Order = 0)]
    public string Category { get => categoryField; set => categoryField = value; }

    [XmlElement(Order = 1)]
    public ColorDescriptor Color { get => colorField; set => colorField = value; }

    [XmlAnyElement(Order = 2)]
    public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

    protected override string XmlTypeName => "Shoes";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", categoryField);
        // The element namespace is humanbody while the last two arguments name the ColorDescriptor
        // type in the ver10 schema namespace. Only the element namespace is what ReadXmlElement
        // checks when reading it back.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Both names are matched only in the humanbody namespace. For example, a Color element in
        // the ver10 schema namespace is not parsed as a ColorDescriptor but appended to Any.
        switch (reader.LocalName)
        {
            case "Category":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                {
                    // The text is stored as ReadElementText returns it; unlike the boolean flags
                    // of SensorDataFilterOptions, there is no conversion step that could fail.
                    categoryField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Color":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                {
                    colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor());
                    return true;
                }
                break;
        }
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Both open-content arrays are filled through Append and are trimmed once reading ends.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
        s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Shoes();

    /// <summary>
    /// Category leaves both default-value slots and its factory as null, unlike the contract-typed
    /// Color, which supplies new ColorDescriptor() in both slots. Both carry Order positions 0 and
    /// 1 in the humanbody namespace.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [
        new SharpOnvifCommon.Xml.XmlMember(
            "Category",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            false,
            "Category",
            "http://www.onvif.org/ver20/analytics/humanbody",
            0,
            true,
            (o) => ((Shoes)o).Category,
            (o, v) => ((Shoes)o).Category = (string)v,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "Color",
            SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(ColorDescriptor),
            typeof(ColorDescriptor),
            SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "Color",
            "http://www.onvif.org/ver20/analytics/humanbody",
            1,
            true,
            (o) => ((Shoes)o).Color,
            (o, v) => ((Shoes)o).Color = (ColorDescriptor)v,
            null,
            null,
            () => (object)new ColorDescriptor(),
            () => (object)new ColorDescriptor(),
            null,
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "Any",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            true,
            "",
            null,
            2,
            false,
            (o) => ((Shoes)o).Any,
            (o, v) => ((Shoes)o).Any = (System.Xml.XmlElement[])v,
            null,
            null,
            () => (object)new System.Xml.XmlElement[0],
            null,
            (n) => new System.Xml.XmlElement[n],
            null,
            null,
            null),
        new SharpOnvifCommon.Xml.XmlMember(
            "AnyAttr",
            SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            0,
            true,
            (o) => ((Shoes)o).AnyAttr,
            (o, v) => ((Shoes)o).AnyAttr = (System.Xml.XmlAttribute[])v,
            null,
            null,
            () => (object)new System.Xml.XmlAttribute[0],
            null,
            (n) => new System.Xml.XmlAttribute[n],
            null,
            null,
            null),
    ];
}
