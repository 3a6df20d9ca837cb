/*
 * Carries one address string, XAddr, plus open-ended extra elements and attributes, as an ONVIF
 * schema XML contract. On write, captured attributes go on the start element, then XAddr, then the
 * extra elements. On read, XAddr is kept only when it is in the schema namespace. Every other
 * child element goes to Any and every attribute to AnyAttr, and EndXmlRead passes both to Trim.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ReplayCapabilities : SharpOnvifCommon.Xml.XmlContract {
    
    private string xAddrField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;


    /// <summary>
    /// DataType anyURI steers XmlSerializer only; the hand-written read and write below treat XAddr
    /// as plain text and apply no URI check.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
    public string XAddr {
        get {
            return this.xAddrField;
        }
        set {
            this.xAddrField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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

    protected override string XmlTypeName => "ReplayCapabilities";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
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
            case "XAddr":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // A repeated XAddr element overwrites the earlier value instead of accumulating.
                this.xAddrField = reader.ReadElementText();
                return true;
            }

        }

        // Catches unmatched names and XAddr from a foreign namespace; always returns true, so
        // nothing is reported unhandled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
