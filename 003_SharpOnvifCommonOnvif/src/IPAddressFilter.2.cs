/*
 * Maps the ONVIF IPAddressFilter schema type and its extension to and from XML by overriding the
 * XmlContract hooks. Writing emits elements in the sequence the Order values declare: the Type
 * value first, then one IPv4Address element per array entry, then one IPv6Address element per
 * entry, then Extension. Reading matches each child element by both local name and schema
 * namespace. It parses Type through EnumXml and nested objects through ReadElementObject, and
 * gathers repeated address elements into their arrays with Append. EndXmlRead passes those arrays,
 * and AnyAttr, to Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPAddressFilter : SharpOnvifCommon.Xml.XmlContract
{
    
    private IPAddressFilterType typeField;
    
    private PrefixedIPv4Address[] iPv4AddressField;
    
    private PrefixedIPv6Address[] iPv6AddressField;
    
    private IPAddressFilterExtension extensionField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public IPAddressFilterType Type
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

    [System.Xml.Serialization.XmlElementAttribute("IPv4Address", Order=1)]
    public PrefixedIPv4Address[] IPv4Address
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

    [System.Xml.Serialization.XmlElementAttribute("IPv6Address", Order=2)]
    public PrefixedIPv6Address[] IPv6Address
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public IPAddressFilterExtension Extension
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
            return "IPAddressFilter";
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
        // Type is written with no null or presence check, so a filter whose Type was never set
        // still emits a Type element holding the converted default of typeField.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
        // A null array writes nothing, and an empty array also writes nothing because the loop
        // runs zero times. An array of two entries yields two sibling IPv4Address elements, each
        // typed as PrefixedIPv4Address.
        if ((this.iPv4AddressField != null)) {
            for (int i = 0; (i < this.iPv4AddressField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv4Address", this.iPv4AddressField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
            }
        }
        if ((this.iPv6AddressField != null)) {
            for (int i = 0; (i < this.iPv6AddressField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv6Address", this.iPv6AddressField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
            }
        }
        // Extension is written after both address lists, keeping the position Order=3 gives it.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IPAddressFilterExtension");
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute is accepted: it is read raw and handed to Append together with
        // anyAttrField by reference, so Append can replace the array, and true is returned for all
        // of them.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // The test passes only when both the name and the namespace match. For an element named
        // Type in another namespace, the inner OR is true, the comparison with false fails, and
        // the next test runs instead.
        if ((((reader.LocalName != "Type") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            this.typeField = EnumXml.ParseIPAddressFilterType(reader.ReadElementText());
            return true;
        }
        if ((((reader.LocalName != "IPv4Address") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // The factory gives ReadElementObject a fresh PrefixedIPv4Address for each IPv4Address
            // element. The field goes by reference so Append can swap in a new array as entries
            // accumulate.
            reader.Append(ref iPv4AddressField, reader.ReadElementObject(() => new PrefixedIPv4Address()));
            return true;
        }
        if ((((reader.LocalName != "IPv6Address") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            reader.Append(ref iPv6AddressField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
            return true;
        }
        if ((((reader.LocalName != "Extension") 
                    || (reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) == false) {
            // Extension is assigned rather than appended, so if the element appears twice, only
            // the last one read is kept.
            this.extensionField = reader.ReadElementObject(() => new IPAddressFilterExtension());
            return true;
        }
        // Any other element reports false here, including unknown ones in the schema namespace;
        // this type has no Any array to collect them, unlike IPv4Configuration.
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the array fields built with Append are trimmed; Type and Extension are single
        // values.
        reader.Trim(ref iPv4AddressField);
        reader.Trim(ref iPv6AddressField);
        reader.Trim(ref anyAttrField);
    }
}

/// <summary>
/// Open container for extension content. Writing emits the stored raw elements, and reading accepts
/// every child element without looking at its name or namespace.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class IPAddressFilterExtension : SharpOnvifCommon.Xml.XmlContract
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
            return "IPAddressFilterExtension";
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
        // No name check is made, so each child element lands in anyField and true is always
        // returned.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref anyField);
    }
}
