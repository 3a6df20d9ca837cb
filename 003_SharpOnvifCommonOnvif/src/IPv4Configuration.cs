/*
 * Maps an ONVIF schema IPv4 configuration to and from XML: manually listed prefixed addresses, a
 * LinkLocal address, a FromDHCP address, a DHCP flag, and any extra elements and attributes.
 * WriteXmlContent emits the elements in the order of their Order attributes, with the captured
 * unknown elements last. ReadXmlElement matches the four known names in the ONVIF schema namespace
 * and keeps every other element in anyField, so it never returns false. Array fields grow through
 * reader.Append while reading and are passed to reader.Trim by EndXmlRead.
 */
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IPv4Configuration : XmlContract
{
    /// <summary>
    /// Holds zero or more addresses; null until a Manual element is read or the property is set.
    /// </summary>
    private PrefixedIPv4Address[] manualField;

    private PrefixedIPv4Address linkLocalField;

    private PrefixedIPv4Address fromDHCPField;

    /// <summary>
    /// A plain bool defaulting to false, so an object never given a DHCP value still writes false.
    /// </summary>
    private bool dHCPField;

    /// <summary>
    /// Catch-all for child elements that ReadXmlElement does not match; written back after DHCP.
    /// </summary>
    private XmlElement[] anyField;

    /// <summary>
    /// Filled with every attribute read, since ReadXmlAttribute accepts all of them.
    /// </summary>
    private XmlAttribute[] anyAttrField;

    private static XmlMember[] s_xmlMembers;

    [XmlElement("Manual", Order=0)]
    public PrefixedIPv4Address[] Manual {
        get {
            // Returns the stored array itself, not a copy.
            return this.manualField;
        }
        set {
            this.manualField = value;
        }
    }

    [XmlElement(Order=1)]
    public PrefixedIPv4Address LinkLocal {
        get {
            return this.linkLocalField;
        }
        set {
            this.linkLocalField = value;
        }
    }

    [XmlElement(Order=2)]
    public PrefixedIPv4Address FromDHCP {
        get {
            return this.fromDHCPField;
        }
        set {
            this.fromDHCPField = value;
        }
    }

    [XmlElement(Order=3)]
    public bool DHCP {
        get {
            return this.dHCPField;
        }
        set {
            this.dHCPField = value;
        }
    }

    [XmlAnyElement(Order=4)]
    public XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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
    protected override string XmlTypeName => "IPv4Configuration"; 

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema"; 

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) { 
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) { 
        // A null or empty array writes no Manual elements; three entries write three Manual
        // siblings in array order.
        if(manualField != null) {
            int a1 = 0; int a2 = this.manualField.Length;
            while(a1 < a2) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", manualField[a1], "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
                ++a1;
            }
        }
        // LinkLocal and FromDHCP follow at Order 1 and 2, handed to WriteElement with no null
        // check here.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "LinkLocal", linkLocalField, "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "FromDHCP", fromDHCPField, "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
        // Always written, even when false; writer.ToXml gives the bool's XML text form.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", writer.ToXml(dHCPField));
        // Written last, matching Order=4, so elements captured while reading come after the known
        // ones.
        writer.WriteAny(anyField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Every attribute lands in anyAttrField; none is rejected.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // A known local name is accepted only in the ONVIF schema namespace; otherwise the break
        // leaves the switch and falls through to the catch-all below.
        switch(reader.LocalName) {
        case "Manual":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // Each repeated Manual element adds one entry.
                reader.Append(ref manualField, reader.ReadElementObject(() => new PrefixedIPv4Address()));
                return true;
            }
            break;
        case "LinkLocal":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // A single field: a later LinkLocal element replaces an earlier one.
                linkLocalField = reader.ReadElementObject(() => new PrefixedIPv4Address());
                return true;
            }
            break;
        case "FromDHCP":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                fromDHCPField = reader.ReadElementObject(() => new PrefixedIPv4Address());
                return true;
            }
            break;
        case "DHCP":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // reader.ToBoolean converts the element text; the field keeps its current value if
                // no DHCP element appears.
                dHCPField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            break;
        }
        // Reached for unknown names and for known names in another namespace; a DHCP element in a
        // vendor namespace, for example, is stored here rather than in dHCPField. Returning true
        // means no element is refused.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
        // The three arrays built through Append are passed to Trim; the two single address fields
        // and DHCP need no such step.
        reader.Trim(ref manualField);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() { 
        // Builds the metadata once and caches it in s_xmlMembers; a race on first use can run
        // BuildXmlMembers more than once, but every caller shares the stored array.
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public override XmlContract CreateXmlInstance() { 
        // Returns a new, empty configuration of this exact type.
        return new IPv4Configuration();
    }

    private static XmlMember[] BuildXmlMembers() { 
        // Six entries, one per property; the number after the namespace mirrors the Order
        // attributes from 0 to 4, while AnyAttr, which has no element name, uses 0. The DHCP entry
        // supplies false from both value lambdas, matching the field's default.
        return new[] {
            new XmlMember("Manual", XmlMemberKind.Element, typeof(PrefixedIPv4Address[]), typeof(PrefixedIPv4Address), XmlValueKind.Contract, true, "Manual", "http://www.onvif.org/ver10/schema", 0, true, o => ((IPv4Configuration)o).Manual, (o,v) => ((IPv4Configuration)o).Manual = (PrefixedIPv4Address[]) v, null, null, () => new PrefixedIPv4Address[0], () => new PrefixedIPv4Address(), n => new PrefixedIPv4Address[n], null, null, null),
            new XmlMember("LinkLocal", XmlMemberKind.Element, typeof(PrefixedIPv4Address), typeof(PrefixedIPv4Address), XmlValueKind.Contract, false, "LinkLocal", "http://www.onvif.org/ver10/schema", 1, true, o => ((IPv4Configuration)o).LinkLocal, (o,v) => ((IPv4Configuration)o).LinkLocal = (PrefixedIPv4Address) v, null, null, () => new PrefixedIPv4Address(), () => new PrefixedIPv4Address(), null, null, null, null),
            new XmlMember("FromDHCP", XmlMemberKind.Element, typeof(PrefixedIPv4Address), typeof(PrefixedIPv4Address), XmlValueKind.Contract, false, "FromDHCP", "http://www.onvif.org/ver10/schema", 2, true, o => ((IPv4Configuration)o).FromDHCP, (o,v) => ((IPv4Configuration)o).FromDHCP = (PrefixedIPv4Address) v, null, null, () => new PrefixedIPv4Address(), () => new PrefixedIPv4Address(), null, null, null, null),
            new XmlMember("DHCP", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "DHCP", "http://www.onvif.org/ver10/schema", 3, false, o => ((IPv4Configuration)o).DHCP, (o,v) => ((IPv4Configuration)o).DHCP = (bool) v, null, null, () => false, () => false, null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((IPv4Configuration)o).Any, (o,v) => ((IPv4Configuration)o).Any = (XmlElement[]) v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((IPv4Configuration)o).AnyAttr, (o,v) => ((IPv4Configuration)o).AnyAttr = (XmlAttribute[]) v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
        };
    }
}
