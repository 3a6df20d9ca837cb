/*
 * Maps the ONVIF schema type AudioOutputConfigurationOptions to and from XML as a direct
 * XmlContract with no base content. The lists of output tokens, send primacy options and EQ
 * presets are repeated elements, one XML element per array item, which are built up with Append
 * while reading and trimmed in EndXmlRead. EQPresetScheduleSupport is optional and travels with a
 * Specified flag that reading sets and writing checks. Unrecognised child elements and attributes
 * are collected into Any and AnyAttr and written back. A cached XmlMember table describes the same
 * seven members for code that uses XmlMembers.
 */
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioOutputConfigurationOptions : XmlContract {
    
    /// <summary>
    /// Each entry becomes its own OutputTokensAvailable element. For example, the array {"a","b"}
    /// writes two sibling elements, and reading two such elements rebuilds the two entries in the
    /// same order.
    /// </summary>
    private string[] outputTokensAvailableField;
    
    private string[] sendPrimacyOptionsField;
    
    /// <summary>
    /// Written on every call of WriteXmlContent, even when it has not been set, unlike the optional
    /// flag below.
    /// </summary>
    private IntRange outputLevelRangeField;
    
    /// <summary>
    /// Its value only reaches the XML when eQPresetScheduleSupportFieldSpecified is true. A false
    /// here cannot otherwise be told apart from an absent element.
    /// </summary>
    private bool eQPresetScheduleSupportField;

    /// <summary>
    /// Tells whether EQPresetScheduleSupport is present. Setting EQPresetScheduleSupport to true
    /// while this stays false still leaves the element out of the output.
    /// </summary>
    private bool eQPresetScheduleSupportFieldSpecified;

    /// <summary>
    /// Each preset is read into a fresh EQPreset and written under the element name EQPresets with
    /// the schema type EQPreset.
    /// </summary>
    private EQPreset[] eQPresetsField;
    
    /// <summary>
    /// Receives every child element that falls through the switch in ReadXmlElement, including
    /// known names in a foreign namespace.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Receives every attribute, because this type declares no attributes of its own.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElement("OutputTokensAvailable", Order=0)]
    public string[] OutputTokensAvailable {
        get {
            return this.outputTokensAvailableField;
        }
        set {
            this.outputTokensAvailableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("SendPrimacyOptions", Order=1, DataType="anyURI")]
    public string[] SendPrimacyOptions {
        get {
            return this.sendPrimacyOptionsField;
        }
        set {
            this.sendPrimacyOptionsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement(Order=2)]
    public IntRange OutputLevelRange {
        get {
            return this.outputLevelRangeField;
        }
        set {
            this.outputLevelRangeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement(Order=3)]
    public bool EQPresetScheduleSupport {
        get {
            return this.eQPresetScheduleSupportField;
        }
        set {
            this.eQPresetScheduleSupportField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore()]
    public bool EQPresetScheduleSupportSpecified {
        get {
            return this.eQPresetScheduleSupportFieldSpecified;
        }
        set {
            this.eQPresetScheduleSupportFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("EQPresets", Order=4)]
    public EQPreset[] EQPresets {
        get {
            return this.eQPresetsField;
        }
        set {
            this.eQPresetsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElement(Order=5)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            return "AudioOutputConfigurationOptions";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    /// <summary>
    /// There is no base call here. The only attributes written are the captured extras.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // A null array writes nothing at all, and an empty array also writes nothing, so the two
        // read back the same.
        if (this.outputTokensAvailableField != null) {
            for (int i0 = 0; i0 < this.outputTokensAvailableField.Length; i0++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputTokensAvailable", this.outputTokensAvailableField[i0]);
            }
        }
        // Same pattern as the token list: one SendPrimacyOptions element per entry, in array
        // order.
        if (this.sendPrimacyOptionsField != null) {
            for (int i1 = 0; i1 < this.sendPrimacyOptionsField.Length; i1++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SendPrimacyOptions", this.sendPrimacyOptionsField[i1]);
            }
        }
        // The element name and its schema type name are passed separately, so the writer can label
        // the content as IntRange.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "OutputLevelRange", this.outputLevelRangeField,
            "http://www.onvif.org/ver10/schema", "IntRange");
        // The flag, not the value, decides whether the element appears. ReadXmlElement sets the
        // flag whenever it reads this element.
        if (this.eQPresetScheduleSupportFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EQPresetScheduleSupport", writer.ToXml(this.eQPresetScheduleSupportField));
        }
        // Presets keep their array order in the output, and a null array writes no EQPresets
        // element.
        if (this.eQPresetsField != null) {
            for (int i2 = 0; i2 < this.eQPresetsField.Length; i2++) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "EQPresets", this.eQPresetsField[i2],
                    "http://www.onvif.org/ver10/schema", "EQPreset");
            }
        }
        // Captured extra elements go last, after all the known ones.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Every attribute is captured and the method always returns true, so no attribute is
        // rejected.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "OutputTokensAvailable": {
                // When the namespace does not match, break leads to the fallback below and the
                // element is stored in Any, not in the token list.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // Each occurrence adds one entry, so repeated elements build up the array.
                // EndXmlRead then trims it.
                reader.Append(ref this.outputTokensAvailableField, reader.ReadElementText());
                return true;
            }
            case "SendPrimacyOptions": {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                reader.Append(ref this.sendPrimacyOptionsField, reader.ReadElementText());
                return true;
            }
            case "OutputLevelRange": {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // A second OutputLevelRange element would replace the first, because this is a
                // plain assignment and not an Append.
                this.outputLevelRangeField = reader.ReadElementObject(() => new IntRange());
                return true;
            }
            case "EQPresetScheduleSupport": {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The text is converted with the reader's boolean parser, and the Specified flag
                // is set right after it, so a value that was read is always written back.
                this.eQPresetScheduleSupportField = reader.ToBoolean(reader.ReadElementText());
                this.eQPresetScheduleSupportFieldSpecified = true;
                return true;
            }
            case "EQPresets": {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The factory gives ReadElementObject a new EQPreset to fill for each occurrence.
                // The result is then appended to the array.
                reader.Append(ref this.eQPresetsField, reader.ReadElementObject(() => new EQPreset()));
                return true;
            }
        }
        // Reached by any unknown local name and by any known name in the wrong namespace, so this
        // method returns true for every element.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // Trims each array that Append may have grown during the read. OutputLevelRange and the
        // flag are not arrays and need no trimming.
        reader.Trim(ref this.outputTokensAvailableField);
        reader.Trim(ref this.sendPrimacyOptionsField);
        reader.Trim(ref this.eQPresetsField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    
    /// <summary>
    /// Holds the member table for this type once it has first been requested.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() {
        // Builds the table at most once per published value, so all instances share the same
        // array.
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Lets code that holds an XmlContract reference reach this type's member table.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
        get {
            return AudioOutputConfigurationOptions.GetXmlMembers();
        }
    }

    /// <summary>
    /// Supplies an empty instance of this type for generic reading.
    /// </summary>
    public override XmlContract CreateXmlInstance() {
        return new AudioOutputConfigurationOptions();
    }
    
    /// <summary>
    /// Unlike the derived types in this document, the list is returned as it is, because there is
    /// no base member table to combine with.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        // The EQPresetScheduleSupport entry is the only one with hasValue and setHasValue
        // delegates, and they read and write the Specified property, so table-driven code follows
        // the same presence rule as WriteXmlContent.
        return [
            new XmlMember(
                name: "OutputTokensAvailable",
                kind: XmlMemberKind.Element,
                type: typeof(string[]),
                itemType: typeof(string),
                valueKind: XmlValueKind.Primitive,
                isArray: true,
                xmlElementName: "OutputTokensAvailable",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 0,
                xmlOrderSpecified: false,
                getter: o => ((AudioOutputConfigurationOptions)o).OutputTokensAvailable,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).OutputTokensAvailable = (string[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new string[] { },
                itemFactory: null,
                arrayFactory: n => new string[n],
                contractFactory: null),
            new XmlMember(
                name: "SendPrimacyOptions",
                kind: XmlMemberKind.Element,
                type: typeof(string[]),
                itemType: typeof(string),
                valueKind: XmlValueKind.Primitive,
                isArray: true,
                xmlElementName: "SendPrimacyOptions",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 1,
                xmlOrderSpecified: true,
                getter: o => ((AudioOutputConfigurationOptions)o).SendPrimacyOptions,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).SendPrimacyOptions = (string[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new string[] { },
                itemFactory: null,
                arrayFactory: n => new string[n],
                contractFactory: null),
            new XmlMember(
                name: "OutputLevelRange",
                kind: XmlMemberKind.Element,
                type: typeof(IntRange),
                itemType: typeof(IntRange),
                valueKind: XmlValueKind.Contract,
                isArray: false,
                xmlElementName: "OutputLevelRange",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 2,
                xmlOrderSpecified: false,
                getter: o => ((AudioOutputConfigurationOptions)o).OutputLevelRange,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).OutputLevelRange = (IntRange)v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new IntRange(),
                itemFactory: () => new IntRange(),
                arrayFactory: null,
                contractFactory: null),
            new XmlMember(
                name: "EQPresetScheduleSupport",
                kind: XmlMemberKind.Element,
                type: typeof(bool),
                itemType: typeof(bool),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlElementName: "EQPresetScheduleSupport",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 3,
                xmlOrderSpecified: true,
                getter: o => ((AudioOutputConfigurationOptions)o).EQPresetScheduleSupport,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).EQPresetScheduleSupport = (bool)v!,
                hasValue: o => ((AudioOutputConfigurationOptions)o).EQPresetScheduleSupportSpecified,
                setHasValue: (o, v) => ((AudioOutputConfigurationOptions)o).EQPresetScheduleSupportSpecified = v,
                defaultFactory: () => default(bool),
                itemFactory: () => default(bool),
                arrayFactory: null,
                contractFactory: null),
            new XmlMember(
                name: "EQPresets",
                kind: XmlMemberKind.Element,
                type: typeof(EQPreset[]),
                itemType: typeof(EQPreset),
                valueKind: XmlValueKind.Contract,
                isArray: true,
                xmlElementName: "EQPresets",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 4,
                xmlOrderSpecified: true,
                getter: o => ((AudioOutputConfigurationOptions)o).EQPresets,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).EQPresets = (EQPreset[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new EQPreset[] { },
                itemFactory: () => new EQPreset(),
                arrayFactory: n => new EQPreset[n],
                contractFactory: null),
            new XmlMember(
                name: "Any",
                kind: XmlMemberKind.AnyElement,
                type: typeof(System.Xml.XmlElement[]),
                itemType: typeof(System.Xml.XmlElement),
                valueKind: XmlValueKind.XmlElement,
                isArray: true,
                xmlElementName: "",
                xmlNamespace: null,
                xmlOrder: 5,
                xmlOrderSpecified: false,
                getter: o => ((AudioOutputConfigurationOptions)o).Any,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).Any = (System.Xml.XmlElement[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new System.Xml.XmlElement[] { },
                itemFactory: null,
                arrayFactory: n => new System.Xml.XmlElement[n],
                contractFactory: null),
            new XmlMember(
                name: "AnyAttr",
                kind: XmlMemberKind.AnyAttribute,
                type: typeof(System.Xml.XmlAttribute[]),
                itemType: typeof(System.Xml.XmlAttribute),
                valueKind: XmlValueKind.XmlAttribute,
                isArray: true,
                xmlElementName: "",
                xmlNamespace: null,
                xmlOrder: 0,
                xmlOrderSpecified: true,
                getter: o => ((AudioOutputConfigurationOptions)o).AnyAttr,
                setter: (o, v) => ((AudioOutputConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new System.Xml.XmlAttribute[] { },
                itemFactory: null,
                arrayFactory: n => new System.Xml.XmlAttribute[n],
                contractFactory: null)
        ];
    }
}
