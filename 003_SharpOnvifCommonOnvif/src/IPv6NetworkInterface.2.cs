/*
 * Maps the ONVIF IPv6NetworkInterface type to XML, pairing an Enabled flag that is always written
 * with a nested IPv6Configuration. Reading matches Enabled and Config by local name and schema
 * namespace and returns false for anything else. The type holds no arrays and overrides no
 * EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPv6NetworkInterface : SharpOnvifCommon.Xml.XmlContract
{
    
    private bool enabledField;
    
    private IPv6Configuration configField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public bool Enabled
    {
        get
        {
            return this.enabledField;
        }
        set
        {
            this.enabledField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public IPv6Configuration Config
    {
        get
        {
            return this.configField;
        }
        set
        {
            this.configField = value;
        }
    }

    protected override string XmlTypeName
    {
        get
        {
            return "IPv6NetworkInterface";
        }
    }

    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver10/schema";
        }
    }
    
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Enabled has no presence flag, so false is written explicitly.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Config", this.configField, "http://www.onvif.org/ver10/schema", "IPv6Configuration");
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if ((((reader.LocalName != "Enabled") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            this.enabledField = reader.ToBoolean(reader.ReadElementText());
            return true;
        }
        if ((((reader.LocalName != "Config") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // The Config element is read into a new IPv6Configuration, which handles its own lists
            // and extension.
            this.configField = reader.ReadElementObject(() => new IPv6Configuration());
            return true;
        }
        return false;
    }
}
