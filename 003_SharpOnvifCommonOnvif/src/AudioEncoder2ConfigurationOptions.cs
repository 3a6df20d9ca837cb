/*
 * Maps the options offered for one encoding: the encoding name, lists of supported bitrates and
 * sample rates, and the secure streaming algorithms as a single list-valued attribute. Both
 * integer lists are wrapped arrays, meaning a BitrateList or SampleRateList element that holds one
 * Items child per value. They are written by explicit loops and read back through
 * ReadWrappedArray, whose callback appends each parsed Items value. Unknown children and
 * attributes are kept in Any and AnyAttr, and EndXmlRead trims all four arrays that Append grew
 * during reading.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioEncoder2ConfigurationOptions : XmlContract {

    private String encodingField;

    private Int32[] bitrateListField;

    private Int32[] sampleRateListField;

    private XmlElement[] anyField;

    /// <summary>
    /// Several algorithm names travel in one attribute: JoinList combines them when writing, and
    /// SplitList breaks the attribute value apart when reading.
    /// </summary>
    private String[] secureStreamingProtocolAlgorithmsField;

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

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string[] SecureStreamingProtocolAlgorithms {
        get {
            return this.secureStreamingProtocolAlgorithmsField;
        }
        set {
            this.secureStreamingProtocolAlgorithmsField = value;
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
            return "AudioEncoder2ConfigurationOptions";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithms", writer.JoinList(this.secureStreamingProtocolAlgorithmsField));
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
        // A null list writes no wrapper at all, while an empty array writes an empty BitrateList
        // element. For {32, 64}, the output is a BitrateList with two Items children, 32 then 64.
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

    /// <summary>
    /// Only an unqualified SecureStreamingProtocolAlgorithms attribute is parsed; everything else,
    /// including that name under a namespace, goes to AnyAttr.
    /// </summary>
    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        if ((reader.LocalName == "SecureStreamingProtocolAlgorithms")) {
            if (String.IsNullOrEmpty(reader.NamespaceUri)) {
                this.secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                return true;
            }
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override Boolean ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Encoding":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.encodingField = reader.ReadElementText();
                    return true;
                }
                break;
            case "BitrateList":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The callback passed to ReadWrappedArray parses the text of one Items element
                    // with ToInt32 and appends the result to the bitrate array, which EndXmlRead
                    // later trims.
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
        // Reached for unknown names and for known names in another namespace; such elements are
        // kept in Any, so this method never returns false.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims every array filled through Append: the two integer lists from the wrapped-array
    /// callbacks, plus the catch-all element and attribute arrays.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.bitrateListField);
        reader.Trim(ref this.sampleRateListField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
