/*
 * Maps the schema element that lists audio decoder options to and from XML, through the
 * XmlContract hooks it overrides. Its four optional children are an AACDecOptions, a
 * G711DecOptions, a G726DecOptions and an extension object. WriteXmlContent writes each of them,
 * and ReadXmlElement recognizes each one by local name plus schema namespace and builds it with
 * reader.ReadElementObject and a factory. Attributes all go to the AnyAttr array: reader.Append
 * grows it while reading, and EndXmlRead then passes it to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioDecoderConfigurationOptions : XmlContract {

    /// <summary>
    /// Holds the child read from an AACDecOptions element; if that element appears again, the
    /// assignment replaces the earlier object rather than merging into it.
    /// </summary>
    private AACDecOptions aACDecOptionsField;

    private G711DecOptions g711DecOptionsField;

    private G726DecOptions g726DecOptionsField;

    private AudioDecoderConfigurationOptionsExtension extensionField;

    /// <summary>
    /// Attributes that have no named property; since this type declares none, ReadXmlAttribute
    /// sends every attribute here.
    /// </summary>
    private XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AACDecOptions AACDecOptions {
        get {
            return this.aACDecOptionsField;
        }
        set {
            this.aACDecOptionsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public G711DecOptions G711DecOptions {
        get {
            return this.g711DecOptionsField;
        }
        set {
            this.g711DecOptionsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public G726DecOptions G726DecOptions {
        get {
            return this.g726DecOptionsField;
        }
        set {
            this.g726DecOptionsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public AudioDecoderConfigurationOptionsExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            return "AudioDecoderConfigurationOptions";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Children are written in the same order as the Order values 0 to 3 on the properties. The
    /// last pair of arguments names each child's schema type, which for Extension differs from the
    /// element name.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AACDecOptions", this.aACDecOptionsField, "http://www.onvif.org/ver10/schema", "AACDecOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "G711DecOptions", this.g711DecOptionsField, "http://www.onvif.org/ver10/schema", "G711DecOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "G726DecOptions", this.g726DecOptionsField, "http://www.onvif.org/ver10/schema", "G726DecOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AudioDecoderConfigurationOptionsExtension");
    }

    /// <summary>
    /// With no named attributes, every attribute is claimed by appending it to AnyAttr and
    /// returning true.
    /// </summary>
    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each case checks the namespace as well as the local name, so a matching name in another
    /// namespace breaks out of the switch like an unknown element. Returning false leaves such
    /// elements unclaimed, because this type has no Any array to keep them in.
    /// </summary>
    protected override Boolean ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "AACDecOptions":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.aACDecOptionsField = reader.ReadElementObject<AACDecOptions>((() => new AACDecOptions()));
                    return true;
                }
                break;
            case "G711DecOptions":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.g711DecOptionsField = reader.ReadElementObject<G711DecOptions>((() => new G711DecOptions()));
                    return true;
                }
                break;
            case "G726DecOptions":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.g726DecOptionsField = reader.ReadElementObject<G726DecOptions>((() => new G726DecOptions()));
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.extensionField = reader.ReadElementObject<AudioDecoderConfigurationOptionsExtension>((() => new AudioDecoderConfigurationOptionsExtension()));
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Only the attribute array is grown by Append here, so it is the only one passed to Trim.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyAttrField);
    }
}
