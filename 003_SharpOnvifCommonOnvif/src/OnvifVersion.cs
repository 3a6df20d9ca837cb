/*
 * Holds an ONVIF version as integer Major and Minor elements in the schema namespace. They are
 * written in that order through writer.ToXml and read back through reader.ToInt32. ReadXmlElement
 * returns false for any other element, leaving it to the caller. A missing element leaves its
 * field at zero.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OnvifVersion : XmlContract
{
    
    private int majorField;
    
    private int minorField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public int Major
    {
        get
        {
            return this.majorField;
        }
        set
        {
            this.majorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int Minor
    {
        get
        {
            return this.minorField;
        }
        set
        {
            this.minorField = value;
        }
    }

    /// <summary>
    /// The XML type name here matches the class name, whereas several sibling types drop the Onvif
    /// prefix.
    /// </summary>
    protected override string XmlTypeName => "OnvifVersion";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Major", writer.ToXml(this.majorField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Minor", writer.ToXml(this.minorField));
    }

    /// <summary>
    /// For example, Major text 2 and Minor text 10 in the schema namespace set majorField to 2 and
    /// minorField to 10, each through reader.ToInt32.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Major":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.majorField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            case "Minor":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.minorField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
        }

        return false;
    }
}
