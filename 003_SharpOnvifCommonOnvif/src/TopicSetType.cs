/*
 * Serializes a contract whose content, after whatever the ExtensibleDocumented base reads and
 * writes, is kept entirely as raw XmlElement nodes. Reading offers each child element to the base
 * first and otherwise stores it in the Any array. Writing emits base content before those nodes,
 * and the end-of-read hook finishes the collected array. A lazily built, shared member table
 * describes the same layout for metadata-driven callers.
 */
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(TypeName="TopicSetType", Namespace="http://docs.oasis-open.org/wsn/t-1")]
public partial class TopicSetType : ExtensibleDocumented {
    
    private XmlElement[] anyField;
    [System.Xml.Serialization.XmlAnyElement(Order=0)]
    public XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    protected override string XmlTypeName => "TopicSetType";
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";
    private static XmlMember[]? s_xmlMembers;
    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// Always returns true: any child the base does not claim is appended to anyField by reference,
    /// so no element is left unhandled here.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        if (base.ReadXmlElement(reader)) {
            return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
    }
    public static new IReadOnlyList<XmlMember> GetXmlMembers() {
        XmlMember[]? members = s_xmlMembers;
        if (members is null) {
            // EnsureInitialized stores the built array once, and racing threads all get that same
            // stored instance; the null check above skips the call after the first build.
            members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        return members;
    }
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() {
        return new TopicSetType();
    }
    private static XmlMember[] BuildXmlMembers() {
        XmlMember[] localMembers = [
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                isArray: true,
                name: "",
                ns: null,
                order: 0,
                isOptional: false,
                get: static o => ((TopicSetType)o).Any,
                set: static (o, v) => ((TopicSetType)o).Any = (XmlElement[])v,
                createArray: static () => new XmlElement[0],
                createArrayOfSize: static n => new XmlElement[n])
        ];
        return XmlMember.Combine(ExtensibleDocumented.GetXmlMembers(), localMembers);
    }
}
