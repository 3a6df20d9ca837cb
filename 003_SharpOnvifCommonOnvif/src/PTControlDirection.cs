/*
 * Serializes an ONVIF PT control direction: EFlip, Reverse and Extension child objects plus
 * captured extra attributes. WriteXmlContent writes the three children in Order sequence with
 * their XML type names, and the extra attributes come out through WriteXmlAttributes. On read,
 * every attribute is appended to anyAttrField, but only the three known elements in the schema
 * namespace are consumed. Any other element is returned as unhandled, because this class has no
 * element extras array.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PTControlDirection : XmlContract
{
    
    /// <summary>
    /// Stays null if no EFlip element is read, and that null is then passed to WriteElement on
    /// output.
    /// </summary>
    private EFlip eFlipField;
    
    private Reverse reverseField;
    
    private PTControlDirectionExtension extensionField;

    /// <summary>
    /// The only catch-all storage in this class; unknown child elements have no matching field.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public EFlip EFlip
    {
        get
        {
            return this.eFlipField;
        }
        set
        {
            this.eFlipField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Reverse Reverse
    {
        get
        {
            return this.reverseField;
        }
        set
        {
            this.reverseField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public PTControlDirectionExtension Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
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

    protected override string XmlTypeName => "PTControlDirection";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "EFlip", this.eFlipField, "http://www.onvif.org/ver10/schema", "EFlip");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Reverse", this.reverseField, "http://www.onvif.org/ver10/schema", "Reverse");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTControlDirectionExtension");
    }

    /// <summary>
    /// Returns true for every attribute, so none is reported back to the caller.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each known element is built by ReadElementObject from a fresh instance. A known name in a
    /// foreign namespace, or any other element, returns false.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "EFlip":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.eFlipField = reader.ReadElementObject(() => new EFlip());
                    return true;
                }
                break;
            case "Reverse":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.reverseField = reader.ReadElementObject(() => new Reverse());
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.extensionField = reader.ReadElementObject(() => new PTControlDirectionExtension());
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Only anyAttrField is passed to Trim, because no element array is appended to.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }
}
