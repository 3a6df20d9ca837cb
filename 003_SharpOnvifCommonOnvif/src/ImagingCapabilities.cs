/*
 * Holds the address of an imaging service and maps it to and from ONVIF schema XML. XAddr is the
 * only child element. Its serialization attribute types it as anyURI, but it is held and written
 * as plain text. Attributes of any name are collected into AnyAttr on read, written back on write,
 * and trimmed when reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImagingCapabilities : XmlContract
{
    private string xAddrField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0, DataType = "anyURI")]
    public string XAddr
    {
        get
        {
            return xAddrField;
        }
        set
        {
            xAddrField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return anyAttrField;
        }
        set
        {
            anyAttrField = value;
        }
    }

    protected override string XmlTypeName
    {
        get { return "ImagingCapabilities"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // XAddr has no Specified flag and is passed to WriteElementString whatever its value, null
        // included.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // The text is stored exactly as read, with no URI parsing, and any other element returns
        // false.
        if (reader.LocalName == "XAddr" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.xAddrField = reader.ReadElementText(); return true; }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }
}
