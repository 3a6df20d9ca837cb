/*
 * Maps one entry of audio encoder options: an AudioEncoding value plus the bitrates and sample
 * rates supported for it, with unknown children and attributes kept and written back. Each integer
 * list is written as a wrapper element containing one Items child per value. It is read back
 * through ReadWrappedArray, whose callback parses and appends each value. The class derives
 * directly from XmlContract, so no base hooks are called, and AnyAttr receives every attribute
 * because none is named.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioEncoderConfigurationOption : XmlContract {

    /// <summary>
    /// Converted with EnumXml in both directions and always written, so an entry read without an
    /// Encoding element still emits the enum's default value.
    /// </summary>
    private AudioEncoding encodingField;

    /// <summary>
    /// Stays null until an Items value from a BitrateList is appended to it; EndXmlRead then passes
    /// it to Trim.
    /// </summary>
    private Int32[] bitrateListField;

    private Int32[] sampleRateListField;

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

    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[] BitrateList {
        get {
            return this.bitrateListField;
        }
        set {
            this.bitrateListField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[] SampleRateList {
        get {
            return this.sampleRateListField;
        }
        set {
            this.sampleRateListField = value;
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
            return "AudioEncoderConfigurationOption";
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

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", EnumXml.ToXml(this.encodingField));
        // A null list skips the wrapper entirely. For {64000, 128000}, the output is a BitrateList
        // with two Items elements, 64000 then 128000, each formatted by ToXml.
        if ((this.bitrateListField != null)) {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "BitrateList");
            for (var i = 0; (i < this.bitrateListField.Length); i = (i + 1)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.bitrateListField[i]));
            }
            writer.WriteEndElement();
        }
        if ((this.sampleRateListField != null)) {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateList");
            for (var i = 0; (i < this.sampleRateListField.Length); i = (i + 1)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.sampleRateListField[i]));
            }
            writer.WriteEndElement();
        }
        writer.WriteAny(this.anyField);
    }

    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Known names match only in the schema namespace. Anything else, including a known name in
    /// another namespace, is appended to Any, so this method always claims the element.
    /// </summary>
    protected override Boolean ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Encoding":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.encodingField = EnumXml.ParseAudioEncoding(reader.ReadElementText());
                    return true;
                }
                break;
            case "BitrateList":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The callback handles one Items element: its text goes through ToInt32, and
                    // the result is appended to the bitrate array in document order.
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", (() => {
                        reader.Append(ref this.bitrateListField, reader.ToInt32(reader.ReadElementText()));
                    }));
                    return true;
                }
                break;
            case "SampleRateList":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", (() => {
                        reader.Append(ref this.sampleRateListField, reader.ToInt32(reader.ReadElementText()));
                    }));
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims the four arrays that Append can grow during reading.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.bitrateListField);
        reader.Trim(ref this.sampleRateListField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
