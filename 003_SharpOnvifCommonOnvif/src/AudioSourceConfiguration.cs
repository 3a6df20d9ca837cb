/*
 * Maps an audio source configuration to and from XML in the ONVIF schema namespace. It extends the
 * base configuration entity with a SourceToken element and with open-ended extra elements and
 * attributes. On writing, the base class goes first for both attributes and content. On reading,
 * SourceToken is matched before the base is asked. Whatever neither side claims is appended to
 * catch-all arrays, which EndXmlRead trims once reading ends. A static member table, built once,
 * describes the same three members and is combined with the base entity's table.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
namespace SharpOnvifCommon.Onvif;
[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSourceConfiguration : ConfigurationEntity {
    private string sourceTokenField;
    private System.Xml.XmlElement[] anyField;
    private System.Xml.XmlAttribute[] anyAttrField;
    [System.Xml.Serialization.XmlElement(Order=0)]
    public string SourceToken {
        get => this.sourceTokenField;
        set {
            this.sourceTokenField = value;
        }
    }
    [System.Xml.Serialization.XmlAnyElement(Order=1)]
    public System.Xml.XmlElement[] Any {
        get => this.anyField;
        set {
            this.anyField = value;
        }
    }
    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get => this.anyAttrField;
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "AudioSourceConfiguration";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Inherited attributes are written first and captured extra attributes after them, so
    /// round-tripped unknown attributes follow the base ones.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceToken", this.sourceTokenField);
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Any attribute the base does not claim is kept as an extra, so this method never reports an
    /// attribute as unhandled.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        if (base.ReadXmlAttribute(reader)) {
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // SourceToken is checked before the base so this class claims it. An element with that
        // name in another namespace falls through to the base and then to the catch-all.
        if ((reader.LocalName == "SourceToken") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
            this.sourceTokenField = reader.ReadElementText();
            return true;
        }
        if (base.ReadXmlElement(reader)) {
            return true;
        }
        // Every remaining element is captured as raw XML, so this always returns true and no child
        // element is reported as unknown to the caller.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trimming runs only after reading has finished, once every Append has run for the two
    /// catch-all arrays.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// The ??= skips the initializer once the table exists. LazyInitializer makes concurrent first
    /// callers see one published array, even if BuildXmlMembers runs more than once.
    /// </summary>
    public static new System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new AudioSourceConfiguration();

    private static XmlMember[] BuildXmlMembers() {
        // Orders 0 and 1 here match the Order values on the SourceToken and Any properties. The
        // two array entries also supply an empty-array factory and a factory that sizes an array
        // from a count.
        var own = new[] {
            new XmlMember("SourceToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SourceToken", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((AudioSourceConfiguration)o).SourceToken, (o, v) => ((AudioSourceConfiguration)o).SourceToken = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false,
                o => ((AudioSourceConfiguration)o).Any, (o, v) => ((AudioSourceConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((AudioSourceConfiguration)o).AnyAttr, (o, v) => ((AudioSourceConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
        // Combine merges the base entity's member table with these three, so the result also
        // covers inherited members.
        return XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), own);
    }
}
