/*
 * Maps the image overlay options element to and from XML, holding the allowed image paths, an
 * extension block, and four attributes: the supported formats plus maximum byte size, width and
 * height. The three integer limits each carry a Specified flag. Reading sets the flag, and writing
 * emits the attribute only while the flag is true, so an absent attribute and a zero value stay
 * distinct. Attributes without a namespace are matched by name, and anything else falls into
 * AnyAttr. ImagePath elements accumulate into an array that EndXmlRead passes to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Parameter list for an image overlay
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDImgOptions : SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// One entry is added per ImagePath element read; written back as one ImagePath element per
    /// entry.
    /// </summary>
    private string[] imagePathField;
    private OSDImgOptionsExtension extensionField;
    /// <summary>
    /// Unlike ImagePath, this list travels as a single attribute value rather than as repeated
    /// elements.
    /// </summary>
    private string[] formatsSupportedField;
    /// <summary>
    /// An int defaults to 0, so maxSizeFieldSpecified records whether the value was actually
    /// present.
    /// </summary>
    private int maxSizeField;
    /// <summary>
    /// Set to true by ReadXmlAttribute. Assigning MaxSize through its property does not set it, so
    /// the caller must also set MaxSizeSpecified or the attribute is not written.
    /// </summary>
    private bool maxSizeFieldSpecified;
    private int maxWidthField;
    private bool maxWidthFieldSpecified;
    private int maxHeightField;
    private bool maxHeightFieldSpecified;
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// In the options the paths of the supported image files for the overlay
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("ImagePath", Order=0, DataType="anyURI")]
    public string[] ImagePath
    {
        get
        {
            return this.imagePathField;
        }
        set
        {
            this.imagePathField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public OSDImgOptionsExtension Extension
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

    /// <summary>
    /// Image formats supported by the device for OSD
    /// GIF
    /// PNG
    /// JPEG
    /// BMP
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string[] FormatsSupported
    {
        get
        {
            return this.formatsSupportedField;
        }
        set
        {
            this.formatsSupportedField = value;
        }
    }

    /// <summary>
    /// Maximum byte size allowed for individual image OSD
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int MaxSize
    {
        get
        {
            return this.maxSizeField;
        }
        set
        {
            this.maxSizeField = value;
        }
    }

    /// <summary>
    /// Excluded from XmlSerializer output; it only steers the hand-written WriteXmlAttributes path.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxSizeSpecified
    {
        get
        {
            return this.maxSizeFieldSpecified;
        }
        set
        {
            this.maxSizeFieldSpecified = value;
        }
    }

    /// <summary>
    /// Maximum width of the image OSD in pixels
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int MaxWidth
    {
        get
        {
            return this.maxWidthField;
        }
        set
        {
            this.maxWidthField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxWidthSpecified
    {
        get
        {
            return this.maxWidthFieldSpecified;
        }
        set
        {
            this.maxWidthFieldSpecified = value;
        }
    }

    /// <summary>
    /// Maximum height of the image OSD in pixels
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int MaxHeight
    {
        get
        {
            return this.maxHeightField;
        }
        set
        {
            this.maxHeightField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxHeightSpecified
    {
        get
        {
            return this.maxHeightFieldSpecified;
        }
        set
        {
            this.maxHeightFieldSpecified = value;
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
        get { return "OSDImgOptions"; }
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
        // Written without any flag check, unlike the three integer limits that follow.
        writer.WriteAttributeString(null, "FormatsSupported", writer.JoinList(this.formatsSupportedField));
        // Example: with maxSizeField 0 and the flag false, no MaxSize attribute appears; with the
        // flag true, MaxSize is written from 0.
        if (this.maxSizeFieldSpecified)
        {
            writer.WriteAttributeString(null, "MaxSize", writer.ToXml(this.maxSizeField));
        }

        if (this.maxWidthFieldSpecified)
        {
            writer.WriteAttributeString(null, "MaxWidth", writer.ToXml(this.maxWidthField));
        }

        if (this.maxHeightFieldSpecified)
        {
            writer.WriteAttributeString(null, "MaxHeight", writer.ToXml(this.maxHeightField));
        }

        // Captured extra attributes are written after the named ones.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes the XML encoded element.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // A null array writes no ImagePath elements.
        if (this.imagePathField != null)
        {
            for (int ii = 0; ii < this.imagePathField.Length; ii++)
            {
                writer.WriteElementString(Namespaces.tt, "ImagePath", this.imagePathField[ii]);
            }
        }

        writer.WriteElement(Namespaces.tt, "Extension", this.extensionField, Namespaces.tt, "OSDImgOptionsExtension");
    }

    /// <summary>
    /// Reads an XML attribute.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch(reader.LocalName)
        {
            case "FormatsSupported":
            {
                // Only unqualified attributes match; a namespaced attribute with the same local
                // name breaks out and is stored in AnyAttr.
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    // The whole attribute value is assigned at once, so a second FormatsSupported
                    // attribute would replace the first rather than extend it.
                    this.formatsSupportedField = reader.SplitList(reader.AttributeValue);
                    return true;
                }
                break;
            }
    
            case "MaxSize":
            {
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    // Example: MaxWidth="320" in the input sets maxWidthField to 320 and its flag
                    // to true, so a later write emits MaxWidth again.
                    this.maxSizeField = reader.ToInt32(reader.AttributeValue);
                    this.maxSizeFieldSpecified = true;
                    return true;
                }
                break;
            }
    
            case "MaxWidth":
            {
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.maxWidthField = reader.ToInt32(reader.AttributeValue);
                    this.maxWidthFieldSpecified = true;
                    return true;
                }
                break;
            }
    
            case "MaxHeight":
            {
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.maxHeightField = reader.ToInt32(reader.AttributeValue);
                    this.maxHeightFieldSpecified = true;
                    return true;
                }
                break;
            }
        }
        // Reached for unknown names and for known names in a namespace; the method therefore
        // returns true for every attribute.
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
            case "ImagePath":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    // Repeated ImagePath elements each add an entry rather than replacing the
                    // field.
                    reader.Append(ref this.imagePathField, reader.ReadElementText());
                    return true;
                }
                break;
            }
    
            case "Extension":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.extensionField = reader.ReadElementObject<OSDImgOptionsExtension>(()=>new OSDImgOptionsExtension());
                    return true;
                }
                break;
            }
        }

        // Reached for an unknown name, or for a known name outside the tt namespace.
        return false;
    }
    
    /// <summary>
    /// Called when all of the child elements that have defined have been read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // formatsSupportedField is not passed to Trim because it is assigned whole from SplitList,
        // not built with Append.
        reader.Trim(ref this.imagePathField);
        reader.Trim(ref this.anyAttrField);
    }
}
