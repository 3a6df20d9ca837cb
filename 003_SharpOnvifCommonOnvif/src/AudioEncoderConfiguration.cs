/*
 * Maps an audio encoder configuration that extends ConfigurationEntity with an AudioEncoding enum,
 * bitrate, sample rate, multicast settings and a session timeout. Writes put the base attributes
 * and content before this type's own. Reads offer each name to this type first, then to
 * ConfigurationEntity, and finally to the catch-all arrays. EndXmlRead trims those arrays after
 * calling the base version. EnumXml converts the encoding enum to and from text, while the timeout
 * stays as its raw duration text.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioEncoderConfiguration : ConfigurationEntity {

    /// <summary>
    /// Parsed from element text by EnumXml.ParseAudioEncoding and written back with EnumXml.ToXml;
    /// as an enum it is always written, even when never read.
    /// </summary>
    private AudioEncoding encodingField;

    private Int32 bitrateField;

    private Int32 sampleRateField;

    private MulticastConfiguration multicastField;

    /// <summary>
    /// An XML duration kept as the unparsed element text, so its value is never checked or
    /// normalized here and round-trips exactly as read.
    /// </summary>
    private String sessionTimeoutField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AudioEncoding Encoding {
        get {
            return this.encodingField;
        }
        set {
            this.encodingField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int Bitrate {
        get {
            return this.bitrateField;
        }
        set {
            this.bitrateField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int SampleRate {
        get {
            return this.sampleRateField;
        }
        set {
            this.sampleRateField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public MulticastConfiguration Multicast {
        get {
            return this.multicastField;
        }
        set {
            this.multicastField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=4, DataType="duration")]
    public string SessionTimeout {
        get {
            return this.sessionTimeoutField;
        }
        set {
            this.sessionTimeoutField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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
            return "AudioEncoderConfiguration";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Children follow the Order values 0 to 4 on the properties; they come after the base content
    /// and before the unknown elements in Any.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", EnumXml.ToXml(this.encodingField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(this.bitrateField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SampleRate", writer.ToXml(this.sampleRateField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", this.sessionTimeoutField);
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// This type has no attribute of its own. The base gets first claim, and whatever it declines
    /// is stored in AnyAttr, so every attribute is claimed.
    /// </summary>
    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        if (base.ReadXmlAttribute(reader)) {
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each case requires the schema namespace. For example,
    /// &lt;SampleRate&gt;16000&lt;/SampleRate&gt; there sets sampleRateField to 16000 through
    /// ToInt32. The same name in another namespace breaks out of the switch, is offered to the
    /// base, and then lands in Any.
    /// </summary>
    protected override Boolean ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Encoding":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.encodingField = EnumXml.ParseAudioEncoding(reader.ReadElementText());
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
            case "Multicast":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.multicastField = reader.ReadElementObject<MulticastConfiguration>((() => new MulticastConfiguration()));
                    return true;
                }
                break;
            case "SessionTimeout":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sessionTimeoutField = reader.ReadElementText();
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

    /// <summary>
    /// The base version runs first; then the two catch-all arrays grown by Append are trimmed.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
