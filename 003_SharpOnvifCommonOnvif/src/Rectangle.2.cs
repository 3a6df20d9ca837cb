/*
 * Maps an ONVIF rectangle to XML as four float attributes, bottom, top, right and left, with no
 * child content. Values are written and parsed through the writer's and reader's float helpers.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS9113 // Parameter is unread.
#pragma warning disable SYSLIB0003 // The member is obsolete.

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class Rectangle : XmlContract {
    
    /// <summary>
    /// The four edges default to 0, and a read leaves an edge at 0 when its attribute is absent.
    /// </summary>
    private float bottomField;
    
    private float topField;
    
    private float rightField;
    
    private float leftField;
    
    /// <remarks/>
    [XmlAttribute()]
    public float bottom {
        get {
            return this.bottomField;
        }
        set {
            this.bottomField = value;
        }
    }
    
    /// <remarks/>
    [XmlAttribute()]
    public float top {
        get {
            return this.topField;
        }
        set {
            this.topField = value;
        }
    }
    
    /// <remarks/>
    [XmlAttribute()]
    public float right {
        get {
            return this.rightField;
        }
        set {
            this.rightField = value;
        }
    }
    
    /// <remarks/>
    [XmlAttribute()]
    public float left {
        get {
            return this.leftField;
        }
        set {
            this.leftField = value;
        }
    }

    protected override string XmlTypeName { get; } = "Rectangle";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// All four attributes are always written unqualified, even when an edge is still 0. An
    /// untouched rectangle therefore comes out with every attribute set to the writer's text for 0.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAttributeString(null, "bottom", writer.ToXml(this.bottomField));
        writer.WriteAttributeString(null, "top", writer.ToXml(this.topField));
        writer.WriteAttributeString(null, "right", writer.ToXml(this.rightField));
        writer.WriteAttributeString(null, "left", writer.ToXml(this.leftField));
    }

    /// <summary>
    /// Only unqualified attributes with these exact lowercase names are taken. A namespaced
    /// attribute or any other name returns false, since this type keeps no extra attributes.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        switch (reader.LocalName) {
            case "bottom" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.bottomField = reader.ToSingle(reader.AttributeValue);
                return true;
            case "top" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.topField = reader.ToSingle(reader.AttributeValue);
                return true;
            case "right" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.rightField = reader.ToSingle(reader.AttributeValue);
                return true;
            case "left" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.leftField = reader.ToSingle(reader.AttributeValue);
                return true;
        }
        return false;
    }
}
