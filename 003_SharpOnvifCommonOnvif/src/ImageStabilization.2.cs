/*
 * Describes an image stabilization setting, made up of a mode, an optional level and an optional
 * extension, and serializes it as ONVIF schema XML. Attributes of any name are kept in AnyAttr on
 * read and written back on write. Child elements are matched by both name and namespace. Mode is
 * always written and Level only when LevelSpecified is set. The attribute array is passed to Trim
 * when reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImageStabilization : XmlContract
{
    private ImageStabilizationMode modeField;

    private float levelField;

    /// <summary>
    /// ReadXmlElement sets this flag when a Level element is read, but the Level setter leaves it
    /// alone. Code that sets Level must therefore also set this flag for the value to be written.
    /// </summary>
    private bool levelFieldSpecified;

    private ImageStabilizationExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public ImageStabilizationMode Mode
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
    public float Level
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

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LevelSpecified
    {
        get
        {
            return levelFieldSpecified;
        }
        set
        {
            levelFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public ImageStabilizationExtension Extension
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
        get { return "ImageStabilization"; }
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
        // Mode has no Specified flag, so its current value is always written, and that is the enum
        // default if Mode was never set.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
        if (this.levelFieldSpecified) writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        // Extension is passed to WriteElement whether or not it was ever set.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImageStabilizationExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is appended to anyAttrField whatever its name, and the method always
        // returns true.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.LocalName == "Mode" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.modeField = EnumXml.ParseImageStabilizationMode(reader.ReadElementText()); return true; }
        if (reader.LocalName == "Level" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.levelField = reader.ToSingle(reader.ReadElementText()); this.levelFieldSpecified = true; return true; }
        if (reader.LocalName == "Extension" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.extensionField = reader.ReadElementObject<ImageStabilizationExtension>(() => new ImageStabilizationExtension()); return true; }
        // Elements other than Mode, Level and Extension in the ONVIF schema namespace return false
        // and are not read here.
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }
}
