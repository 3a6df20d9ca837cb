/*
 * Maps AnalyticsStateInformation, which pairs an analytics engine control token with a nested
 * AnalyticsState, to and from XML, with wildcard elements and attributes for anything else.
 * Writing emits the wildcard attributes, then the token string, the State element typed as
 * AnalyticsState, and the wildcard elements. Reading parses the token and State only in the ONVIF
 * schema namespace, handing the State subtree to a fresh AnalyticsState through ReadElementObject.
 * All other children are appended to Any before EndXmlRead passes both arrays to Trim. The static
 * XmlMember table describes the same four members.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsStateInformation : SharpOnvifCommon.Xml.XmlContract {
    
    private string analyticsEngineControlTokenField;
    
    /// <summary>
    /// Owns a nested AnalyticsState, which reads and writes its own Error, State and wildcard
    /// content.
    /// </summary>
    private AnalyticsState stateField;
    
    /// <summary>
    /// Receives any child element that is not a schema-namespace token or State element.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string AnalyticsEngineControlToken {
        get {
            return this.analyticsEngineControlTokenField;
        }
        set {
            this.analyticsEngineControlTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AnalyticsState State {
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

    protected override string XmlTypeName => "AnalyticsStateInformation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnalyticsEngineControlToken", this.analyticsEngineControlTokenField);
        // The State element is written as its own subtree; the last two arguments name its schema
        // type, AnalyticsState.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "State", this.stateField, "http://www.onvif.org/ver10/schema", "AnalyticsState");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Cases are picked by local name and confirmed by namespace. An AnalyticsEngineControlToken
    /// element in the schema namespace has its text stored. A State element in the schema namespace
    /// is parsed into a new AnalyticsState. A State element from another namespace breaks out of
    /// the switch and lands in Any, as does any unknown element.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "AnalyticsEngineControlToken": {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.analyticsEngineControlTokenField = reader.ReadElementText();
                return true;
            }
            break;
        }
            case "State": {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // The factory yields a new AnalyticsState for each State element read; a second
                // State element replaces the first.
                this.stateField = reader.ReadElementObject(() => new AnalyticsState());
                return true;
            }
            break;
        }
        }
        // Every element not matched above ends here, so the method never returns false.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Hands both arrays grown by Append to Trim after the last child and attribute are read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // The ??= returns the cached table without a call once it is set. On first use,
        // EnsureInitialized stores exactly one array even under concurrent calls.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a blank instance with all four properties null, for table-driven code to fill.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new AnalyticsStateInformation();
    }

    /// <summary>
    /// Unlike in AnalyticsState, both named members here are marked non-nillable. The token is a
    /// primitive string with no factories, and State is a contract member whose factories make new
    /// AnalyticsState objects. The wildcard members are repeated, and createArray builds an array
    /// of the requested length, so n = 4 gives four slots.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "AnalyticsEngineControlToken",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.Element,
                valueType: typeof(string),
                surrogateType: typeof(string),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                repeated: false,
                elementName: "AnalyticsEngineControlToken",
                ns: "http://www.onvif.org/ver10/schema",
                order: 0,
                nillable: false,
                get: o => ((AnalyticsStateInformation)o).AnalyticsEngineControlToken,
                set: (o, v) => ((AnalyticsStateInformation)o).AnalyticsEngineControlToken = (string?)v),
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "State",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.Element,
                valueType: typeof(AnalyticsState),
                surrogateType: typeof(AnalyticsState),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                repeated: false,
                elementName: "State",
                ns: "http://www.onvif.org/ver10/schema",
                order: 1,
                nillable: false,
                get: o => ((AnalyticsStateInformation)o).State,
                set: (o, v) => ((AnalyticsStateInformation)o).State = (AnalyticsState?)v,
                createValue: () => new AnalyticsState(),
                createSurrogate: () => new AnalyticsState()),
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
                get: o => ((AnalyticsStateInformation)o).Any,
                set: (o, v) => ((AnalyticsStateInformation)o).Any = (System.Xml.XmlElement[]?)v,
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
                get: o => ((AnalyticsStateInformation)o).AnyAttr,
                set: (o, v) => ((AnalyticsStateInformation)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
                createValue: () => new System.Xml.XmlAttribute[0],
                createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
