/*
 * Maps the OSD configuration options element to and from XML by hand through the XmlContract
 * overrides. It holds the device's overlay limits, the allowed overlay types and positions, the
 * text and image option blocks, and an extension block. On write, WriteXmlAttributes emits only
 * the captured extra attributes, and WriteXmlContent emits the children in the same order as the
 * Order values on the properties. On read, every attribute is collected into AnyAttr, and each
 * child in the tt namespace is routed by local name to its field. Repeated Type and PositionOption
 * elements are appended to arrays, and EndXmlRead then passes those arrays and AnyAttr to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Available options for OSD transmitted in the Media profile
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDConfigurationOptions : Xml.XmlContract
{
    /// <summary>
    /// Single-valued child: if a document repeats MaximumNumberOfOSDs, each read replaces the
    /// field, so the last one wins.
    /// </summary>
    private MaximumNumberOfOSDs maximumNumberOfOSDsField;
    /// <summary>
    /// Filled one entry per Type element during reading, unlike the single-valued fields, which are
    /// overwritten.
    /// </summary>
    private OSDType[] typeField;
    /// <summary>
    /// Stored and written as raw strings; nothing in this class limits the values to the positions
    /// named in the property summary.
    /// </summary>
    private string[] positionOptionField;
    private OSDTextOptions textOptionField;
    private OSDImgOptions imageOptionField;
    private OSDConfigurationOptionsExtension extensionField;
    /// <summary>
    /// Receives every attribute of this element, because ReadXmlAttribute has no named cases.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Maximum number of text and image OSD configurations supported by the device
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public MaximumNumberOfOSDs MaximumNumberOfOSDs
    {
        get
        {
            return this.maximumNumberOfOSDsField;
        }
        set
        {
            this.maximumNumberOfOSDsField = value;
        }
    }

    /// <summary>
    /// Configurable OSD types
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Type", Order=1)]
    public OSDType[] Type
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

    /// <summary>
    /// List of camera-supported OSD positions
    ///  
    /// Upper-Left
    /// UpperRight
    /// Lower-Left
    /// Lower-Right
    /// Custom
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("PositionOption", Order=2)]
    public string[] PositionOption
    {
        get
        {
            return this.positionOptionField;
        }
        set
        {
            this.positionOptionField = value;
        }
    }

    /// <summary>
    /// Configuration parameters for the text overlays
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public OSDTextOptions TextOption
    {
        get
        {
            return this.textOptionField;
        }
        set
        {
            this.textOptionField = value;
        }
    }

    /// <summary>
    /// Configuration parameters for the image overlays
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public OSDImgOptions ImageOption
    {
        get
        {
            return this.imageOptionField;
        }
        set
        {
            this.imageOptionField = value;
        }
    }

    /// <summary>
    /// Last child in both the Order sequence and the write sequence.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public OSDConfigurationOptionsExtension Extension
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
        get { return "OSDConfigurationOptions"; }
    }

    /// <summary>
    /// Gets the namespace of the XML type.
    /// </summary>
    protected override string XmlTypeNamespace
    {
        // Same namespace that ReadXmlElement requires of every child before it accepts it.
        get { return Namespaces.tt; }
    }
    
    /// <summary>
    /// Writes the XML encoded attributes.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // No named attributes exist on this type, so only the captured extras are written back.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes the XML encoded element.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The first pair of arguments is the element name and the second is the XML type name;
        // they match here but differ for TextOption and ImageOption below.
        writer.WriteElement(Namespaces.tt, "MaximumNumberOfOSDs", this.maximumNumberOfOSDsField, Namespaces.tt, "MaximumNumberOfOSDs");
        // A null array writes no Type elements at all; an empty array produces the same output.
        if (this.typeField != null)
        {
            for (int ii = 0; ii < this.typeField.Length; ii++)
            {
                // EnumXml.ToXml turns each enum value into its text form, the counterpart of
                // EnumXml.ParseOSDType used when reading.
                writer.WriteElementString(Namespaces.tt, "Type", EnumXml.ToXml(this.typeField[ii]));
            }
        }

        if (this.positionOptionField != null)
        {
            for (int ii = 0; ii < this.positionOptionField.Length; ii++)
            {
                writer.WriteElementString(Namespaces.tt, "PositionOption", this.positionOptionField[ii]);
            }
        }

        // The element name TextOption and the type name OSDTextOptions differ, which is why both
        // are passed.
        writer.WriteElement(Namespaces.tt, "TextOption", this.textOptionField, Namespaces.tt, "OSDTextOptions");
        writer.WriteElement(Namespaces.tt, "ImageOption", this.imageOptionField, Namespaces.tt, "OSDImgOptions");
        writer.WriteElement(Namespaces.tt, "Extension", this.extensionField, Namespaces.tt, "OSDConfigurationOptionsExtension");
    }

    /// <summary>
    /// Reads an XML attribute.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Always returns true, because any attribute, whatever its name or namespace, is kept in
        // AnyAttr.
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Sets the value of a child element.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Children are matched by local name alone, so the order in which they arrive is not
        // checked here.
        switch(reader.LocalName)
        {
            case "MaximumNumberOfOSDs":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.maximumNumberOfOSDsField = reader.ReadElementObject<MaximumNumberOfOSDs>(()=>new MaximumNumberOfOSDs());
                    return true;
                }
                break;
            }
    
            case "Type":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    // Each Type element adds one entry. For example, two Type elements in the
                    // input give a two-entry array.
                    reader.Append(ref this.typeField, EnumXml.ParseOSDType(reader.ReadElementText()));
                    return true;
                }
                break;
            }
    
            case "PositionOption":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    reader.Append(ref this.positionOptionField, reader.ReadElementText());
                    return true;
                }
                break;
            }
    
            case "TextOption":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.textOptionField = reader.ReadElementObject<OSDTextOptions>(()=>new OSDTextOptions());
                    return true;
                }
                break;
            }
    
            case "ImageOption":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.imageOptionField = reader.ReadElementObject<OSDImgOptions>(()=>new OSDImgOptions());
                    return true;
                }
                break;
            }
    
            case "Extension":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.extensionField = reader.ReadElementObject<OSDConfigurationOptionsExtension>(()=>new OSDConfigurationOptionsExtension());
                    return true;
                }
                break;
            }
        }

        // Reached for an unknown local name, or for a known name in a namespace other than tt
        // after its case breaks.
        return false;
    }
    
    /// <summary>
    /// Called when all of the child elements that have defined have been read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the array fields filled through Append are passed to Trim; the single object fields
        // are left as read.
        reader.Trim(ref this.typeField);
        reader.Trim(ref this.positionOptionField);
        reader.Trim(ref this.anyAttrField);
    }
}
