/*
 * Holds an open-ended extension point for audio source options. Every child element is captured as
 * raw XML and written back through WriteAny in the order it was read. Reading appends each element
 * to the Any array and trims the array at the end. No attributes are read or written here, and the
 * member table lists only that one array.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
namespace SharpOnvifCommon.Onvif;
[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSourceOptionsExtension : XmlContract {
    private System.Xml.XmlElement[] anyField;
    [System.Xml.Serialization.XmlAnyElement(Order=0)]
    public System.Xml.XmlElement[] Any {
        get => this.anyField;
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "AudioSourceOptionsExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Every child is accepted, so an extension never reports an element as unknown.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trimming happens after the last Append, once every child element has been read.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new AudioSourceOptionsExtension();

    private static XmlMember[] BuildXmlMembers() {
        return new[] {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((AudioSourceOptionsExtension)o).Any, (o, v) => ((AudioSourceOptionsExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
        };
    }
}
