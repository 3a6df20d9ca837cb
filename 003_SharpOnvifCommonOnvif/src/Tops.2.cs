/*
 * Holds category, grain and style as text and a color descriptor, each as a child element in its
 * own namespace, plus open lists of extra elements and attributes. Writing emits the four known
 * elements in fixed order, followed by the extra elements. Reading matches children by both local
 * name and namespace and stores anything unmatched, so no child or attribute of the input is
 * rejected.
 */
namespace SharpOnvifCommon.Onvif;
using System.Xml;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
public class Tops: XmlContract {
    
    private string categoryField;
    
    private ColorDescriptor colorField;
    
    private string grainField;
    
    private string styleField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Category {
        get {
            return this.categoryField;
        }
        set {
            this.categoryField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ColorDescriptor Color {
        get {
            return this.colorField;
        }
        set {
            this.colorField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Grain {
        get {
            return this.grainField;
        }
        set {
            this.grainField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string Style {
        get {
            return this.styleField;
        }
        set {
            this.styleField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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

    /// <inheritdoc />
    protected override string XmlTypeName => "Tops";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // No base attributes are written; the only attributes emitted are the extra ones collected
        // in anyAttrField.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
        // The element sits in this class's namespace, but its declared type, ColorDescriptor,
        // belongs to the ONVIF schema namespace.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Grain", this.grainField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Style", this.styleField);
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is captured as raw XML, since this type declares none of its own.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A child matches only when both local name and namespace agree; for example, a Category
        // element in the ONVIF schema namespace does not match and ends up in the any list.
        switch (reader.LocalName) {
            case "Category" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                this.categoryField = reader.ReadElementText();
                return true;
            case "Color" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
                return true;
            case "Grain" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                this.grainField = reader.ReadElementText();
                return true;
            case "Style" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                this.styleField = reader.ReadElementText();
                return true;
        }
        // Unmatched children are kept as raw XML instead of being rejected, and the method always
        // reports the element handled; base element handling is never consulted.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Called after reading finishes; passes both lists filled by Append to Trim.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
#pragma warning restore 1591
