/*
 * Maps the ONVIF IPv6Configuration type and its extension to and from XML. The configuration holds
 * an optional AcceptRouterAdvert flag and a DHCP value converted through EnumXml. It also holds
 * four lists of prefixed IPv6 addresses (Manual, LinkLocal, FromDHCP and FromRA), an Extension and
 * raw unknown attributes. Writing follows the Order values, emits one element per list entry, and
 * skips AcceptRouterAdvert unless its Specified flag is set. Reading matches each element by local
 * name and namespace, appends repeated elements to their lists and returns false for unmatched
 * elements. IPv6ConfigurationExtension keeps every child element raw.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPv6Configuration : SharpOnvifCommon.Xml.XmlContract
{
    
    private bool acceptRouterAdvertField;
    
    /// <summary>
    /// Presence flag for AcceptRouterAdvert. It is excluded from serialization itself and decides
    /// whether that element is written.
    /// </summary>
    private bool acceptRouterAdvertFieldSpecified;
    
    /// <summary>
    /// DHCP is converted to and from element text through EnumXml rather than read as a nested
    /// object. It has no presence flag, so it is written even when never set.
    /// </summary>
    private IPv6DHCPConfiguration dHCPField;
    
    private PrefixedIPv6Address[] manualField;
    
    /// <summary>
    /// LinkLocal is an array here, whereas IPv4Configuration holds a single LinkLocal address, so
    /// every LinkLocal element read is kept.
    /// </summary>
    private PrefixedIPv6Address[] linkLocalField;
    
    private PrefixedIPv6Address[] fromDHCPField;
    
    private PrefixedIPv6Address[] fromRAField;
    
    private IPv6ConfigurationExtension extensionField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public bool AcceptRouterAdvert
    {
        get
        {
            return this.acceptRouterAdvertField;
        }
        set
        {
            this.acceptRouterAdvertField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AcceptRouterAdvertSpecified
    {
        get
        {
            return this.acceptRouterAdvertFieldSpecified;
        }
        set
        {
            this.acceptRouterAdvertFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public IPv6DHCPConfiguration DHCP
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

    [System.Xml.Serialization.XmlElementAttribute("Manual", Order=2)]
    public PrefixedIPv6Address[] Manual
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

    [System.Xml.Serialization.XmlElementAttribute("LinkLocal", Order=3)]
    public PrefixedIPv6Address[] LinkLocal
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

    [System.Xml.Serialization.XmlElementAttribute("FromDHCP", Order=4)]
    public PrefixedIPv6Address[] FromDHCP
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

    [System.Xml.Serialization.XmlElementAttribute("FromRA", Order=5)]
    public PrefixedIPv6Address[] FromRA
    {
        get
        {
            return this.fromRAField;
        }
        set
        {
            this.fromRAField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public IPv6ConfigurationExtension Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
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
            return "IPv6Configuration";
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
        // AcceptRouterAdvert is optional. With the flag false, the output starts directly at DHCP.
        if (this.acceptRouterAdvertFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AcceptRouterAdvert", writer.ToXml(this.acceptRouterAdvertField));
        }
        // DHCP is written unconditionally, after the optional flag and before the address lists,
        // following Order=1.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", EnumXml.ToXml(this.dHCPField));
        // Each list is written in full before the next starts. For two Manual entries and one
        // LinkLocal entry, the output is Manual, Manual, LinkLocal, followed by any FromDHCP and
        // FromRA entries. Null or empty lists emit nothing.
        if ((this.manualField != null)) {
            for (int i = 0; (i < this.manualField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", this.manualField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
            }
        }
        if ((this.linkLocalField != null)) {
            for (int i = 0; (i < this.linkLocalField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "LinkLocal", this.linkLocalField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
            }
        }
        if ((this.fromDHCPField != null)) {
            for (int i = 0; (i < this.fromDHCPField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "FromDHCP", this.fromDHCPField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
            }
        }
        if ((this.fromRAField != null)) {
            for (int i = 0; (i < this.fromRAField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "FromRA", this.fromRAField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
            }
        }
        // Extension comes after all four lists, in the last position Order=6 gives it.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IPv6ConfigurationExtension");
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute is accepted into anyAttrField, and true is returned for each one.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if ((((reader.LocalName != "AcceptRouterAdvert") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // Reading AcceptRouterAdvert marks it present, so a value that was read, including
            // false, is written back out later.
            this.acceptRouterAdvertField = reader.ToBoolean(reader.ReadElementText());
            this.acceptRouterAdvertFieldSpecified = true;
            return true;
        }
        if ((((reader.LocalName != "DHCP") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // The text is parsed by EnumXml's dedicated parser for this type, the reverse of the
            // ToXml call used when writing.
            this.dHCPField = EnumXml.ParseIPv6DHCPConfiguration(reader.ReadElementText());
            return true;
        }
        if ((((reader.LocalName != "Manual") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // Manual, LinkLocal, FromDHCP and FromRA all follow this pattern. A new
            // PrefixedIPv6Address is read per element and appended through a by-reference field,
            // so repeated elements of one name build up one list.
            reader.Append(ref manualField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
            return true;
        }
        if ((((reader.LocalName != "LinkLocal") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            reader.Append(ref linkLocalField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
            return true;
        }
        if ((((reader.LocalName != "FromDHCP") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            reader.Append(ref fromDHCPField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
            return true;
        }
        if ((((reader.LocalName != "FromRA") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            reader.Append(ref fromRAField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
            return true;
        }
        if ((((reader.LocalName != "Extension") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // Extension is assigned, so a repeated Extension element replaces the earlier one.
            this.extensionField = reader.ReadElementObject(() => new IPv6ConfigurationExtension());
            return true;
        }
        // Unmatched elements report false. Outside Extension, this type has no field that keeps
        // unknown children.
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // The four address lists and the attribute array are trimmed; DHCP, the flag and Extension
        // are single values.
        reader.Trim(ref manualField);
        reader.Trim(ref linkLocalField);
        reader.Trim(ref fromDHCPField);
        reader.Trim(ref fromRAField);
        reader.Trim(ref anyAttrField);
    }
}

/// <summary>
/// Same shape as IPAddressFilterExtension: a list of raw elements that are written back as they
/// are.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPv6ConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
{
    
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

    protected override string XmlTypeName
    {
        get
        {
            return "IPv6ConfigurationExtension";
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
        writer.WriteAny(this.anyField);
    }
    
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every child element is accepted without a name or namespace check, so this method always
        // returns true.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // anyField is the only array this type fills, so it is the only field trimmed.
        reader.Trim(ref anyField);
    }
}
