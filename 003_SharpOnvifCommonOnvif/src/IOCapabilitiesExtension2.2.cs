/*
 * Holds only arbitrary child elements in the ver10 schema namespace: every child read is appended
 * to Any, and WriteXmlContent writes them back as stored.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IOCapabilitiesExtension2 : XmlContract
{
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return anyField;
        }
        set
        {
            anyField = value;
        }
    }

    protected override string XmlTypeName => "IOCapabilitiesExtension2";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // No local name or namespace is checked here, and this class has no attribute storage or
        // attribute hook.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
    }
}
