/*
 * Serializes a single ReverseMode value as the Mode element, converting through EnumXml in both
 * directions, alongside open-ended extra elements and attributes. Writing emits captured
 * attributes, then Mode, then Any. Reading turns Mode text back into the enum, captures every
 * other element and attribute, and trims both arrays in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Reverse : SharpOnvifCommon.Xml.XmlContract {
    
    private ReverseMode modeField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;


    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ReverseMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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

    protected override string XmlTypeName => "Reverse";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Mode has no Specified flag, so it is always written; an instance whose Mode was never
        // set writes the enum's default value.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // How unknown mode text is handled is decided inside EnumXml.ParseReverseMode, not
                // here.
                this.modeField = EnumXml.ParseReverseMode(reader.ReadElementText());
                return true;
            }

        }

        // Unmatched elements, and Mode from a foreign namespace, are kept in Any; this method
        // never returns false.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
