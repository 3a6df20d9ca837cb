/*
 * Maps an audio encoder configuration that extends ConfigurationEntity with an encoding name,
 * multicast settings, bitrate, sample rate and a SecureStreamingProtocolAlgorithm attribute. Every
 * hook also calls the ConfigurationEntity version. Writes put the base attributes and content
 * first. Reads try this type's own names first, then the base, then the catch-all arrays. Because
 * the catch-all branch always returns true, that order decides who owns a name, and anything
 * placed after it would never run. EndXmlRead calls the base before trimming the two catch-all
 * arrays.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioEncoder2Configuration : ConfigurationEntity {

    /// <summary>
    /// Kept as raw element text rather than mapped to the AudioEncoding enum, so any encoding name
    /// round-trips unchanged.
    /// </summary>
    private String encodingField;

    private MulticastConfiguration multicastField;

    /// <summary>
    /// Bitrate and SampleRate are value types with no presence flag. A missing element leaves 0,
    /// and both are always written, so 0 is emitted even when never set.
    /// </summary>
    private Int32 bitrateField;

    private Int32 sampleRateField;

    private XmlElement[] anyField;

    private String secureStreamingProtocolAlgorithmField;

    private XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Encoding {
        get {
            return this.encodingField;
        }
        set {
            this.encodingField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public MulticastConfiguration Multicast {
        get {
            return this.multicastField;
        }
        set {
            this.multicastField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int Bitrate {
        get {
            return this.bitrateField;
        }
        set {
            this.bitrateField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public int SampleRate {
        get {
            return this.sampleRateField;
        }
        set {
            this.sampleRateField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string SecureStreamingProtocolAlgorithm {
        get {
            return this.secureStreamingProtocolAlgorithmField;
        }
        set {
            this.secureStreamingProtocolAlgorithmField = value;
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
            return "AudioEncoder2Configuration";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", this.secureStreamingProtocolAlgorithmField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Base content comes first, then the children in Order 0 to 3, then the captured unknown
    /// elements, matching Order 4 on Any.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(this.bitrateField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SampleRate", writer.ToXml(this.sampleRateField));
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// This type's own attribute is checked before the base, so the base never sees it. If the base
    /// claims an attribute the method returns early; otherwise the attribute ends up in AnyAttr.
    /// Moving the Append above the base call would swallow every base attribute.
    /// </summary>
    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        if ((reader.LocalName == "SecureStreamingProtocolAlgorithm")) {
            if (String.IsNullOrEmpty(reader.NamespaceUri)) {
                this.secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                return true;
            }
        }
        if (base.ReadXmlAttribute(reader)) {
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// A known name in a foreign namespace breaks out of the switch, is offered to the base, and is
    /// otherwise stored in Any. For example, &lt;Bitrate&gt;64&lt;/Bitrate&gt; in the schema
    /// namespace sets bitrateField to 64 through ToInt32.
    /// </summary>
    protected override Boolean ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Encoding":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.encodingField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Multicast":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.multicastField = reader.ReadElementObject<MulticastConfiguration>((() => new MulticastConfiguration()));
                    return true;
                }
                break;
            case "Bitrate":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.bitrateField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            case "SampleRate":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sampleRateField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
        }
        if (base.ReadXmlElement(reader)) {
            return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
