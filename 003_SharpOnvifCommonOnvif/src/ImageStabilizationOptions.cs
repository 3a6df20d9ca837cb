/*
 * Lists the image stabilization a device offers: the modes it accepts, a FloatRange for the level,
 * and an optional extension, serialized to and from ONVIF schema XML. Mode repeats, so each Mode
 * element read is appended to an array, and on write each entry becomes its own element. Unknown
 * attributes are gathered into AnyAttr. Both arrays are passed to Trim when reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImageStabilizationOptions : XmlContract
{
    /// <summary>
    /// Holds one entry per Mode element, unlike ImageStabilization, which holds a single mode.
    /// </summary>
    private ImageStabilizationMode[] modeField;

    private FloatRange levelField;

    private ImageStabilizationOptionsExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("Mode", Order = 0)]
    public ImageStabilizationMode[] Mode
    {
        get
        {
            return modeField;
        }
        set
        {
            modeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public FloatRange Level
    {
        get
        {
            return levelField;
        }
        set
        {
            levelField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public ImageStabilizationOptionsExtension Extension
    {
        get
        {
            return extensionField;
        }
        set
        {
            extensionField = value;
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
        get { return "ImageStabilizationOptions"; }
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
        // For example, an array of two modes writes two sibling Mode elements, each holding the
        // EnumXml text of its value. A null array writes none.
        if (this.modeField != null) { for (int c_ = 0; c_ < this.modeField.Length; c_++) { var value = this.modeField[c_]; writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(value)); } }
        // Level and Extension are passed to WriteElement with no null check and no Specified flag,
        // and FloatRange is the declared type of Level.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", this.levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImageStabilizationOptionsExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Each Mode text is parsed with EnumXml.ParseImageStabilizationMode and appended rather
        // than assigned, because the element can repeat.
        if (reader.LocalName == "Mode" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref this.modeField, EnumXml.ParseImageStabilizationMode(reader.ReadElementText())); return true; }
        if (reader.LocalName == "Level" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.levelField = reader.ReadElementObject<FloatRange>(() => new FloatRange()); return true; }
        if (reader.LocalName == "Extension" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.extensionField = reader.ReadElementObject<ImageStabilizationOptionsExtension>(() => new ImageStabilizationOptionsExtension()); return true; }
        // Any other element returns false and is left unread.
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays filled through Append, the modes and the attributes, are trimmed here.
        reader.Trim(ref this.modeField);
        reader.Trim(ref this.anyAttrField);
    }
}
