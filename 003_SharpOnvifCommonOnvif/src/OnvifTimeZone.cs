/*
 * Carries an ONVIF time zone as a single TZ text element in the schema namespace. ReadXmlElement
 * uses one combined name-and-namespace test instead of a switch. It stores the element text and
 * returns false for anything else, so the caller handles it. WriteXmlContent emits TZ from the
 * stored string.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OnvifTimeZone : XmlContract
{
    
    private string tZField;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=0)]
    public string TZ
    {
        get
        {
            return this.tZField;
        }
        set
        {
            this.tZField = value;
        }
    }

    protected override string XmlTypeName => "TimeZone";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TZ", this.tZField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.LocalName == "TZ" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
        {
            this.tZField = reader.ReadElementText();
            return true;
        }

        return false;
    }
}
