/*
 * Holds the open extension point of the audio decoder options as a plain array of arbitrary XML
 * elements, which WriteAny writes back as they are.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioDecoderConfigurationOptionsExtension : XmlContract {

    private XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            return "AudioDecoderConfigurationOptionsExtension";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Claims every child element by appending it to Any, so no element is ever handed back
    /// unclaimed; EndXmlRead then passes the grown array to Trim.
    /// </summary>
    protected override Boolean ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }
}
