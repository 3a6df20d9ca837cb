/*
 * Wraps arbitrary extension content. Every child element, whatever its name or namespace, is
 * appended to Any on read and written back in the same order. There is no attribute handling.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RotateOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
    
    private System.Xml.XmlElement[] anyField;


    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "RotateOptionsExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // No name or namespace filter is applied, so every element is kept and the method always
        // returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Any was grown through Append, so it is passed to Trim when reading ends.
        reader.Trim(ref this.anyField);
    }
}
