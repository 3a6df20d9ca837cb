/*
 * Serializes backlight compensation settings as two child elements: a mode enum and a float level.
 * Mode goes through the shared EnumXml conversions, and Level goes through the writer's and
 * reader's numeric conversions. Both elements are always written, Mode first. Reading matches each
 * element by local name and the ONVIF schema namespace, and elements that do not match return
 * false. No attributes or extension data are kept.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
namespace SharpOnvifCommon.Onvif;
[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class BacklightCompensation : XmlContract {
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

    protected override string XmlTypeName => "BacklightCompensation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Both elements are written unconditionally, so an untouched instance writes the default
        // Mode value and a Level of 0.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
    }

    /// <summary>
    /// A missing Level element leaves levelField at 0, and a repeated element overwrites the
    /// earlier value. The same holds for Mode.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Mode":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The element text goes to the shared enum parser, which decides how text that
                    // matches no mode is handled.
                    this.modeField = EnumXml.ParseBacklightCompensationMode(reader.ReadElementText());
                    return true;
                }
                break;
            case "Level":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.levelField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
        }
        return false;
    }

    private static XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new BacklightCompensation();

    private static XmlMember[] BuildXmlMembers() {
        // Both entries use OFF and 0 as default values, and Mode also supplies the list of allowed
        // enum values. Unlike BacklightCompensation20, neither entry has Specified accessors.
        return new[] {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(BacklightCompensationMode), typeof(BacklightCompensationMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((BacklightCompensation)o).Mode, (o, v) => ((BacklightCompensation)o).Mode = (BacklightCompensationMode)v, null, null, () => BacklightCompensationMode.OFF, () => BacklightCompensationMode.OFF, null, () => EnumXml.ValuesOfBacklightCompensationMode(), null, null),
            new XmlMember("Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Level", "http://www.onvif.org/ver10/schema", 1, false,
                o => ((BacklightCompensation)o).Level, (o, v) => ((BacklightCompensation)o).Level = (float)v, null, null, () => 0f, () => 0f, null, null, null, null),
        };
    }
}
