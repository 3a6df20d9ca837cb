/*
 * Maps the ONVIF IPv4Configuration type to and from XML; IPv4NetworkInterface uses it as its
 * Config. It holds a list of Manual prefixed addresses, single LinkLocal and FromDHCP addresses,
 * and a DHCP flag, plus raw unknown child elements and attributes. WriteXmlContent emits these in
 * Order sequence and ends with the raw Any elements. ReadXmlElement routes the four known names to
 * their fields and sends every other element into Any, so it never returns false.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPv4Configuration : SharpOnvifCommon.Xml.XmlContract
{
    
    private PrefixedIPv4Address[] manualField;
    
    private PrefixedIPv4Address linkLocalField;
    
    private PrefixedIPv4Address fromDHCPField;
    
    /// <summary>
    /// Plain bool with no Specified flag, so DHCP is always written: false appears as an explicit
    /// element rather than being left out.
    /// </summary>
    private bool dHCPField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("Manual", Order=0)]
    public PrefixedIPv4Address[] Manual
    {
        get
        {
            return this.manualField;
        }
        set
        {
            this.manualField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public PrefixedIPv4Address LinkLocal
    {
        get
        {
            return this.linkLocalField;
        }
        set
        {
            this.linkLocalField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public PrefixedIPv4Address FromDHCP
    {
        get
        {
            return this.fromDHCPField;
        }
        set
        {
            this.fromDHCPField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public bool DHCP
    {
        get
        {
            return this.dHCPField;
        }
        set
        {
            this.dHCPField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName
    {
        get
        {
            return "IPv4Configuration";
        }
    }

    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        if ((this.manualField != null)) {
            // Each Manual entry becomes its own element; for example, three entries yield three
            // Manual siblings ahead of LinkLocal.
            for (int i = 0; (i < this.manualField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", this.manualField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
            }
        }
        // LinkLocal and FromDHCP are single objects, written with one WriteElement call each
        // instead of the loop used for Manual.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "LinkLocal", this.linkLocalField, "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "FromDHCP", this.fromDHCPField, "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", writer.ToXml(this.dHCPField));
        // Raw elements captured during reading are written last, after DHCP, matching Order=4.
        writer.WriteAny(this.anyField);
    }
    
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Each attribute is read raw and appended to anyAttrField, and true is returned for every
        // one.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if ((((reader.LocalName != "Manual") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            reader.Append(ref manualField, reader.ReadElementObject(() => new PrefixedIPv4Address()));
            return true;
        }
        if ((((reader.LocalName != "LinkLocal") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // A repeated LinkLocal element overwrites the previous one, because this field is
            // assigned rather than appended; the same holds for FromDHCP below.
            this.linkLocalField = reader.ReadElementObject(() => new PrefixedIPv4Address());
            return true;
        }
        if ((((reader.LocalName != "FromDHCP") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            this.fromDHCPField = reader.ReadElementObject(() => new PrefixedIPv4Address());
            return true;
        }
        if ((((reader.LocalName != "DHCP") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // The element text is converted through the reader's ToBoolean before being stored.
            this.dHCPField = reader.ToBoolean(reader.ReadElementText());
            return true;
        }
        // This is the fallback for every element the tests above did not match, whatever its name
        // or namespace. The element is captured into anyField and true is returned, which differs
        // from IPAddressFilter's false.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Manual, Any and AnyAttr are the three arrays filled through Append, so they are the ones
        // passed to Trim.
        reader.Trim(ref manualField);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
