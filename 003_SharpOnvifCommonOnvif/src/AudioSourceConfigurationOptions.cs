/*
 * Describes what a device offers for an audio source configuration: the input tokens that may be
 * used, an optional extension object and any extra attributes. Writing emits one
 * InputTokensAvailable element per token in array order, then the Extension element, with unknown
 * attributes on the start tag. Reading matches an element by local name and then by the ONVIF
 * schema namespace, appends tokens one at a time, and trims the arrays when reading ends. Unlike
 * AudioSourceConfiguration, unknown child elements are not kept, because ReadXmlElement returns
 * false for them. A member table, built once, mirrors the three members.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
namespace SharpOnvifCommon.Onvif;
[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSourceConfigurationOptions : XmlContract {
    private string[] inputTokensAvailableField;
    private AudioSourceOptionsExtension extensionField;
    private System.Xml.XmlAttribute[] anyAttrField;
    [System.Xml.Serialization.XmlElement("InputTokensAvailable", Order=0)]
    public string[] InputTokensAvailable {
        get => this.inputTokensAvailableField;
        set {
            this.inputTokensAvailableField = value;
        }
    }
    [System.Xml.Serialization.XmlElement(Order=1)]
    public AudioSourceOptionsExtension Extension {
        get => this.extensionField;
        set {
            this.extensionField = value;
        }
    }
    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get => this.anyAttrField;
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "AudioSourceConfigurationOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// A null array writes no elements, which is the same output as an empty array.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        if ((this.inputTokensAvailableField != null)) {
            for (int i = 0; (i < this.inputTokensAvailableField.Length); i = (i + 1)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "InputTokensAvailable", this.inputTokensAvailableField[i]);
            }
        }
        // Extension is written after all tokens, matching its Order of 1. Its schema type name and
        // namespace are passed along with the element name.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AudioSourceOptionsExtension");
    }

    /// <summary>
    /// Every attribute is kept as an extra, since this class has no named attributes to claim
    /// first.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "InputTokensAvailable":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Each repeated InputTokensAvailable element adds one token, so three such
                    // elements produce three tokens in document order.
                    reader.Append(ref this.inputTokensAvailableField, reader.ReadElementText());
                    return true;
                }
                // A known name in another namespace breaks out of the switch and is reported as
                // unhandled by the final return false.
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The factory supplies a fresh extension that then reads its own children. A
                    // second Extension element replaces the first.
                    this.extensionField = reader.ReadElementObject<AudioSourceOptionsExtension>(() => new AudioSourceOptionsExtension());
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Only the two appended arrays are trimmed. extensionField is assigned whole.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.inputTokensAvailableField);
        reader.Trim(ref this.anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new AudioSourceConfigurationOptions();

    private static XmlMember[] BuildXmlMembers() {
        // No base members are combined here because the class derives directly from XmlContract.
        // Extension is the only entry with the Contract value kind, and it supplies two factories
        // that each create a new extension.
        return new[] {
            new XmlMember("InputTokensAvailable", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "InputTokensAvailable", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((AudioSourceConfigurationOptions)o).InputTokensAvailable, (o, v) => ((AudioSourceConfigurationOptions)o).InputTokensAvailable = (string[])v, null, null, () => new string[0], null, n => new string[n], null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(AudioSourceOptionsExtension), typeof(AudioSourceOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((AudioSourceConfigurationOptions)o).Extension, (o, v) => ((AudioSourceConfigurationOptions)o).Extension = (AudioSourceOptionsExtension)v, null, null, () => new AudioSourceOptionsExtension(), () => new AudioSourceOptionsExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((AudioSourceConfigurationOptions)o).AnyAttr, (o, v) => ((AudioSourceConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
