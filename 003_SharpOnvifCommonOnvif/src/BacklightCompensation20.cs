/*
 * Holds the same mode-and-level backlight settings as BacklightCompensation, but Level is optional
 * and guarded by a LevelSpecified flag. Writing always emits Mode, and emits Level only when the
 * flag is true. A caller who sets Level without also setting LevelSpecified therefore loses the
 * value on output. Reading a Level element sets both the value and the flag, so a parsed object
 * writes Level back. The member table exposes the flag through extra accessors on the Level entry.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
namespace SharpOnvifCommon.Onvif;
[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class BacklightCompensation20 : XmlContract {
    private BacklightCompensationMode modeField;
    private float levelField;
    [System.Xml.Serialization.XmlElement(Order=0)]
    public BacklightCompensationMode Mode {
        get => this.modeField;
        set {
            this.modeField = value;
        }
    }
    [System.Xml.Serialization.XmlElement(Order=1)]
    public float Level {
        get => this.levelField;
        set {
            this.levelField = value;
        }
    }
    /// <summary>
    /// XmlIgnore keeps this flag out of the attribute-based serializer's output. It only decides
    /// whether Level is written.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LevelSpecified {
        get => this.levelFieldSpecified;
        set {
            this.levelFieldSpecified = value;
        }
    }
    private bool levelFieldSpecified;

    protected override string XmlTypeName => "BacklightCompensation20";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
        // For example, Level = 0.5 with LevelSpecified false writes only Mode. Setting the flag to
        // true makes the Level element appear.
        if ((this.levelFieldSpecified == true)) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        }
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Mode":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.modeField = EnumXml.ParseBacklightCompensationMode(reader.ReadElementText());
                    return true;
                }
                break;
            case "Level":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.levelField = reader.ToSingle(reader.ReadElementText());
                    // Setting the flag here lets a read-then-write round trip keep Level. Without
                    // it, the value would be parsed but never written.
                    this.levelFieldSpecified = true;
                    return true;
                }
                break;
        }
        // An unmatched element leaves both Level and its flag untouched, so a document without
        // Level reads back with LevelSpecified false.
        return false;
    }

    private static XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new BacklightCompensation20();

    private static XmlMember[] BuildXmlMembers() {
        // The Level entry's flag after the order is true here, where BacklightCompensation has
        // false. The entry also carries getter and setter lambdas for LevelSpecified.
        return new[] {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(BacklightCompensationMode), typeof(BacklightCompensationMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((BacklightCompensation20)o).Mode, (o, v) => ((BacklightCompensation20)o).Mode = (BacklightCompensationMode)v, null, null, () => BacklightCompensationMode.OFF, () => BacklightCompensationMode.OFF, null, () => EnumXml.ValuesOfBacklightCompensationMode(), null, null),
            new XmlMember("Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Level", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((BacklightCompensation20)o).Level, (o, v) => ((BacklightCompensation20)o).Level = (float)v, o => ((BacklightCompensation20)o).LevelSpecified, (o, v) => ((BacklightCompensation20)o).LevelSpecified = v, () => 0f, () => 0f, null, null, null, null),
        };
    }
}
