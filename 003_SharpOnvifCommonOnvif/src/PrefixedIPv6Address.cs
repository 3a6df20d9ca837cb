/*
 * Maps an IPv6 address with its prefix length in the ONVIF ver10 schema. Address is text and
 * PrefixLength an integer, both as child elements. The write and read steps mirror each other
 * field for field. Reading has no catch-all for extra content.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PrefixedIPv6Address : SharpOnvifCommon.Xml.XmlContract
{

    private string addressField;

    /// <summary>
    /// An int without a specified flag. It therefore starts at 0 and is written on every call to
    /// WriteXmlContent.
    /// </summary>
    private int prefixLengthField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="token")]
    public string Address
    {
        get
        {
            return this.addressField;
        }
        set
        {
            this.addressField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int PrefixLength
    {
        get
        {
            return this.prefixLengthField;
        }
        set
        {
            this.prefixLengthField = value;
        }
    }

    protected override string XmlTypeName => "PrefixedIPv6Address";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Address", addressField);
        // The prefix length goes through writer.ToXml before being written, so the element holds
        // its text form, for example 64.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "PrefixLength", writer.ToXml(prefixLengthField));
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Address":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // Kept as the raw element text. This class does not check that it holds a
                    // valid IPv6 form.
                    addressField = reader.ReadElementText();
                    return true;
                }
                break;
            case "PrefixLength":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // Parsed back with reader.ToInt32, the reverse of the ToXml call used when
                    // writing.
                    prefixLengthField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
        }
        // Elements this type does not know, and Address or PrefixLength in another namespace,
        // leave the method with false.
        return false;
    }
}
