/*
 * Maps the last ONVIF extension type in the chain, whose only content is open. Every child
 * element, whatever its name or namespace, is appended to anyField as it is read, trimmed by
 * EndXmlRead once reading ends, and written back by WriteXmlContent.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImagingOptions20Extension4 : XmlContract {

    private global::System.Xml.XmlElement[] anyField;

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Namespace = "http://www.onvif.org/ver10/schema", Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "ImagingOptions20Extension4";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // The XmlAnyElementAttribute above names the ONVIF schema namespace, but this method does
        // not check the namespace, so elements from any namespace are kept. Returning true claims
        // each one.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ImagingOptions20Extension4();

    /// <summary>
    /// Uses the same lazy caching as the other contracts. The table holds a single Any entry with
    /// an empty name and a null namespace, plus factories for an empty array and for an array of a
    /// given length.
    /// </summary>
    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    private static XmlMember[] BuildXmlMembers() => [
        new(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(global::System.Xml.XmlElement[]),
            typeof(global::System.Xml.XmlElement),
            XmlValueKind.XmlElement,
            true,
            "",
            null,
            0,
            false,
            static o => ((ImagingOptions20Extension4)o).Any,
            static (o, v) => ((ImagingOptions20Extension4)o).Any = (global::System.Xml.XmlElement[])v,
            null,
            null,
            static () => new global::System.Xml.XmlElement[0],
            null,
            static n => new global::System.Xml.XmlElement[n],
            null,
            null,
            null),
    ];
}
