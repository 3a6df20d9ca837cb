/*
 * Holds the IPv6 settings of a network interface and maps them to and from ONVIF schema XML
 * through the XmlContract overrides. Each scalar value has a companion Specified flag. Writing
 * emits Enabled, AcceptRouterAdvert and DHCP only when their flags are set, and reading any of
 * those elements sets the matching flag. Manual addresses are read one element at a time into an
 * array, which EndXmlRead passes to Trim once reading finishes.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class IPv6NetworkInterfaceSetConfiguration : XmlContract
{
    private bool enabledField;

    /// <summary>
    /// The Enabled setter does not set this flag, so a caller must also set EnabledSpecified or the
    /// value is dropped on write. For example, Enabled = true with this flag left false writes no
    /// Enabled element.
    /// </summary>
    private bool enabledFieldSpecified;

    private bool acceptRouterAdvertField;

    private bool acceptRouterAdvertFieldSpecified;

    private PrefixedIPv6Address[] manualField;

    /// <summary>
    /// Written through EnumXml.ToXml and read through EnumXml.ParseIPv6DHCPConfiguration, with
    /// DHCPSpecified deciding whether the element appears at all.
    /// </summary>
    private IPv6DHCPConfiguration dHCPField;

    private bool dHCPFieldSpecified;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public bool Enabled
    {
        get
        {
            return enabledField;
        }
        set
        {
            enabledField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnabledSpecified
    {
        get
        {
            return enabledFieldSpecified;
        }
        set
        {
            enabledFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public bool AcceptRouterAdvert
    {
        get
        {
            return acceptRouterAdvertField;
        }
        set
        {
            acceptRouterAdvertField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AcceptRouterAdvertSpecified
    {
        get
        {
            return acceptRouterAdvertFieldSpecified;
        }
        set
        {
            acceptRouterAdvertFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("Manual", Order = 2)]
    public PrefixedIPv6Address[] Manual
    {
        get
        {
            return manualField;
        }
        set
        {
            manualField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public IPv6DHCPConfiguration DHCP
    {
        get
        {
            return dHCPField;
        }
        set
        {
            dHCPField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DHCPSpecified
    {
        get
        {
            return dHCPFieldSpecified;
        }
        set
        {
            dHCPFieldSpecified = value;
        }
    }

    protected override string XmlTypeName
    {
        get { return "IPv6NetworkInterfaceSetConfiguration"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Elements are written in the same order as the Order values 0 to 3 on the properties, so
        // keep the two in step when adding a member.
        if (this.enabledFieldSpecified) writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
        if (this.acceptRouterAdvertFieldSpecified) writer.WriteElementString("http://www.onvif.org/ver10/schema", "AcceptRouterAdvert", writer.ToXml(this.acceptRouterAdvertField));
        // Writes one Manual element per array entry, each declared as PrefixedIPv6Address. A null
        // array or an empty one writes nothing.
        if (this.manualField != null) { for (int c_ = 0; c_ < this.manualField.Length; c_++) { var value = this.manualField[c_]; writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", value, "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address"); } }
        if (this.dHCPFieldSpecified) writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", EnumXml.ToXml(this.dHCPField));
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Each matching element is consumed and the method returns true. Any other name or
        // namespace returns false without reading.
        if (reader.LocalName == "Enabled" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.enabledField = reader.ToBoolean(reader.ReadElementText()); this.enabledFieldSpecified = true; return true; }
        if (reader.LocalName == "AcceptRouterAdvert" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.acceptRouterAdvertField = reader.ToBoolean(reader.ReadElementText()); this.acceptRouterAdvertFieldSpecified = true; return true; }
        // Manual may repeat, so each occurrence is appended to manualField instead of replacing
        // it.
        if (reader.LocalName == "Manual" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref this.manualField, reader.ReadElementObject<PrefixedIPv6Address>(() => new PrefixedIPv6Address())); return true; }
        if (reader.LocalName == "DHCP" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.dHCPField = EnumXml.ParseIPv6DHCPConfiguration(reader.ReadElementText()); this.dHCPFieldSpecified = true; return true; }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Manual is the only array filled through Append in this class, so it is the only one
        // passed to Trim.
        reader.Trim(ref this.manualField);
    }
}
