/*
 * Carries a width and height like VideoResolution, but keeps every unrecognised child element and
 * attribute so they survive a read-then-write round trip. Reading sends Width and Height into the
 * int fields and appends everything else to anyField or anyAttrField, and EndXmlRead then passes
 * both arrays to Trim. Writing emits the extra attributes first, then Width, Height and the
 * retained elements after them.
 */
using System.Xml;

namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoResolution2 : Xml.XmlContract
{

    private int widthField;

    private int heightField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public int Width {
        get {
            return this.widthField;
        }
        set {
            this.widthField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int Height {
        get {
            return this.heightField;
        }
        set {
            this.heightField = value;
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

    protected override string XmlTypeName => "VideoResolution2";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
    {
        // This type declares no named attributes, so every attribute read in goes to anyAttrField
        // and is written back here.
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        writer.WriteElementString(XmlTypeNamespace, "Width", writer.ToXml(this.widthField));
        writer.WriteElementString(XmlTypeNamespace, "Height", writer.ToXml(this.heightField));
        // Retained elements are always written after Height, whatever position they held in the
        // input.
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
    {
        // Always returns true, claiming every attribute.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Width" when reader.NamespaceUri == XmlTypeNamespace:
                this.widthField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Height" when reader.NamespaceUri == XmlTypeNamespace:
                this.heightField = reader.ToInt32(reader.ReadElementText());
                return true;
        }
        // Unlike VideoResolution, no element is reported as unhandled. Any child that is not a
        // schema-namespace Width or Height, including a Width in a foreign namespace, is kept
        // here.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    #endregion // IXmlSerializable
}
