/*
 * Maps two ONVIF IPv4 interface types to XML. IPv4NetworkInterface pairs an Enabled flag with a
 * nested IPv4Configuration. IPv4NetworkInterfaceSetConfiguration carries Manual addresses
 * directly, with Enabled and DHCP values that are optional. Both write their children in Order
 * sequence and read them by matching local name and schema namespace, returning false for anything
 * else. The set-configuration type tracks presence with Specified flags: writing emits Enabled and
 * DHCP only when the matching flag is set, and reading sets the flag whenever the element appears.
 * Neither type overrides the attribute hooks or keeps unknown elements.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPv4NetworkInterface : SharpOnvifCommon.Xml.XmlContract
{
    
    private bool enabledField;
    
    private IPv4Configuration configField;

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
    public IPv4Configuration Config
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
            return "IPv4NetworkInterface";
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
        // Enabled has no presence flag, so it is always written and false becomes an explicit
        // element.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
        // Config is written as a nested IPv4Configuration, whose own WriteXmlContent produces its
        // children.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Config", this.configField, "http://www.onvif.org/ver10/schema", "IPv4Configuration");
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
            // A new IPv4Configuration reads the Config element. That object keeps any unknown
            // children it meets in its own Any array.
            this.configField = reader.ReadElementObject(() => new IPv4Configuration());
            return true;
        }
        // Any element other than Enabled or Config, in the schema namespace or not, reports false.
        return false;
    }
}


/// <summary>
/// Flattens Manual and DHCP to the top level instead of nesting a configuration object, and makes
/// both booleans optional. It has no LinkLocal or FromDHCP fields.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPv4NetworkInterfaceSetConfiguration : SharpOnvifCommon.Xml.XmlContract
{
    
    private bool enabledField;
    
    /// <summary>
    /// Presence flag for Enabled. Because of XmlIgnore on its property, it never becomes an element
    /// itself. Setting Enabled alone does not get it written; EnabledSpecified must be true as
    /// well.
    /// </summary>
    private bool enabledFieldSpecified;
    
    private PrefixedIPv4Address[] manualField;
    
    private bool dHCPField;

    /// <summary>
    /// Presence flag for DHCP, with the same rule: DHCP is written only while this is true.
    /// </summary>
    private bool dHCPFieldSpecified;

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

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnabledSpecified
    {
        get
        {
            return this.enabledFieldSpecified;
        }
        set
        {
            this.enabledFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("Manual", Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DHCPSpecified
    {
        get
        {
            return this.dHCPFieldSpecified;
        }
        set
        {
            this.dHCPFieldSpecified = value;
        }
    }

    protected override string XmlTypeName
    {
        get
        {
            return "IPv4NetworkInterfaceSetConfiguration";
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
        // With Enabled = true but EnabledSpecified = false, the Enabled element is skipped
        // entirely. Only with both set is the converted true value written.
        if (this.enabledFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
        }
        if ((this.manualField != null)) {
            for (int i = 0; (i < this.manualField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", this.manualField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
            }
        }
        // As with Enabled, the DHCP element is left out unless its flag is set.
        if (this.dHCPFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", writer.ToXml(this.dHCPField));
        }
    }
    
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if ((((reader.LocalName != "Enabled") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            this.enabledField = reader.ToBoolean(reader.ReadElementText());
            // Marking the flag means an Enabled element that was read, even one holding false, is
            // written again later. Without this, a false that was read could not be told apart
            // from an absent element.
            this.enabledFieldSpecified = true;
            return true;
        }
        if ((((reader.LocalName != "Manual") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            reader.Append(ref manualField, reader.ReadElementObject(() => new PrefixedIPv4Address()));
            return true;
        }
        if ((((reader.LocalName != "DHCP") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            this.dHCPField = reader.ToBoolean(reader.ReadElementText());
            // Same pairing as Enabled: reading DHCP always marks it present, whatever its value.
            this.dHCPFieldSpecified = true;
            return true;
        }
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Manual is the only array in this type, so it is the only field trimmed.
        reader.Trim(ref manualField);
    }
}
