/*
 * Maps the CodingCapabilities element in the ONVIF schema namespace to an object and back. Writing
 * emits the three capability elements in their declared order and then any unrecognised elements
 * kept in Any. Attributes come only from AnyAttr, because the type declares none of its own.
 * Reading dispatches each child element by local name and namespace: matches go into the typed
 * fields and everything else goes into Any, so foreign content survives a read-write round trip.
 * EndXmlRead then passes both catch-all arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class CodingCapabilities : SharpOnvifCommon.Xml.XmlContract {
    
    private AudioEncoderConfigurationOptions audioEncodingCapabilitiesField;
    
    private AudioDecoderConfigurationOptions audioDecodingCapabilitiesField;
    
    private VideoDecoderConfigurationOptions videoDecodingCapabilitiesField;
    
    /// <summary>
    /// Collects child elements that match none of the three capability names in the schema
    /// namespace, in the order they are read.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Holds every attribute on the element, since this type has no named attributes to match
    /// against.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AudioEncoderConfigurationOptions AudioEncodingCapabilities {
        get {
            return this.audioEncodingCapabilitiesField;
        }
        set {
            this.audioEncodingCapabilitiesField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AudioDecoderConfigurationOptions AudioDecodingCapabilities {
        get {
            return this.audioDecodingCapabilitiesField;
        }
        set {
            this.audioDecodingCapabilitiesField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VideoDecoderConfigurationOptions VideoDecodingCapabilities {
        get {
            return this.videoDecodingCapabilitiesField;
        }
        set {
            this.videoDecodingCapabilitiesField = value;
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

    /// <summary>
    /// Name and namespace this type reports to the XmlContract base; the namespace matches the one
    /// in the XmlTypeAttribute on the class.
    /// </summary>
    protected override string XmlTypeName { get { return "CodingCapabilities"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The calls follow the Order values 0 to 2 on the properties, with Any last at Order 3, so
    /// reordering them changes the output sequence. Each call passes both the element name and its
    /// schema type name.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioEncodingCapabilities", this.audioEncodingCapabilitiesField, "http://www.onvif.org/ver10/schema", "AudioEncoderConfigurationOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioDecodingCapabilities", this.audioDecodingCapabilitiesField, "http://www.onvif.org/ver10/schema", "AudioDecoderConfigurationOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoDecodingCapabilities", this.videoDecodingCapabilitiesField, "http://www.onvif.org/ver10/schema", "VideoDecoderConfigurationOptions");
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Every attribute is appended to AnyAttr, so this always returns true.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// A known local name in another namespace breaks out of the switch and lands in Any, as does
    /// any unknown name. For example, a VideoDecodingCapabilities element with an empty namespace
    /// is kept as raw XML and not parsed. A repeated capability element replaces the earlier
    /// object, because the fields are assigned rather than appended. Every path returns true.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "AudioEncodingCapabilities":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The delegate supplies a new AudioEncoderConfigurationOptions for
                    // ReadElementObject to build its result from.
                    this.audioEncodingCapabilitiesField = reader.ReadElementObject(delegate { return new AudioEncoderConfigurationOptions(); });
                    return true;
                }
                break;
            case "AudioDecodingCapabilities":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.audioDecodingCapabilitiesField = reader.ReadElementObject(delegate { return new AudioDecoderConfigurationOptions(); });
                    return true;
                }
                break;
            case "VideoDecodingCapabilities":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.videoDecodingCapabilitiesField = reader.ReadElementObject(delegate { return new VideoDecoderConfigurationOptions(); });
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Runs after the attributes and children have been read; both arrays that Append built up are
    /// passed to reader.Trim.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
}
