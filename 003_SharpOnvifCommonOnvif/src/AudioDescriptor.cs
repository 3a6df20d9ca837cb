/*
 * Maps an audio descriptor element made of a UtcTime attribute plus open lists of arbitrary child
 * elements and attributes. The writer emits UtcTime before the captured extra attributes. The
 * reader takes UtcTime only when it has no namespace and sends every other attribute and every
 * child element into the catch-all arrays, which EndXmlRead trims.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioDescriptor : XmlContract {

    private XmlElement[] anyField;

    /// <summary>
    /// Being a value type, it is always written; when no UtcTime attribute was read, it keeps the
    /// default DateTime.
    /// </summary>
    private DateTime utcTimeField;

    private XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public DateTime UtcTime {
        get {
            return this.utcTimeField;
        }
        set {
            this.utcTimeField = value;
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
            return "AudioDescriptor";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // The null first argument matches the read side, which accepts UtcTime only with an empty
        // namespace.
        writer.WriteAttributeString(null, "UtcTime", writer.ToXml(this.utcTimeField));
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// A UtcTime attribute that carries a namespace fails the empty-namespace check and falls
    /// through into AnyAttr instead of setting UtcTime.
    /// </summary>
    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        if ((reader.LocalName == "UtcTime")) {
            if (String.IsNullOrEmpty(reader.NamespaceUri)) {
                this.utcTimeField = reader.ToDateTime(reader.AttributeValue);
                return true;
            }
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
