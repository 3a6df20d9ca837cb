/*
 * Acts as an open extension point: it keeps every child element in anyField and every attribute in
 * anyAttrField and writes them back the same way. Both read hooks return true for all input.
 * EndXmlRead calls Trim on the two arrays that Append grows during reading.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTControlDirectionExtension : XmlContract
{
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <summary>
    /// The Namespace restriction applies to XmlSerializer only. ReadXmlElement here appends
    /// elements without checking their namespace.
    /// </summary>
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

    protected override string XmlTypeName => "PTControlDirectionExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Always returns true, so no child element reaches the caller as unhandled.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
