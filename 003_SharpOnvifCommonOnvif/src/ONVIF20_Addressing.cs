/*
 * Maps two WS-Addressing types to and from XML through the XmlContract hooks. Each class names its
 * schema type and writes its attributes, then its content. On read it handles one attribute,
 * element or text node per call, then ends with EndXmlRead. ReferenceParametersType has no fixed
 * members and carries whatever elements and attributes appear. RelatesToType holds a text value,
 * one named attribute and any extra attributes.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

/// <remarks/>
[XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
public partial class ReferenceParametersType : XmlContract {
    
    /// <summary>
    /// Child elements collected one at a time by Append while reading, and passed whole to WriteAny
    /// when writing.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <remarks/>
    [XmlAnyElement(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get; } = "ReferenceParametersType";

    protected override string XmlTypeNamespace { get; } = "http://www.w3.org/2005/08/addressing";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Claims every attribute, so none is ever reported as unhandled; each one is added to the
    /// attribute array.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Also accepts every child element, because this type has no named members to match first.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trim runs on both arrays that Append built up, once all attributes and elements have been
    /// read.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}

/// <remarks/>
[XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
public partial class RelatesToType : XmlContract {
    
    private string valueField;
    
    private string relationshipTypeField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <remarks/>
    [XmlText(DataType="anyURI")]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
    
    /// <remarks/>
    [XmlAttribute()]
    public string RelationshipType {
        get {
            return this.relationshipTypeField;
        }
        set {
            this.relationshipTypeField = value;
        }
    }
    
    /// <remarks/>
    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RelatesToType";

    protected override string XmlTypeNamespace { get; } = "http://www.w3.org/2005/08/addressing";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // RelationshipType is written without a namespace, ahead of any extra attributes.
        writer.WriteAttributeString(null, "RelationshipType", this.relationshipTypeField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteText(this.valueField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Only an unqualified RelationshipType attribute fills the field. The same local name in
        // another namespace falls through and is kept among the extra attributes, so this method
        // never returns false.
        if (reader.LocalName == "RelationshipType" && string.IsNullOrEmpty(reader.NamespaceUri)) {
            this.relationshipTypeField = reader.AttributeValue;
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// The element's text content becomes Value as given; no anyURI check happens here.
    /// </summary>
    protected override void ReadXmlText(IXmlReader reader, string text) {
        this.valueField = text;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyAttrField);
    }
}
