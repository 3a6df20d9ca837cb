/*
 * Maps an ONVIF ColorspaceRange to and from XML: FloatRange elements for X, Y and Z, followed by a
 * Colorspace element, with extra attributes kept in AnyAttr. It mirrors the fields of Color, but
 * here the coordinates are nested ranges and Colorspace is element text instead of an attribute.
 * Reading accepts only these four child names in the schema namespace, and there is no catch-all
 * for other elements.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ColorspaceRange : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Each axis is a FloatRange read as a nested element; if the X element is missing, this field
    /// stays unset.
    /// </summary>
    private FloatRange xField;
    
    private FloatRange yField;
    
    private FloatRange zField;
    
    private string colorspaceField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public FloatRange X {
        get {
            return this.xField;
        }
        set {
            this.xField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public FloatRange Y {
        get {
            return this.yField;
        }
        set {
            this.yField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public FloatRange Z {
        get {
            return this.zField;
        }
        set {
            this.zField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="anyURI")]
    public string Colorspace {
        get {
            return this.colorspaceField;
        }
        set {
            this.colorspaceField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get { return "ColorspaceRange"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes X, Y, Z and Colorspace in the Order 0 to 3 sequence declared on the properties.
    /// Nothing follows them, because this type keeps no unknown elements.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "X", this.xField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Y", this.yField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Z", this.zField, "http://www.onvif.org/ver10/schema", "FloatRange");
        // Colorspace goes out through WriteElementString as plain text, the counterpart of
        // ReadElementText on input.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Colorspace", this.colorspaceField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Known names need the exact schema namespace. Anything else, such as an X element in another
    /// namespace, returns false rather than being stored. A repeated X replaces the earlier range.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "X":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.xField = reader.ReadElementObject(delegate { return new FloatRange(); });
                    return true;
                }
                break;
            case "Y":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.yField = reader.ReadElementObject(delegate { return new FloatRange(); });
                    return true;
                }
                break;
            case "Z":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.zField = reader.ReadElementObject(delegate { return new FloatRange(); });
                    return true;
                }
                break;
            case "Colorspace":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The element text is stored as read, with no URI parsing.
                    this.colorspaceField = reader.ReadElementText();
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Only AnyAttr is filled through Append, so only it is trimmed; the FloatRange fields are
    /// assigned directly.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyAttrField);
    }
}
}
