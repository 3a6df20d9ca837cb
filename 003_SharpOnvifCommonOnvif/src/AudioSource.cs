/*
 * Maps the ONVIF schema type AudioSource to and from XML as an extension of DeviceEntity, adding a
 * single Channels count. The base class writes and reads its attributes and elements first.
 * Channels follows, and then any captured extra content is written back. While reading, unmatched
 * elements and attributes go first to the base class and then into Any or AnyAttr, which
 * EndXmlRead trims. A lazily built XmlMember table, merged with DeviceEntity's, describes the same
 * members.
 */
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSource : DeviceEntity {
    
    /// <summary>
    /// A plain int that is always written, so a source that was never set is written with 0
    /// channels.
    /// </summary>
    private int channelsField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElement(Order=0)]
    public int Channels {
        get {
            return this.channelsField;
        }
        set {
            this.channelsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElement(Order=1)]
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
            return "AudioSource";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // The base attributes come before the captured extras, in the same order ReadXmlAttribute
        // tries them.
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Inherited elements must come before Channels. Writing them afterwards would change the
        // element order in the output.
        base.WriteXmlContent(writer);
        // Converted to text through the writer. Reading turns it back with reader.ToInt32.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Channels", writer.ToXml(this.channelsField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Attributes the base class does not claim are captured in AnyAttr, so this method returns
        // true for every attribute.
        if (base.ReadXmlAttribute(reader))
        {
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Channels": {
                // Channels in another namespace is not taken as the count. It goes on to the base
                // class and then to Any.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // A second Channels element overwrites the first, because this is a plain
                    // assignment.
                    this.channelsField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            }
        }
        // The base class sees only elements this type did not consume, and it is asked before the
        // Any fallback.
        if (base.ReadXmlElement(reader))
        {
            return true;
        }
        // Anything left over is kept, so this method returns true on every path.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // The base finishes its own reading before the two local arrays are trimmed.
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    
    /// <summary>
    /// Holds the merged table for this type, shared by all instances, once it is built.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() {
        // Builds the table on first use. Concurrent callers all get the same published array.
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
        get {
            return AudioSource.GetXmlMembers();
        }
    }

    /// <summary>
    /// Supplies an empty AudioSource for generic readers to fill.
    /// </summary>
    public override XmlContract CreateXmlInstance() {
        return new AudioSource();
    }
    
    private static XmlMember[] BuildXmlMembers() {
        // Three entries: Channels, Any and AnyAttr. Each uses delegates that cast the object to
        // AudioSource and go through the public properties.
        XmlMember[] members = [
            new XmlMember(
                name: "Channels",
                kind: XmlMemberKind.Element,
                type: typeof(int),
                itemType: typeof(int),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlElementName: "Channels",
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                xmlOrder: 0,
                xmlOrderSpecified: false,
                getter: o => ((AudioSource)o).Channels,
                setter: (o, v) => ((AudioSource)o).Channels = (int)v!,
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
                xmlOrder: 1,
                xmlOrderSpecified: false,
                getter: o => ((AudioSource)o).Any,
                setter: (o, v) => ((AudioSource)o).Any = (System.Xml.XmlElement[])v!,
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
                getter: o => ((AudioSource)o).AnyAttr,
                setter: (o, v) => ((AudioSource)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
                hasValue: null,
                setHasValue: null,
                defaultFactory: () => new System.Xml.XmlAttribute[] { },
                itemFactory: null,
                arrayFactory: n => new System.Xml.XmlAttribute[n],
                contractFactory: null)
        ];
        // Joins DeviceEntity's member table with these three entries, so callers see the inherited
        // members as well as this type's own.
        return XmlMember.Combine(DeviceEntity.GetXmlMembers(), members);
    }
}
