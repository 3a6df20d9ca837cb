/*
 * Maps the ONVIF AnalyticsState type, which holds an Error string, a State string and open
 * wildcard content, to and from XML. Writing emits any wildcard attributes, then Error, State and
 * the wildcard elements in that order. Reading sends every attribute to AnyAttr and parses Error
 * and State only when they sit in the ONVIF schema namespace. Every other child element is
 * appended to Any, and EndXmlRead then passes both wildcard arrays to Trim. The XmlMember table
 * repeats this layout for table-driven code.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsState : SharpOnvifCommon.Xml.XmlContract {
    
    private string errorField;
    
    private string stateField;
    
    /// <summary>
    /// Catches every child element that is not an Error or State element in the schema namespace.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Catches every attribute handed to ReadXmlAttribute.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Error {
        get {
            return this.errorField;
        }
        set {
            this.errorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "AnalyticsState";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        // The strings are written before the wildcard elements, so the output keeps the order
        // Error, State, then extensions, matching the Order values 0, 1 and 2.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", this.errorField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", this.stateField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// The switch picks a case by local name only, and the namespace test inside each case then
    /// decides. For an Error element in the schema namespace, the text is stored and true is
    /// returned. For an Error element in some other namespace, the case breaks out and the element
    /// falls through to the wildcard append below, the same path an unknown element such as Foo
    /// takes.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "Error": {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // Takes the element's text; a later Error element overwrites an earlier one.
                this.errorField = reader.ReadElementText();
                return true;
            }
            break;
        }
            case "State": {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.stateField = reader.ReadElementText();
                return true;
            }
            break;
        }
        }
        // Reached for every unmatched element, so this method never returns false.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Both wildcard arrays built by Append are handed to Trim once reading ends.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Lazily caches the member table; EnsureInitialized keeps one array when threads race.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a blank instance with all four properties null.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new AnalyticsState();
    }

    /// <summary>
    /// Lists four members in schema order. Error is marked nillable and State is not, and both are
    /// read as primitive strings with no factories. The two repeated wildcard members carry
    /// empty-array factories and createArray, which for n = 2 yields a two-slot array.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "Error",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.Element,
                valueType: typeof(string),
                surrogateType: typeof(string),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                repeated: false,
                elementName: "Error",
                ns: "http://www.onvif.org/ver10/schema",
                order: 0,
                nillable: true,
                get: o => ((AnalyticsState)o).Error,
                set: (o, v) => ((AnalyticsState)o).Error = (string?)v),
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "State",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.Element,
                valueType: typeof(string),
                surrogateType: typeof(string),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                repeated: false,
                elementName: "State",
                ns: "http://www.onvif.org/ver10/schema",
                order: 1,
                nillable: false,
                get: o => ((AnalyticsState)o).State,
                set: (o, v) => ((AnalyticsState)o).State = (string?)v),
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "Any",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                valueType: typeof(System.Xml.XmlElement[]),
                surrogateType: typeof(System.Xml.XmlElement),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                repeated: true,
                elementName: "",
                ns: null,
                order: 2,
                nillable: false,
                get: o => ((AnalyticsState)o).Any,
                set: (o, v) => ((AnalyticsState)o).Any = (System.Xml.XmlElement[]?)v,
                createValue: () => new System.Xml.XmlElement[0],
                createArray: n => new System.Xml.XmlElement[n]),
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "AnyAttr",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                valueType: typeof(System.Xml.XmlAttribute[]),
                surrogateType: typeof(System.Xml.XmlAttribute),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                repeated: true,
                elementName: "",
                ns: null,
                order: 0,
                nillable: true,
                get: o => ((AnalyticsState)o).AnyAttr,
                set: (o, v) => ((AnalyticsState)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
                createValue: () => new System.Xml.XmlAttribute[0],
                createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
