/*
 * Describes a classification as a free-text Type plus a float Likelihood, with room for extra
 * elements and attributes. Writing emits the extra attributes, then Type, Likelihood and the
 * captured extra elements in Order sequence. Reading fills Type and Likelihood from
 * schema-namespace elements and appends everything else to the extras arrays, which are passed to
 * Trim when reading ends. Both read hooks return true for every input.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OtherType : XmlContract
{
    
    private string typeField;
    
    /// <summary>
    /// A float parsed with reader.ToSingle and written with writer.ToXml. If it is absent on read
    /// it stays 0, and it is still written.
    /// </summary>
    private float likelihoodField;
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public float Likelihood
    {
        get
        {
            return this.likelihoodField;
        }
        set
        {
            this.likelihoodField = value;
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

    protected override string XmlTypeName => "OtherType";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Likelihood", writer.ToXml(this.likelihoodField));
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// This type declares no named attributes, so every attribute is appended to anyAttrField.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// A Type or Likelihood element in another namespace breaks out of the switch and is stored in
    /// anyField with the unknown elements, not parsed.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Type":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.typeField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Likelihood":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.likelihoodField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
        }

        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Called with both arrays that the read hooks grow by one item per call.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
