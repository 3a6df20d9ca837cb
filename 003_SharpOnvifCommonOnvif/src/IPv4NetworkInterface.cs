using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// IPv4 side of a network interface: an enabled flag plus its IPv4Configuration. It keeps no
/// unknown elements or attributes, so anything unrecognised is not carried through.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IPv4NetworkInterface : XmlContract
{
    private bool enabledField;

    private IPv4Configuration configField;

    private static XmlMember[] s_xmlMembers;

    [XmlElement(Order=0)]
    public bool Enabled {
        get {
            return this.enabledField;
        }
        set {
            this.enabledField = value;
        }
    }

    [XmlElement(Order=1)]
    public IPv4Configuration Config {
        get {
            return this.configField;
        }
        set {
            this.configField = value;
        }
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeName => "IPv4NetworkInterface"; 

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema"; 

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) { 
        // Enabled is always written and is false when never set. Config is handed to the writer
        // even when null and must come second to keep Order=1.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(enabledField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Config", configField, "http://www.onvif.org/ver10/schema", "IPv4Configuration");
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // Unmatched elements, including a known name in another namespace, return false and are
        // left to the base class.
        switch(reader.LocalName) {
        case "Enabled":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                enabledField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            break;
        case "Config":
            if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // A second Config element replaces the first rather than merging with it.
                configField = reader.ReadElementObject(() => new IPv4Configuration());
                return true;
            }
            break;
        }
        return false;
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() { 
        // Built once on first use. If threads race, the builder may run more than once, but only
        // one array is kept.
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public override XmlContract CreateXmlInstance() { 
        return new IPv4NetworkInterface();
    }

    private static XmlMember[] BuildXmlMembers() { 
        // Entries follow the property order, and the order numbers match the XmlElement Order
        // values. Add an entry here whenever a property is added.
        return new[] {
            new XmlMember("Enabled", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Enabled", "http://www.onvif.org/ver10/schema", 0, false, o => ((IPv4NetworkInterface)o).Enabled, (o,v) => ((IPv4NetworkInterface)o).Enabled = (bool) v, null, null, () => false, () => false, null, null, null, null),
            new XmlMember("Config", XmlMemberKind.Element, typeof(IPv4Configuration), typeof(IPv4Configuration), XmlValueKind.Contract, false, "Config", "http://www.onvif.org/ver10/schema", 1, false, o => ((IPv4NetworkInterface)o).Config, (o,v) => ((IPv4NetworkInterface)o).Config = (IPv4Configuration) v, null, null, () => new IPv4Configuration(), () => new IPv4Configuration(), null, null, null, null)
        };
    }
}
