/*
 * Maps one pane-layout entry of the ONVIF ver10 schema to and from XML: a Pane string and an Area
 * rectangle, plus open-ended extra elements and attributes. The write side emits the attributes
 * held in AnyAttr, then Pane, Area and the stored extra elements. The read side fills the same
 * fields and sends every attribute and every unmatched child element to reader.Append. EndXmlRead
 * then passes both arrays to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PaneLayout : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// Kept as plain element text: ReadXmlElement stores what ReadElementText returns, and
    /// WriteXmlContent writes it back unchanged.
    /// </summary>
    private string paneField;

    private Rectangle areaField;

    /// <summary>
    /// Collects each child element that is not Pane or Area in the ver10 schema namespace, so such
    /// content is written back after Area.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Pane
    {
        get
        {
            return this.paneField;
        }
        set
        {
            this.paneField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Rectangle Area
    {
        get
        {
            return this.areaField;
        }
        set
        {
            this.areaField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

    protected override string XmlTypeName => "PaneLayout";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The write order Pane, Area, then the extra elements matches the Order values 0, 1 and 2
        // on the properties.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Pane", paneField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Area", areaField, "http://www.onvif.org/ver10/schema", "Rectangle");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Matching checks the local name first, then the namespace. A name match in the wrong
        // namespace breaks out of the switch and is kept as an extra element rather than rejected.
        switch (reader.LocalName)
        {
            case "Pane":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    paneField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Area":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    areaField = reader.ReadElementObject(() => new Rectangle());
                    return true;
                }
                break;
        }
        // This method returns true on every path, so any child element, known or not, is consumed
        // here.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
