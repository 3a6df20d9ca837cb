/*
 * Maps the ONVIF SearchScopeExtension type, an open extension point, to and from XML through
 * XmlContract. Every child element is kept as a raw XmlElement in Any: WriteAny writes them out,
 * and on read they are gathered with Append and finished with Trim in EndXmlRead. A lazily built,
 * shared one-entry XmlMember table describes that member.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class SearchScopeExtension : SharpOnvifCommon.Xml.XmlContract {
    
    private System.Xml.XmlElement[] anyField;

    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    protected override string XmlTypeName => "SearchScopeExtension";
    
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }
    
    /// <summary>
    /// Accepts every child element regardless of name or namespace and always returns true, so no
    /// child is left unhandled.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    
    /// <summary>
    /// Called once reading ends, so the array grown by Append is finalised only after all children
    /// are collected.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new SearchScopeExtension();
    }

    /// <summary>
    /// The single wildcard member has an empty name and no namespace; unlike SearchScope's members,
    /// its flag after the order value is false.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((SearchScopeExtension)o).Any, (o, v) => ((SearchScopeExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null)
        };
    }
}
