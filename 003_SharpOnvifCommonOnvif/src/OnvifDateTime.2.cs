/*
 * Holds an ONVIF schema date-time as separate Time and Date objects and reads and writes them as
 * child elements in the schema namespace. Writing emits Time before Date, which matches their
 * Order values. Reading builds each part with ReadElementObject from a new instance.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OnvifDateTime : XmlContract
{
    
    private Time timeField;
    
    private Date dateField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public Time Time
    {
        get
        {
            return this.timeField;
        }
        set
        {
            this.timeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Date Date
    {
        get
        {
            return this.dateField;
        }
        set
        {
            this.dateField = value;
        }
    }

    protected override string XmlTypeName => "DateTime";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Time", this.timeField, "http://www.onvif.org/ver10/schema", "Time");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Date", this.dateField, "http://www.onvif.org/ver10/schema", "Date");
    }

    /// <summary>
    /// Returns false for any element other than a schema-namespace Time or Date. Unmatched elements
    /// go back to the caller rather than being kept, unlike the types here that have an Any array.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Time":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.timeField = reader.ReadElementObject(() => new Time());
                    return true;
                }
                break;
            case "Date":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.dateField = reader.ReadElementObject(() => new Date());
                    return true;
                }
                break;
        }

        return false;
    }
}
