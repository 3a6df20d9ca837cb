/*
 * Defines four XML contract types, for WS-Notification, ONVIF and SOAP 1.2 schemas, that write and
 * read their own XML through overrides of the XmlContract base. Writing goes through IXmlWriter:
 * WriteXmlAttributes emits attributes and WriteXmlContent emits child content. Reading goes
 * through IXmlReader: ReadXmlAttribute and ReadXmlElement return true when they consume a node,
 * ReadXmlText takes text, and EndXmlRead hands arrays grown by Append to reader.Trim. Each type
 * also has a shared, lazily built table of XmlMember descriptors. Its getter and setter lambdas
 * expose the same properties, so generic code can reach them without reflection.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Holds mixed content: child elements and text in one XmlNode array, plus an unqualified Dialect
/// attribute. XmlTypeName maps the class to the schema type name QueryExpressionType.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
public class QueryExpressionType1 : XmlContract
{
    /// <summary>
    /// ReadXmlElement and ReadXmlText both append here, so elements and text sit in the order they
    /// are read.
    /// </summary>
    private System.Xml.XmlNode[] anyField;
    private string dialectField;
    /// <summary>
    /// Shared by all instances and null until the first GetXmlMembers call builds it.
    /// </summary>
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlText]
    [System.Xml.Serialization.XmlAnyElement(Order = 0)]
    public System.Xml.XmlNode[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }

    [System.Xml.Serialization.XmlAttribute(DataType="anyURI")]
    public string Dialect
    {
        get
        {
            return this.dialectField;
        }
        set
        {
            this.dialectField = value;
        }
    }

    /// <summary>
    /// This differs from the class name; the schema type name written and matched is the one
    /// returned here.
    /// </summary>
    protected override string XmlTypeName => "QueryExpressionType";

    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // A null namespace makes Dialect unqualified, which matches the empty-namespace check in
        // ReadXmlAttribute.
        writer.WriteAttributeString(null, "Dialect", this.dialectField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only an unqualified Dialect is taken. A Dialect in any namespace, or any other
        // attribute, returns false and is not consumed.
        if (reader.LocalName == "Dialect" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.dialectField = reader.AttributeValue;
            return true;
        }

        return false;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Every child element is taken whatever its name or namespace, so this always returns
        // true.
        reader.Append(ref this.anyField, reader.ReadAnyNode());
        return true;
    }

    protected override void ReadXmlText(IXmlReader reader, string text)
    {
        // Text is wrapped as a node so that it keeps its place among the elements. For example,
        // content a<x/>b gives three entries: text a, element x, text b.
        reader.Append(ref this.anyField, reader.CreateTextNode(text));
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs after reading, on the array that Append grew during ReadXmlElement and ReadXmlText.
        reader.Trim(ref this.anyField);
    }

    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // Once the table is cached, the null-coalescing check skips the initializer. Under
        // contention LazyInitializer may run BuildXmlMembers more than once, but only one array is
        // stored and returned.
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Delegates to the static table, so every instance reports the same descriptors.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        // Gives generic code a blank instance of this exact type to fill.
        return new QueryExpressionType1();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        // Each entry pairs a property name, member kind and CLR types with lambdas that cast the
        // boxed instance and get or set that property. The Any entry also carries an empty-array
        // factory and a sized-array factory, n => new XmlNode[n].
        return new[]
        {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlNode[]), typeof(System.Xml.XmlNode), XmlValueKind.XmlNode, true, "", null, 0, false, o => ((QueryExpressionType1)o).Any, (o, v) => ((QueryExpressionType1)o).Any = (System.Xml.XmlNode[])v, null, null, () => new System.Xml.XmlNode[] { }, null, n => new System.Xml.XmlNode[n], null, null, null),
            new XmlMember("Dialect", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Dialect", null, 0, false, o => ((QueryExpressionType1)o).Dialect, (o, v) => ((QueryExpressionType1)o).Dialect = (string)v, null, null, null, null, null, null, null, null),
        };
    }
}

/// <summary>
/// Three optional boolean capability elements, each with its own Specified flag, an optional
/// Extension element and any attributes.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class RealTimeStreamingCapabilities : XmlContract
{
    private bool rTPMulticastField;
    /// <summary>
    /// When false, WriteXmlContent omits RTPMulticast; ReadXmlElement sets it to true. So a value
    /// of false is written as an element only when this flag is true.
    /// </summary>
    private bool rTPMulticastFieldSpecified;
    private bool rTP_TCPField;
    private bool rTP_TCPFieldSpecified;
    private bool rTP_RTSP_TCPField;
    private bool rTP_RTSP_TCPFieldSpecified;
    private RealTimeStreamingCapabilitiesExtension extensionField;
    /// <summary>
    /// The type has no named attributes, so every attribute read or written goes through this
    /// array.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlElement(Order = 0)]
    public bool RTPMulticast
    {
        get
        {
            return this.rTPMulticastField;
        }
        set
        {
            this.rTPMulticastField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RTPMulticastSpecified
    {
        get
        {
            return this.rTPMulticastFieldSpecified;
        }
        set
        {
            this.rTPMulticastFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public bool RTP_TCP
    {
        get
        {
            return this.rTP_TCPField;
        }
        set
        {
            this.rTP_TCPField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RTP_TCPSpecified
    {
        get
        {
            return this.rTP_TCPFieldSpecified;
        }
        set
        {
            this.rTP_TCPFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 2)]
    public bool RTP_RTSP_TCP
    {
        get
        {
            return this.rTP_RTSP_TCPField;
        }
        set
        {
            this.rTP_RTSP_TCPField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool RTP_RTSP_TCPSpecified
    {
        get
        {
            return this.rTP_RTSP_TCPFieldSpecified;
        }
        set
        {
            this.rTP_RTSP_TCPFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 3)]
    public RealTimeStreamingCapabilitiesExtension Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttribute]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "RealTimeStreamingCapabilities";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Setting RTPMulticast alone writes nothing. For example, RTPMulticast = true with
        // RTPMulticastSpecified = false emits no element, so callers must set both.
        if (this.rTPMulticastFieldSpecified)
        {
            // Elements are written in the order RTPMulticast, RTP_TCP, RTP_RTSP_TCP, Extension,
            // which follows the Order values 0 to 3 on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTPMulticast", writer.ToXml(this.rTPMulticastField));
        }

        if (this.rTP_TCPFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_TCP", writer.ToXml(this.rTP_TCPField));
        }

        if (this.rTP_RTSP_TCPFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_RTSP_TCP", writer.ToXml(this.rTP_RTSP_TCPField));
        }

        // The last two arguments give the element's schema type namespace and name. Extension has
        // no Specified flag, unlike the booleans.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RealTimeStreamingCapabilitiesExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Keeps every attribute of any name or namespace, so this always returns true.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A match needs both the local name and the ONVIF schema namespace; a same-named element
        // in another namespace falls through to false. Reading does not enforce order, and a
        // repeated element overwrites the earlier value.
        switch (reader.LocalName)
        {
            case "RTPMulticast" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.rTPMulticastField = reader.ToBoolean(reader.ReadElementText());
                // Marks the value as present so that writing it back emits the element again.
                this.rTPMulticastFieldSpecified = true;
                return true;
            case "RTP_TCP" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.rTP_TCPField = reader.ToBoolean(reader.ReadElementText());
                this.rTP_TCPFieldSpecified = true;
                return true;
            case "RTP_RTSP_TCP" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.rTP_RTSP_TCPField = reader.ToBoolean(reader.ReadElementText());
                this.rTP_RTSP_TCPFieldSpecified = true;
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // The factory gives ReadElementObject a new instance to fill.
                this.extensionField = reader.ReadElementObject<RealTimeStreamingCapabilitiesExtension>(() => new RealTimeStreamingCapabilitiesExtension());
                return true;
        }

        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs after reading, on the attribute array that Append grew.
        reader.Trim(ref this.anyAttrField);
    }

    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new RealTimeStreamingCapabilities();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        // The three booleans get lambdas for their Specified flags and default-value factories.
        // Extension and AnyAttr have no Specified flag, so null is passed in those places.
        return new[]
        {
            new XmlMember("RTPMulticast", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RTPMulticast", "http://www.onvif.org/ver10/schema", 0, true, o =>  ((RealTimeStreamingCapabilities)o).RTPMulticast, (o, v) =>  ((RealTimeStreamingCapabilities)o).RTPMulticast = (bool)v, o => ((RealTimeStreamingCapabilities)o).RTPMulticastSpecified, (o, v) => ((RealTimeStreamingCapabilities)o).RTPMulticastSpecified = v, () => (bool)default, () => (bool)default, null, null, null, null),
            new XmlMember("RTP_TCP", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RTP_TCP", "http://www.onvif.org/ver10/schema", 1, true, o =>  ((RealTimeStreamingCapabilities)o).RTP_TCP, (o, v) =>  ((RealTimeStreamingCapabilities)o).RTP_TCP = (bool)v, o => ((RealTimeStreamingCapabilities)o).RTP_TCPSpecified, (o, v) => ((RealTimeStreamingCapabilities)o).RTP_TCPSpecified = v, () => (bool)default, () => (bool)default, null, null, null, null),
            new XmlMember("RTP_RTSP_TCP", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RTP_RTSP_TCP", "http://www.onvif.org/ver10/schema", 2, true, o =>  ((RealTimeStreamingCapabilities)o).RTP_RTSP_TCP, (o, v) =>  ((RealTimeStreamingCapabilities)o).RTP_RTSP_TCP = (bool)v, o => ((RealTimeStreamingCapabilities)o).RTP_RTSP_TCPSpecified, (o, v) => ((RealTimeStreamingCapabilities)o).RTP_RTSP_TCPSpecified = v, () => (bool)default, () => (bool)default, null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(RealTimeStreamingCapabilitiesExtension), typeof(RealTimeStreamingCapabilitiesExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((RealTimeStreamingCapabilities)o).Extension, (o, v) => ((RealTimeStreamingCapabilities)o).Extension = (RealTimeStreamingCapabilitiesExtension)v, null, null, () => new RealTimeStreamingCapabilitiesExtension(), () => new RealTimeStreamingCapabilitiesExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RealTimeStreamingCapabilities)o).AnyAttr, (o, v) => ((RealTimeStreamingCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[] { }, null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}

/// <summary>
/// Carries only arbitrary child elements. It overrides no attribute or text hook, so it stores only
/// elements.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class RealTimeStreamingCapabilitiesExtension : XmlContract
{
    private System.Xml.XmlElement[] anyField;
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlAnyElement(Order = 0)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "RealTimeStreamingCapabilitiesExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // ReadAnyElement yields an XmlElement, and every child is accepted, so this always returns
        // true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }

    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new RealTimeStreamingCapabilitiesExtension();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        return new[]
        {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((RealTimeStreamingCapabilitiesExtension)o).Any, (o, v) => ((RealTimeStreamingCapabilitiesExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
        };
    }
}

/// <summary>
/// SOAP 1.2 reason text: a string value plus a language tag. XmlTypeName maps it to the schema name
/// reasontext.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.w3.org/2003/05/soap-envelope")]
public class Reasontext : XmlContract
{
    private string valueField;
    private string langField;
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlText]
    public string Value
    {
        get
        {
            return this.valueField;
        }
        set
        {
            this.valueField = value;
        }
    }

    [System.Xml.Serialization.XmlAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
    public string lang
    {
        get
        {
            return this.langField;
        }
        set
        {
            this.langField = value;
        }
    }

    protected override string XmlTypeName => "reasontext";

    protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // The attribute is written in the XML namespace, which the XML Namespaces rules bind to
        // the xml prefix, so it appears as xml:lang.
        writer.WriteAttributeString("http://www.w3.org/XML/1998/namespace", "lang", this.langField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteText(this.valueField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only lang in the XML namespace is taken; an unqualified lang returns false and is not
        // consumed.
        if (reader.LocalName == "lang" && reader.NamespaceUri == "http://www.w3.org/XML/1998/namespace")
        {
            this.langField = reader.AttributeValue;
            return true;
        }

        return false;
    }

    protected override void ReadXmlText(IXmlReader reader, string text)
    {
        // The text is stored as a plain string rather than as nodes, and each call assigns rather
        // than appends.
        this.valueField = text;
    }

    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new Reasontext();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        // The Value entry is of Text kind with an empty element name. The lang entry carries the
        // XML namespace so that generic code qualifies it the same way as WriteXmlAttributes.
        return new[]
        {
            new XmlMember("Value", XmlMemberKind.Text, typeof(string), typeof(string), XmlValueKind.Primitive, false, "", null, 0, false, o => ((Reasontext)o).Value, (o, v) => ((Reasontext)o).Value = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("lang", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "lang", "http://www.w3.org/XML/1998/namespace", 0, true, o => ((Reasontext)o).lang, (o, v) => ((Reasontext)o).lang = (string)v, null, null, null, null, null, null, null, null),
        };
    }
}
