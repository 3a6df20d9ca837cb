/*
 * Maps the ONVIF schema type AudioOutputConfiguration to and from XML on top of
 * ConfigurationEntity, whose attributes and child elements are handled before this type's own.
 * Writing emits OutputToken, SendPrimacy and OutputLevel in that order after the base content,
 * then writes back any captured extra elements. Reading first matches each child by local name and
 * namespace, then offers unmatched ones to the base class, and stores whatever is left in Any, so
 * unrecognised content is kept rather than rejected. EndXmlRead trims the collected arrays once
 * the element is done. A lazily built, cached XmlMember table describes the same members, merged
 * with the base table, for code that works through XmlMembers instead of these overrides.
 */
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioOutputConfiguration : ConfigurationEntity {
    
    private string outputTokenField;
    
    private string sendPrimacyField;
    
    /// <summary>
    /// A plain int with no Specified flag, so an instance whose level was never set or read still
    /// writes OutputLevel as 0.
    /// </summary>
    private int outputLevelField;
    
    /// <summary>
    /// Filled by ReadXmlElement with child elements that neither this type nor the base recognised,
    /// and written back after OutputLevel.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Filled with attributes the base class declined, and written back alongside the base
    /// attributes.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElement(Order=0)]
    public string OutputToken {
        get {
            return this.outputTokenField;
        }
        set {
            this.outputTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement(Order=1, DataType="anyURI")]
    public string SendPrimacy {
        get {
            return this.sendPrimacyField;
        }
        set {
            this.sendPrimacyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement(Order=2)]
    public int OutputLevel {
        get {
            return this.outputLevelField;
        }
        set {
            this.outputLevelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElement(Order=3)]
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
            return "AudioOutputConfiguration";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // The base attributes go out first, then the captured extra attributes, which mirrors the
        // order ReadXmlAttribute tries them in.
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Base elements are written before this type's own, matching an extension's content
        // sequence. Moving this call would put OutputToken ahead of the inherited content.
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputToken", this.outputTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SendPrimacy", this.sendPrimacyField);
        // The int is turned into its XML text through the writer, and ReadXmlElement reverses this
        // with reader.ToInt32.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputLevel", writer.ToXml(this.outputLevelField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // The base class gets the first chance at each attribute. Anything it does not claim is
        // appended to AnyAttr, so this method returns true for every attribute and never rejects
        // one.
        if (base.ReadXmlAttribute(reader))
        {
            return true;
        }
        // The array is passed by ref so the helper can replace it with a longer one while it
        // collects attributes.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // The dispatch is on the local name only. The namespace check inside each case decides
        // whether the element is really this type's own.
        switch (reader.LocalName) {
            case "OutputToken": {
                // If an OutputToken arrives in another namespace, break leaves the switch and the
                // element goes to the base class and then to Any, so it is not stored as the
                // token.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.outputTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            }
            case "SendPrimacy": {
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.sendPrimacyField = reader.ReadElementText();
                    return true;
                }
                break;
            }
            case "OutputLevel": {
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // The element text is parsed through the reader. A level written as "-3" is
                    // stored as -3, because no range check is made here.
                    this.outputLevelField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            }
        }
        // Inherited elements are tried only after this type's own names. An element that matches
        // neither ends up in Any below, so this method also returns true on every path.
        if (base.ReadXmlElement(reader))
        {
            return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        // Runs after the base finishes, on the two arrays that Append built up during the read.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    
    /// <summary>
    /// Caches the merged member table shared by every instance. It stays null until GetXmlMembers
    /// is first called.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() {
        // LazyInitializer publishes only one array even if two threads race, though
        // BuildXmlMembers may run more than once in that case, so the builder must have no side
        // effects.
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Instance access to the same static table, so code that holds a base-typed reference still
    /// sees this type's members.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
        get {
            return AudioOutputConfiguration.GetXmlMembers();
        }
    }

    /// <summary>
    /// Gives generic readers a new, empty instance of this exact type to fill.
    /// </summary>
    public override XmlContract CreateXmlInstance() {
        return new AudioOutputConfiguration();
    }
    
    /// <summary>
    /// Builds one entry per member, with delegates that cast the object and use the public
    /// properties. The hand-written read and write methods above do not consult this table.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        XmlMember[] members = [
            new XmlMember(
                name: "OutputToken",
                kind: XmlMemberKind.Element,
                type: typeof(string),
                itemType: typeof(string),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlElementName: "OutputToken",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 0,
                xmlOrderSpecified: false,
                getter: o => ((AudioOutputConfiguration)o).OutputToken,
                setter: (o, v) => ((AudioOutputConfiguration)o).OutputToken = (string)v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: null,
                itemFactory: null,
                arrayFactory: null,
                contractFactory: null),
            new XmlMember(
                name: "SendPrimacy",
                kind: XmlMemberKind.Element,
                type: typeof(string),
                itemType: typeof(string),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlElementName: "SendPrimacy",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 1,
                xmlOrderSpecified: true,
                getter: o => ((AudioOutputConfiguration)o).SendPrimacy,
                setter: (o, v) => ((AudioOutputConfiguration)o).SendPrimacy = (string)v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: null,
                itemFactory: null,
                arrayFactory: null,
                contractFactory: null),
            new XmlMember(
                name: "OutputLevel",
                kind: XmlMemberKind.Element,
                type: typeof(int),
                itemType: typeof(int),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlElementName: "OutputLevel",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 2,
                xmlOrderSpecified: false,
                getter: o => ((AudioOutputConfiguration)o).OutputLevel,
                setter: (o, v) => ((AudioOutputConfiguration)o).OutputLevel = (int)v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => default(int),
                itemFactory: () => default(int),
                arrayFactory: null,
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
                xmlOrder: 3,
                xmlOrderSpecified: false,
                getter: o => ((AudioOutputConfiguration)o).Any,
                setter: (o, v) => ((AudioOutputConfiguration)o).Any = (System.Xml.XmlElement[])v!,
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
                getter: o => ((AudioOutputConfiguration)o).AnyAttr,
                setter: (o, v) => ((AudioOutputConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new System.Xml.XmlAttribute[] { },
                itemFactory: null,
                arrayFactory: n => new System.Xml.XmlAttribute[n],
                contractFactory: null)
        ];
        // Joins ConfigurationEntity's table with these five entries, so callers see the inherited
        // members as well as this type's own.
        return XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), members);
    }
}
