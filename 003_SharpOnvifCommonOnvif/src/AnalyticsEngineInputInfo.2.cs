/*
 * Maps the AnalyticsEngineInputInfo schema type directly on XmlContract. It holds an input-info
 * Config, an extension object and a catch-all attribute array, but no catch-all element array.
 * Writing emits only the kept attributes and the two nested elements. Reading claims just those
 * two element names and stores every attribute.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsEngineInputInfo : SharpOnvifCommon.Xml.XmlContract
{
    
    private Config inputInfoField;
    
    private AnalyticsEngineInputInfoExtension extensionField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order=0)]
    public Config InputInfo
    {
        get { return this.inputInfoField; }
        set { this.inputInfoField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order=1)]
    public AnalyticsEngineInputInfoExtension Extension
    {
        get { return this.extensionField; }
        set { this.extensionField = value; }
    }
    
    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName
    {
        get { return "AnalyticsEngineInputInfo"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // With no base class to defer to, the kept unknown attributes are the only attributes
        // written.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // InputInfo comes before Extension, matching their Order values 0 and 1.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "InputInfo", this.inputInfoField, "http://www.onvif.org/ver10/schema", "Config");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineInputInfoExtension");
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute, whatever its name, is stored in anyAttrField and reported as handled.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only InputInfo and Extension in the ONVIF schema namespace are read here.
        switch (reader.LocalName)
        {
            case "InputInfo":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.inputInfoField = reader.ReadElementObject(() => new Config());
                return true;
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.extensionField = reader.ReadElementObject(() => new AnalyticsEngineInputInfoExtension());
                return true;
        }
        // Any other element, including a known name in a foreign namespace, is not read by this
        // method, and false is returned for it.
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the attribute array is grown during reading, so it is the only one passed to Trim.
        reader.Trim(ref this.anyAttrField);
    }
}
