/*
 * Holds the extension content of an input-info element as a bare array of XML elements. Every
 * child element read is appended with no name or namespace check, and writing emits the same array
 * back through WriteAny.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsEngineInputInfoExtension : SharpOnvifCommon.Xml.XmlContract
{
    
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElement(Order=0)]
    public System.Xml.XmlElement[] Any
    {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    protected override string XmlTypeName
    {
        get { return "AnalyticsEngineInputInfoExtension"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Always returns true, so no child element is ever declined; each one goes into anyField.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Called after reading ends, on the one array Append may have grown.
        reader.Trim(ref this.anyField);
    }
}
