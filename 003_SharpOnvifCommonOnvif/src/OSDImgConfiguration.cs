using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Image overlay settings: one image reference plus an optional extension. The only attributes it
/// has are the extra ones it keeps.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDImgConfiguration : SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// Holds the anyURI text exactly as read; it is not parsed into a Uri.
    /// </summary>
    private string imgPathField;
    private OSDImgConfigurationExtension extensionField;
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Reference to the Image file
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
    public string ImgPath
    {
        get
        {
            return this.imgPathField;
        }
        set
        {
            this.imgPathField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public OSDImgConfigurationExtension Extension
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


    /// <summary>
    /// Gets the name of the XML type.
    /// </summary>
    protected override string XmlTypeName
    {
        get { return "OSDImgConfiguration"; }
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
        // ImgPath is written before Extension, matching Order 0 and 1.
        writer.WriteElementString(Namespaces.tt, "ImgPath", this.imgPathField);
        writer.WriteElement(Namespaces.tt, "Extension", this.extensionField, Namespaces.tt, "OSDImgConfigurationExtension");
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
    /// Sets the value of a child element.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch(reader.LocalName)
        {
            case "ImgPath":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    // A second ImgPath element replaces the first, because only the last value
                    // read is kept.
                    this.imgPathField = reader.ReadElementText();
                    return true;
                }
                break;
            }
    
            case "Extension":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.extensionField = reader.ReadElementObject<OSDImgConfigurationExtension>(()=>new OSDImgConfigurationExtension());
                    return true;
                }
                break;
            }
        }

        // Unknown or misnamespaced children are not consumed here.
        return false;
    }
    
    /// <summary>
    /// Called when all of the child elements that have defined have been read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the attribute array needs trimming; the other fields are single values.
        reader.Trim(ref this.anyAttrField);
    }
}
