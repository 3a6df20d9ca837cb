/*
 * Maps AnyHolder, a type with no named content, to and from XML as a bag of arbitrary child
 * elements and attributes. Every attribute read goes to AnyAttr and every child element to Any,
 * whatever its name or namespace. Writing emits the attributes and then the elements back out, and
 * EndXmlRead passes both arrays to Trim once reading ends. A lazily built XmlMember table lists
 * the same two wildcard members.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnyHolder : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Holds all child elements; nothing is parsed into typed objects.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <summary>
    /// The getter and setter hand the array itself across with no copy, so changes to its slots
    /// show through.
    /// </summary>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "AnyHolder";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Returns true for every element, so no child of an AnyHolder is ever refused.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Passes the element array and then the attribute array, each grown by Append during reading,
    /// to Trim.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // Cached after the first call; concurrent first calls still publish only one array.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a blank holder whose two arrays are null until filled.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new AnyHolder();
    }

    /// <summary>
    /// Lists two repeated wildcard members: Any is marked non-nillable and AnyAttr nillable. Both
    /// supply an empty-array factory plus createArray, which for n = 5 gives a five-slot array.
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
                get: o => ((AnyHolder)o).Any,
                set: (o, v) => ((AnyHolder)o).Any = (System.Xml.XmlElement[]?)v,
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
                get: o => ((AnyHolder)o).AnyAttr,
                set: (o, v) => ((AnyHolder)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
                createValue: () => new System.Xml.XmlAttribute[0],
                createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
