/*
 * Maps an ONVIF access-control attribute element to and from XML through overrides of the
 * XmlContract hooks. On write it emits Name and Value as unqualified attributes, then any extra
 * attributes, then the captured child elements. On read it keeps Name and Value and appends every
 * other attribute and every child element to the two extras arrays. Trim is called on those arrays
 * when the read ends.
 */
using SharpOnvifCommon.Xml;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/pacs")]
public class OnvifAttribute : XmlContract
{
    
    /// <summary>
    /// Holds every child element of the XML element, because ReadXmlElement claims all of them.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private string nameField;
    
    private string valueField;

    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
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
    /// The XML type name is Attribute rather than the class name. The namespace below is the pacs
    /// one, not the common schema namespace that the other types here use.
    /// </summary>
    protected override string XmlTypeName => "Attribute";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/pacs";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAttributeString(null, "Name", this.nameField);
        writer.WriteAttributeString(null, "Value", this.valueField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Returns true in every case, because an attribute the switch does not consume is kept in
    /// anyAttrField instead of being reported as unknown.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Name":
                // Only an unqualified Name counts here. A Name with a namespace prefix breaks out
                // of the switch and is stored with the extra attributes.
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.nameField = reader.AttributeValue;
                    return true;
                }
                break;

            case "Value":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.valueField = reader.AttributeValue;
                    return true;
                }
                break;
        }

        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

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
