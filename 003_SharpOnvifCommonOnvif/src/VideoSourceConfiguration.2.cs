/*
 * Describes how a video source is configured, on top of ConfigurationEntity: a source token, a
 * bounding rectangle, an extension, a ViewMode attribute, and retained unknown elements and
 * attributes. Both directions chain to ConfigurationEntity. Writing puts the base output first.
 * Reading tries this type's own names before the base and only then files leftovers into anyField
 * or anyAttrField. Because Any sits at Order 2, retained elements are always written between
 * Bounds and Extension.
 */
using System.Xml;

namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfiguration : ConfigurationEntity {

    private string sourceTokenField;

    private IntRectangle boundsField;

    private System.Xml.XmlElement[] anyField;

    private VideoSourceConfigurationExtension extensionField;

    /// <summary>
    /// Held as raw attribute text; no parsing or checking is done on read.
    /// </summary>
    private string viewModeField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string SourceToken {
        get {
            return this.sourceTokenField;
        }
        set {
            this.sourceTokenField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public IntRectangle Bounds {
        get {
            return this.boundsField;
        }
        set {
            this.boundsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public VideoSourceConfigurationExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ViewMode {
        get {
            return this.viewModeField;
        }
        set {
            this.viewModeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSourceConfiguration";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        // Written with no namespace, matching the read side, which accepts ViewMode only when its
        // namespace is empty.
        writer.WriteAttributeString(null, "ViewMode", viewModeField);
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        writer.WriteElementString(XmlTypeNamespace, "SourceToken", this.sourceTokenField);
        writer.WriteElement(XmlTypeNamespace, "Bounds", this.boundsField, XmlTypeNamespace, "IntRectangle");
        // For example, an unknown element that arrived after Extension is written back before it
        // here, between Bounds and Extension.
        writer.WriteAny(anyField);
        writer.WriteElement(XmlTypeNamespace, "Extension", this.extensionField, XmlTypeNamespace, "VideoSourceConfigurationExtension");
    }

    protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
    {
        // A ViewMode qualified with any namespace is not matched here. It falls through to the
        // base and then to anyAttrField.
        if (reader.LocalName == "ViewMode" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            viewModeField = reader.AttributeValue;
            return true;
        }
        if (base.ReadXmlAttribute(reader))
            return true;
        // Reached only after ConfigurationEntity declines, so every attribute is claimed and the
        // method always returns true.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "SourceToken" when reader.NamespaceUri == XmlTypeNamespace:
                this.sourceTokenField = reader.ReadElementText();
                return true;
            case "Bounds" when reader.NamespaceUri == XmlTypeNamespace:
                // Reading the same element twice keeps only the last value, since each case
                // assigns rather than appends.
                this.boundsField = reader.ReadElementObject(() => new IntRectangle());
                return true;
            case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                this.extensionField = reader.ReadElementObject(() => new VideoSourceConfigurationExtension());
                return true;
        }
        // The base is asked before the catch-all, so elements the base claims never end up in
        // anyField.
        if (base.ReadXmlElement(reader))
            return true;
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        // Trim runs on both arrays filled through Append, after the base has finished its own
        // end-of-read step.
        base.EndXmlRead(reader);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    #endregion // IXmlSerializable
}
