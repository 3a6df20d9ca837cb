/*
 * Carries an ONVIF IP address as an address type plus text for the IPv4 and IPv6 forms.
 * WriteXmlContent emits Type, IPv4Address and IPv6Address in that order as schema-namespace
 * elements, converting the enum with EnumXml.ToXml. ReadXmlElement reverses this with
 * EnumXml.ParseIPType and plain element text. The address strings are stored as read, without any
 * parsing here.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OnvifIPAddress : XmlContract
{
    
    /// <summary>
    /// Keeps the enum's default (zero) value when no Type element is read, and WriteXmlContent
    /// still passes that value through EnumXml.ToXml.
    /// </summary>
    private IPType typeField;
    
    private string iPv4AddressField;
    
    private string iPv6AddressField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public IPType Type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }
    
    /// <summary>
    /// The token DataType guides XmlSerializer only. The hand-written reader below stores whatever
    /// ReadElementText returns.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=1)]
    public string IPv4Address
    {
        get
        {
            return this.iPv4AddressField;
        }
        set
        {
            this.iPv4AddressField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=2)]
    public string IPv6Address
    {
        get
        {
            return this.iPv6AddressField;
        }
        set
        {
            this.iPv6AddressField = value;
        }
    }

    protected override string XmlTypeName => "IPAddress";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv4Address", this.iPv4AddressField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv6Address", this.iPv6AddressField);
    }

    /// <summary>
    /// Each case also tests the namespace, so the same local name in another namespace falls
    /// through to return false and is left to the caller.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Type":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.typeField = EnumXml.ParseIPType(reader.ReadElementText());
                    return true;
                }
                break;
            case "IPv4Address":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.iPv4AddressField = reader.ReadElementText();
                    return true;
                }
                break;
            case "IPv6Address":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.iPv6AddressField = reader.ReadElementText();
                    return true;
                }
                break;
        }

        return false;
    }
}
