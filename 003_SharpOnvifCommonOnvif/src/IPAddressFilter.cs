/*
 * Maps the ONVIF schema IP address filter to and from XML: one filter type, any number of prefixed
 * IPv4 and IPv6 addresses, an optional extension and any extra attributes. WriteXmlAttributes and
 * WriteXmlContent emit the attributes and the child elements. ReadXmlAttribute and ReadXmlElement
 * take them back one at a time, growing the array fields through reader.Append. EndXmlRead then
 * passes each of those arrays to reader.Trim. BuildXmlMembers describes the same five properties
 * as metadata, which is built on first use and cached in a static field shared by all instances.
 */
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IPAddressFilter : XmlContract
{
    /// <summary>
    /// An enum value, so it is never null; WriteXmlContent writes it even when it was never set.
    /// </summary>
    private IPAddressFilterType typeField;

    /// <summary>
    /// Null until a first IPv4Address element is read or the property is set; WriteXmlContent skips
    /// it while null.
    /// </summary>
    private PrefixedIPv4Address[] iPv4AddressField;

    private PrefixedIPv6Address[] iPv6AddressField;

    private IPAddressFilterExtension extensionField;

    /// <summary>
    /// Collects every attribute met while reading, since ReadXmlAttribute accepts all of them.
    /// </summary>
    private XmlAttribute[] anyAttrField;

    /// <summary>
    /// Shared by all instances and filled once by GetXmlMembers.
    /// </summary>
    private static XmlMember[] s_xmlMembers;

    [XmlElement(Order=0)]
    public IPAddressFilterType Type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }

    [XmlElement("IPv4Address", Order=1)]
    public PrefixedIPv4Address[] IPv4Address {
        get {
            // Returns the stored array itself, not a copy, so editing its elements changes this
            // filter.
            return this.iPv4AddressField;
        }
        set {
            this.iPv4AddressField = value;
        }
    }

    [XmlElement("IPv6Address", Order=2)]
    public PrefixedIPv6Address[] IPv6Address {
        get {
            return this.iPv6AddressField;
        }
        set {
            this.iPv6AddressField = value;
        }
    }

    [XmlElement(Order=3)]
    public IPAddressFilterExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    [XmlAnyAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeName => "IPAddressFilter"; 

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema"; 

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) { 
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) { 
        // Written unconditionally and first, matching Order=0; EnumXml.ToXml gives the enum's text
        // form.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(typeField));
        // A null or empty array writes no IPv4Address elements; otherwise each entry becomes its
        // own sibling element, so two entries give two IPv4Address elements in array order.
        if(iPv4AddressField != null) {
            int a1 = 0; int a2 = this.iPv4AddressField.Length;
            while(a1 < a2) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv4Address", iPv4AddressField[a1], "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
                ++a1;
            }
        }
        // IPv6 entries follow all IPv4 entries, keeping the element order given by the Order
        // attributes.
        if(iPv6AddressField != null) {
            int a3 = 0; int a4 = this.iPv6AddressField.Length;
            while(a3 < a4) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv6Address", iPv6AddressField[a3], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
                ++a3;
            }
        }
        // Written last, at Order=3; the field is handed to WriteElement with no null check here.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "IPAddressFilterExtension");
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Every attribute, whatever its name or namespace, is appended to anyAttrField, so none is
        // rejected here.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // Dispatches on the local name first, then requires the ONVIF schema namespace; a known
        // name in another namespace breaks out of the switch and reaches return false, as does any
        // unknown element. For example, an Extension element in a vendor namespace is not stored.
        switch(reader.LocalName) {
        case "Type":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                typeField = EnumXml.ParseIPAddressFilterType(reader.ReadElementText());
                return true;
            }
            break;
        case "IPv4Address":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // Each repeated IPv4Address element adds one item, so the array grows across
                // calls.
                reader.Append(ref iPv4AddressField, reader.ReadElementObject(() => new PrefixedIPv4Address()));
                return true;
            }
            break;
        case "IPv6Address":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                reader.Append(ref iPv6AddressField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
                return true;
            }
            break;
        case "Extension":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // A second Extension element would replace the first, since this is a single field
                // rather than an array.
                extensionField = reader.ReadElementObject(() => new IPAddressFilterExtension());
                return true;
            }
            break;
        }
        // Unlike IPv4Configuration, this type keeps no catch-all element array, so unmatched
        // elements are reported with false.
        return false;
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
        // Each array built through Append is passed to Trim; Type and Extension need no such step.
        reader.Trim(ref iPv4AddressField);
        reader.Trim(ref iPv6AddressField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() { 
        // LazyInitializer.EnsureInitialized stores the built array in s_xmlMembers; if threads
        // race on the first call, more than one may run BuildXmlMembers, but every caller gets the
        // one array that was stored.
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public override XmlContract CreateXmlInstance() { 
        // Gives a fresh, empty filter of this exact type.
        return new IPAddressFilter();
    }

    private static XmlMember[] BuildXmlMembers() { 
        // One entry per property, in declaration order; the number after the namespace repeats
        // each XmlElement Order from 0 to 3, while AnyAttr has an empty name, no namespace and 0.
        return new[] {
            new XmlMember("Type", XmlMemberKind.Element, typeof(IPAddressFilterType), typeof(IPAddressFilterType), XmlValueKind.Enum, false, "Type", "http://www.onvif.org/ver10/schema", 0, false, o => ((IPAddressFilter)o).Type, (o,v) => ((IPAddressFilter)o).Type = (IPAddressFilterType) v, null, null, () => IPAddressFilterType.Allow, () => IPAddressFilterType.Allow, null, EnumXml.ValuesOfIPAddressFilterType, null, null),
            new XmlMember("IPv4Address", XmlMemberKind.Element, typeof(PrefixedIPv4Address[]), typeof(PrefixedIPv4Address), XmlValueKind.Contract, true, "IPv4Address", "http://www.onvif.org/ver10/schema", 1, true, o => ((IPAddressFilter)o).IPv4Address, (o,v) => ((IPAddressFilter)o).IPv4Address = (PrefixedIPv4Address[]) v, null, null, () => new PrefixedIPv4Address[0], () => new PrefixedIPv4Address(), n => new PrefixedIPv4Address[n], null, null, null),
            new XmlMember("IPv6Address", XmlMemberKind.Element, typeof(PrefixedIPv6Address[]), typeof(PrefixedIPv6Address), XmlValueKind.Contract, true, "IPv6Address", "http://www.onvif.org/ver10/schema", 2, true, o => ((IPAddressFilter)o).IPv6Address, (o,v) => ((IPAddressFilter)o).IPv6Address = (PrefixedIPv6Address[]) v, null, null, () => new PrefixedIPv6Address[0], () => new PrefixedIPv6Address(), n => new PrefixedIPv6Address[n], null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(IPAddressFilterExtension), typeof(IPAddressFilterExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((IPAddressFilter)o).Extension, (o,v) => ((IPAddressFilter)o).Extension = (IPAddressFilterExtension) v, null, null, () => new IPAddressFilterExtension(), () => new IPAddressFilterExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((IPAddressFilter)o).AnyAttr, (o,v) => ((IPAddressFilter)o).AnyAttr = (XmlAttribute[]) v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
        };
    }
}
