/*
 * Maps one colour cluster inside a ColorDescriptor: a Color, an optional float Weight and a
 * ColorCovariance, all as child elements, plus catch-all arrays for unknown content. Unlike its
 * sibling types, it has no XmlTypeAttribute and no XmlTypeName or XmlTypeNamespace override, and
 * ColorDescriptor writes it with a null type name. Reading fills the three known children when
 * they are in the schema namespace and sends every other element to Any.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


public class ColorDescriptorColorCluster : SharpOnvifCommon.Xml.XmlContract {
    
    private Color colorField;
    
    private float weightField;

    /// <summary>
    /// Weight is a value type, so this flag is the only record of whether a Weight element was
    /// present. It starts false, and the Weight setter does not change it.
    /// </summary>
    private bool weightFieldSpecified;
    
    private ColorCovariance covarianceField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public Color Color {
        get {
            return this.colorField;
        }
        set {
            this.colorField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public float Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool WeightSpecified {
        get {
            return this.weightFieldSpecified;
        }
        set {
            this.weightFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ColorCovariance Covariance {
        get {
            return this.covarianceField;
        }
        set {
            this.covarianceField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Color and Covariance are written through WriteElement with their schema type names. Weight
    /// is plain element text from writer.ToXml and appears only when WeightSpecified is true. The
    /// calls follow the Order values 0 to 3.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "Color");
        if ((this.weightFieldSpecified == true)) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Weight", writer.ToXml(this.weightField));
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Covariance", this.covarianceField, "http://www.onvif.org/ver10/schema", "ColorCovariance");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Every path returns true. Known names in the schema namespace fill fields, and any other
    /// element, including a Weight in a different namespace, is appended to Any.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "Color":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // A second Color element overwrites the first, because the field is assigned
                    // directly; Covariance behaves the same way.
                    this.colorField = reader.ReadElementObject(delegate { return new Color(); });
                    return true;
                }
                break;
            case "Weight":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Weight is element text rather than an attribute, so the whole text is read
                    // and then parsed with reader.ToSingle. The flag is set only after parsing
                    // returns.
                    this.weightField = reader.ToSingle(reader.ReadElementText());
                    this.weightFieldSpecified = true;
                    return true;
                }
                break;
            case "Covariance":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.covarianceField = reader.ReadElementObject(delegate { return new ColorCovariance(); });
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Only Any and AnyAttr are filled by Append, so only they are trimmed.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
}
