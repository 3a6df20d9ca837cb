/*
 * Maps the ONVIF schema type AnalyticsEngineInputInfo to and from XML through the overridden
 * XmlContract hooks. On write, the wildcard attributes are emitted, then the InputInfo element and
 * the Extension element in schema order. On read, each attribute is appended to AnyAttr, and the
 * two known child elements are parsed into Config and AnalyticsEngineInputInfoExtension objects.
 * EndXmlRead then finishes the attribute array. A static, lazily built XmlMember table describes
 * the same three properties separately, so the table and the hook methods must be kept in step by
 * hand.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsEngineInputInfo : SharpOnvifCommon.Xml.XmlContract {
    
    private Config inputInfoField;
    
    private AnalyticsEngineInputInfoExtension extensionField;
    
    /// <summary>
    /// Receives every attribute handed to ReadXmlAttribute; the type declares no named attributes
    /// of its own.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public Config InputInfo {
        get {
            return this.inputInfoField;
        }
        set {
            this.inputInfoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AnalyticsEngineInputInfoExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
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

    protected override string XmlTypeName => "AnalyticsEngineInputInfo";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        // Emitted as Order 0 then Order 1, matching the XmlMember table; the last two arguments
        // name the schema type of each element's value.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "InputInfo", this.inputInfoField, "http://www.onvif.org/ver10/schema", "Config");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineInputInfoExtension");
    }

    /// <summary>
    /// Accepts every attribute: each one read is appended to anyAttrField and true is returned, so
    /// no attribute is reported as unhandled.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Matches on both local name and namespace. An InputInfo element in the ONVIF schema namespace
    /// becomes a new Config. An InputInfo element in any other namespace, or an unknown element
    /// such as Foo, returns false, because this type has no wildcard element array to keep it in. A
    /// second InputInfo element replaces the first.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        if ((reader.LocalName == "InputInfo") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
            this.inputInfoField = reader.ReadElementObject(() => new Config());
            return true;
        }
        if ((reader.LocalName == "Extension") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
            this.extensionField = reader.ReadElementObject(() => new AnalyticsEngineInputInfoExtension());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs once the attributes and children have been read, and hands the array grown by Append to
    /// Trim.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // The ??= skips the call once the cache is set. EnsureInitialized publishes a single array
        // even if several threads race, though BuildXmlMembers may run more than once in that
        // race.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Gives table-driven code a blank instance to fill, with every property null.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new AnalyticsEngineInputInfo();
    }

    /// <summary>
    /// Describes each serialized property with its XML kind, name, namespace, order and accessor
    /// delegates. The contract members get factories for fresh Config or extension objects. The
    /// repeated AnyAttr member gets an empty-array factory and createArray, which for n = 3 yields
    /// a three-slot XmlAttribute array.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "InputInfo",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.Element,
                valueType: typeof(Config),
                surrogateType: typeof(Config),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                repeated: false,
                elementName: "InputInfo",
                ns: "http://www.onvif.org/ver10/schema",
                order: 0,
                nillable: true,
                get: o => ((AnalyticsEngineInputInfo)o).InputInfo,
                set: (o, v) => ((AnalyticsEngineInputInfo)o).InputInfo = (Config?)v,
                createValue: () => new Config(),
                createSurrogate: () => new Config()),
            new SharpOnvifCommon.Xml.XmlMember(
                propertyName: "Extension",
                kind: SharpOnvifCommon.Xml.XmlMemberKind.Element,
                valueType: typeof(AnalyticsEngineInputInfoExtension),
                surrogateType: typeof(AnalyticsEngineInputInfoExtension),
                valueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                repeated: false,
                elementName: "Extension",
                ns: "http://www.onvif.org/ver10/schema",
                order: 1,
                nillable: true,
                get: o => ((AnalyticsEngineInputInfo)o).Extension,
                set: (o, v) => ((AnalyticsEngineInputInfo)o).Extension = (AnalyticsEngineInputInfoExtension?)v,
                createValue: () => new AnalyticsEngineInputInfoExtension(),
                createSurrogate: () => new AnalyticsEngineInputInfoExtension()),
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
                get: o => ((AnalyticsEngineInputInfo)o).AnyAttr,
                set: (o, v) => ((AnalyticsEngineInputInfo)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
                createValue: () => new System.Xml.XmlAttribute[0],
                createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
