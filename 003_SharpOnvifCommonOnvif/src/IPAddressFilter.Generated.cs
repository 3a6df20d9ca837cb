using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Extension holder for IPAddressFilter. It has no named members, so every child element is kept as
/// a raw XmlElement and written back unchanged.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IPAddressFilterExtension : XmlContract
{
    private XmlElement[] anyField;

    private static XmlMember[] s_xmlMembers;

    [XmlAnyElement(Order=0)]
    public XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeName => "IPAddressFilterExtension"; 

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema"; 

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) { 
        // Children are written in the order they were read or assigned.
        writer.WriteAny(anyField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // Any child is accepted whatever its name or namespace, so this method never reports an
        // element as unhandled.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
        // Trims the array built up by Append while reading.
        reader.Trim(ref anyField);
    }

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() { 
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>This property is for internal library needs. External code should never use it.</summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>This method is for internal library needs. External code should never use it.</summary>
    public override XmlContract CreateXmlInstance() { 
        return new IPAddressFilterExtension();
    }

    private static XmlMember[] BuildXmlMembers() { 
        return new[] {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((IPAddressFilterExtension)o).Any, (o,v) => ((IPAddressFilterExtension)o).Any = (XmlElement[]) v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null)
        };
    }
}
