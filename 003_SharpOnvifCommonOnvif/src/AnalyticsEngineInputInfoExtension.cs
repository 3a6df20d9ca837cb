/*
 * Maps AnalyticsEngineInputInfoExtension, a type whose only content is a wildcard list of child
 * elements, to and from XML. Every child element read is appended to Any and written back out with
 * WriteAny, and a lazily cached XmlMember table describes the same single member.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsEngineInputInfoExtension : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Holds every child element of the extension, whatever its name or namespace.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "AnalyticsEngineInputInfoExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Never returns false: every child, known or not, is read as a raw XmlElement and appended, so
    /// no element is refused.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Passes the array grown during reading to Trim once all children are in.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new AnalyticsEngineInputInfoExtension();
    }

    /// <summary>
    /// Holds a single member: the repeated Any wildcard, marked non-nillable, with an empty-array
    /// factory and a createArray sized to the element count n.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "Any",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                valueType: typeof(System.Xml.XmlElement[]),
                surrogateType: typeof(System.Xml.XmlElement),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                repeated: true,
                elementName: "",
                ns: null,
                order: 0,
                nillable: false,
                get: o => ((AnalyticsEngineInputInfoExtension)o).Any,
                set: (o, v) => ((AnalyticsEngineInputInfoExtension)o).Any = (System.Xml.XmlElement[]?)v,
                createValue: () => new System.Xml.XmlElement[0],
                createArray: n => new System.Xml.XmlElement[n])
        };
    }
}
