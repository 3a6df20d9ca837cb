using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Simple content: the reference is the element's text, and the only attributes are the extra ones
/// it keeps.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDReference : SharpOnvifCommon.Xml.XmlContract
{
    private string valueField;
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlTextAttribute()]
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


    /// <summary>
    /// Gets the name of the XML type.
    /// </summary>
    protected override string XmlTypeName
    {
        get { return "OSDReference"; }
    }

    /// <summary>
    /// Gets the namespace of the XML type.
    /// </summary>
    protected override string XmlTypeNamespace
    {
        get { return Namespaces.tt; }
    }
    
    /// <summary>
    /// Writes the XML encoded attributes.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes the XML encoded element.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The value is written as text content, not as a child element.
        writer.WriteText(this.valueField);
    }

    /// <summary>
    /// Reads an XML attribute.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Reads the contents of a XmlText node.
    /// </summary>
    protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text)
    {
        // Text replaces the stored value rather than being appended to it.
        this.valueField = text;
    }
    
    /// <summary>
    /// Called when all of the child elements that have defined have been read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the attribute array grows while reading, so it is the only one trimmed.
        reader.Trim(ref this.anyAttrField);
    }
}
