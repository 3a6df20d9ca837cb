/*
 * Describes a video source on top of DeviceEntity: a frame rate, a nested resolution, imaging
 * settings and an extension, plus any extra attributes. Every hook defers to DeviceEntity in a
 * fixed order. When writing, the base puts out its attributes and content before this type's own.
 * When reading, the base gets the first claim on attributes, but this type gets the first claim on
 * elements. Nested objects are written and read through VideoResolution, ImagingSettings and
 * VideoSourceExtension, each tagged with its schema type name.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSource : DeviceEntity {

    /// <summary>
    /// Parsed with ToSingle, so a value such as 29.97 is held as a float rather than rounded to an
    /// int.
    /// </summary>
    private float framerateField;

    private VideoResolution resolutionField;

    private ImagingSettings imagingField;

    private VideoSourceExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public float Framerate
    {
        get
        {
            return this.framerateField;
        }
        set
        {
            this.framerateField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public VideoResolution Resolution
    {
        get
        {
            return this.resolutionField;
        }
        set
        {
            this.resolutionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ImagingSettings Imaging
    {
        get
        {
            return this.imagingField;
        }
        set
        {
            this.imagingField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public VideoSourceExtension Extension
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

    /// <remarks/>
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

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSource";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        // Base content comes first so the derived elements follow the DeviceEntity ones, matching
        // schema extension order.
        base.WriteXmlContent(writer);
        writer.WriteElementString(XmlTypeNamespace, "Framerate", writer.ToXml(this.framerateField));
        writer.WriteElement(XmlTypeNamespace, "Resolution", this.resolutionField, XmlTypeNamespace, "VideoResolution");
        writer.WriteElement(XmlTypeNamespace, "Imaging", this.imagingField, XmlTypeNamespace, "ImagingSettings");
        writer.WriteElement(XmlTypeNamespace, "Extension", this.extensionField, XmlTypeNamespace, "VideoSourceExtension");
    }

    protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
    {
        // DeviceEntity gets first pick of every attribute, and only those it declines land in
        // anyAttrField. As a result this method never rejects an attribute.
        if (base.ReadXmlAttribute(reader))
            return true;
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Framerate" when reader.NamespaceUri == XmlTypeNamespace:
                this.framerateField = reader.ToSingle(reader.ReadElementText());
                return true;
            case "Resolution" when reader.NamespaceUri == XmlTypeNamespace:
                // Each nested element is read into a fresh instance from the factory and assigned,
                // so a second Resolution element replaces the first rather than merging with it.
                this.resolutionField = reader.ReadElementObject<VideoResolution>(() => new VideoResolution());
                return true;
            case "Imaging" when reader.NamespaceUri == XmlTypeNamespace:
                this.imagingField = reader.ReadElementObject<ImagingSettings>(() => new ImagingSettings());
                return true;
            case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                this.extensionField = reader.ReadElementObject<VideoSourceExtension>(() => new VideoSourceExtension());
                return true;
        }
        // Elements not named here, or named here but in another namespace, are offered to
        // DeviceEntity, and its answer becomes the result.
        return base.ReadXmlElement(reader);
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        // Base cleanup runs before this type trims its own attribute array.
        base.EndXmlRead(reader);
        reader.Trim(ref anyAttrField);
    }

    #endregion // IXmlSerializable
}
