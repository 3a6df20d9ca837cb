/*
 * Serializes an ONVIF network interface on top of DeviceEntity, which supplies the inherited part
 * of the element. Every write hook calls the base first, so inherited attributes and content come
 * before Enabled, Info, Link, IPv4, IPv6 and Extension, which follow in Order sequence. On read,
 * attributes are offered to the base, and whatever it declines is kept in anyAttrField. Elements
 * are matched against this type's names before the base gets a turn, and elements neither claims
 * are reported as unhandled. EndXmlRead runs the base step before calling Trim on the
 * extra-attribute array.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OnvifNetworkInterface : DeviceEntity
{
    
    /// <summary>
    /// A plain bool, so a missing Enabled element leaves it false, and WriteXmlContent passes it to
    /// the writer unconditionally.
    /// </summary>
    private bool enabledField;
    
    private NetworkInterfaceInfo infoField;
    
    private NetworkInterfaceLink linkField;
    
    private IPv4NetworkInterface iPv4Field;
    
    private IPv6NetworkInterface iPv6Field;
    
    private NetworkInterfaceExtension extensionField;

    /// <summary>
    /// Collects attributes that neither DeviceEntity nor this class recognises. ReadXmlAttribute
    /// appends to it one attribute per call.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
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
    public NetworkInterfaceInfo Info
    {
        get
        {
            return this.infoField;
        }
        set
        {
            this.infoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public NetworkInterfaceLink Link
    {
        get
        {
            return this.linkField;
        }
        set
        {
            this.linkField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public IPv4NetworkInterface IPv4
    {
        get
        {
            return this.iPv4Field;
        }
        set
        {
            this.iPv4Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public IPv6NetworkInterface IPv6
    {
        get
        {
            return this.iPv6Field;
        }
        set
        {
            this.iPv6Field = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public NetworkInterfaceExtension Extension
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

    protected override string XmlTypeName => "NetworkInterface";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Base attributes are written first, so inherited ones come before the captured extras.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The base content is written before this type's elements, so inherited elements come first in
    /// the output.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        // The bool goes through writer.ToXml here, paired with reader.ToBoolean in ReadXmlElement.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
        // The XML type name NetworkInterfaceInfo is passed alongside the element name Info. The
        // child objects below follow the same pattern.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Info", this.infoField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceInfo");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Link", this.linkField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceLink");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv4", this.iPv4Field, "http://www.onvif.org/ver10/schema", "IPv4NetworkInterface");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv6", this.iPv6Field, "http://www.onvif.org/ver10/schema", "IPv6NetworkInterface");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceExtension");
    }

    /// <summary>
    /// Returns true in every case: whatever the base does not take is appended to anyAttrField, so
    /// no attribute is reported as unhandled.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        if (base.ReadXmlAttribute(reader)) return true;

        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// This type's element names are checked before the base, so a base element with the same local
    /// name in the schema namespace would be taken here instead.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch(reader.LocalName)
        {
            case "Enabled":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.enabledField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;

            case "Info":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.infoField = reader.ReadElementObject(() => new NetworkInterfaceInfo());
                    return true;
                }
                break;
            case "Link":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.linkField = reader.ReadElementObject(() => new NetworkInterfaceLink());
                    return true;
                }
                break;
            case "IPv4":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.iPv4Field = reader.ReadElementObject(() => new IPv4NetworkInterface());
                    return true;
                }
                break;
            case "IPv6":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.iPv6Field = reader.ReadElementObject(() => new IPv6NetworkInterface());
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.extensionField = reader.ReadElementObject(() => new NetworkInterfaceExtension());
                    return true;
                }
                break;
        }

        // Elements unknown here get a second chance in DeviceEntity. If the base also declines,
        // false goes back to the caller, and the element is not stored in this object.
        if (base.ReadXmlElement(reader)) return true;

        return false;
    }

    /// <summary>
    /// Base cleanup runs first, then Trim is called on the extra attributes gathered by
    /// ReadXmlAttribute.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyAttrField);
    }
}
