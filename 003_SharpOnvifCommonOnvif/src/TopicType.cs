/*
 * Represents a node in a topic tree: an optional message pattern, any number of nested child
 * topics of the same type, extra raw elements, and the name, messageTypes and final attributes.
 * Reading dispatches attributes and child elements by local name and namespace, falling back to
 * the ExtensibleDocumented base and then, for elements, to the raw Any list. Writing mirrors this,
 * with base output first and then the members in schema order. The final flag travels with a
 * companion Specified flag that decides whether it is written.
 */
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlInclude(typeof(TopicNamespaceTypeTopic))]
[System.Xml.Serialization.XmlType(TypeName="TopicType", Namespace="http://docs.oasis-open.org/wsn/t-1")]
public partial class TopicType : ExtensibleDocumented {
    
    private QueryExpressionType messagePatternField;
    
    /// <summary>
    /// Child topics; each item is serialized as its own Topic element, so the structure can nest to
    /// any depth through recursive reads and writes.
    /// </summary>
    private TopicType[] topicField;
    
    private XmlElement[] anyField;
    
    private string nameField;
    
    private XmlQualifiedName[] messageTypesField;
    
    private bool finalField;
    
    /// <summary>
    /// Set when final was read from XML or is assigned by a caller; without it WriteXmlAttributes
    /// omits final, so a false value left from construction is not written.
    /// </summary>
    private bool finalFieldSpecified;
    [System.Xml.Serialization.XmlElement(Order=0)]
    public QueryExpressionType MessagePattern {
        get {
            return this.messagePatternField;
        }
        set {
            this.messagePatternField = value;
        }
    }
    [System.Xml.Serialization.XmlElement("Topic", Order=1)]
    public TopicType[] Topic {
        get {
            return this.topicField;
        }
        set {
            this.topicField = value;
        }
    }
    [System.Xml.Serialization.XmlAnyElement(Order=2)]
    public XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute(DataType="NCName")]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute]
    public XmlQualifiedName[] messageTypes {
        get {
            return this.messageTypesField;
        }
        set {
            this.messageTypesField = value;
        }
    }
    [System.Xml.Serialization.XmlAttribute]
    public bool final {
        get {
            return this.finalField;
        }
        set {
            this.finalField = value;
        }
    }
    [System.Xml.Serialization.XmlIgnore]
    public bool finalSpecified {
        get {
            return this.finalFieldSpecified;
        }
        set {
            this.finalFieldSpecified = value;
        }
    }
    protected override string XmlTypeName => "TopicType";
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";
    private static XmlMember[]? s_xmlMembers;
    /// <summary>
    /// Base attributes go first. name and messageTypes are written with a null namespace,
    /// unqualified, matching ReadXmlAttribute, which accepts them only when NamespaceUri is empty.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null!, "name", this.nameField);
        // Each qualified name is converted to text by the writer and the pieces are joined into
        // one attribute value; a null array passes null rather than a joined empty list.
        writer.WriteAttributeString(null!, "messageTypes", this.messageTypesField is null ? null : writer.JoinList(Array.ConvertAll(this.messageTypesField, x => writer.QualifiedNameToString(x))));
        // Example: a topic read with final="false" has finalFieldSpecified true, so it is written
        // back as final="false"; a new TopicType whose final was never set writes no final
        // attribute.
        if (this.finalFieldSpecified) {
            writer.WriteAttributeString(null!, "final", writer.ToXml(this.finalField));
        }
    }
    /// <summary>
    /// Content order follows the Order values and the member table: base content, MessagePattern,
    /// every Topic item, then the raw Any nodes.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "MessagePattern", this.messagePatternField, "http://docs.oasis-open.org/wsn/t-1", "QueryExpressionType");
        // A null array writes no Topic elements at all.
        if (this.topicField != null) {
            for (var i = 0; i < this.topicField.Length; i++) {
                writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "Topic", this.topicField[i], "http://docs.oasis-open.org/wsn/t-1", "TopicType");
            }
        }
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// Attributes are matched only when unqualified; a name, messageTypes or final attribute in
    /// some namespace breaks out of the switch and is offered to the base instead.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        switch (reader.LocalName) {
            case "name":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.nameField = reader.AttributeValue;
                    return true;
                }
                break;
            case "messageTypes":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.messageTypesField = Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToQualifiedName(x));
                    return true;
                }
                break;
            case "final":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.finalField = reader.ToBoolean(reader.AttributeValue);
                    // Recording that final was present lets a read-then-write round trip keep the
                    // attribute even when its value is false.
                    this.finalFieldSpecified = true;
                    return true;
                }
                break;
        }
        return base.ReadXmlAttribute(reader);
    }
    /// <summary>
    /// Known children are claimed only in the t-1 namespace; otherwise the base gets a chance, and
    /// whatever it declines lands in anyField, so the method always returns true.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "MessagePattern":
                if (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/t-1") {
                    this.messagePatternField = reader.ReadElementObject(static () => new QueryExpressionType());
                    return true;
                }
                break;
            case "Topic":
                if (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/t-1") {
                    // Each Topic element is parsed into a fresh TopicType, recursing through this
                    // same method for nested topics, and appended to topicField by reference.
                    reader.Append(ref this.topicField, reader.ReadElementObject(static () => new TopicType()));
                    return true;
                }
                break;
        }
        if (base.ReadXmlElement(reader)) {
            return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Runs after all children are read; the base finishes first, then both arrays built up by
    /// Append are handed to Trim by reference.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.topicField);
        reader.Trim(ref this.anyField);
    }
    /// <summary>
    /// Hides the base's static GetXmlMembers; the null check lets later calls return the cached
    /// array without entering EnsureInitialized, which keeps one stored instance even under
    /// concurrent first calls.
    /// </summary>
    public static new IReadOnlyList<XmlMember> GetXmlMembers() {
        XmlMember[]? members = s_xmlMembers;
        if (members is null) {
            members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        return members;
    }
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() {
        return new TopicType();
    }
    /// <summary>
    /// Attribute members all carry order 0, while element members use 0 to 2, matching the write
    /// sequence. The final entry also carries the Specified getter and setter, so metadata users
    /// can apply the same presence rule as the hand-written reader and writer.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        XmlMember[] localMembers = [
            new XmlMember(
                "MessagePattern",
                XmlMemberKind.Element,
                typeof(QueryExpressionType),
                typeof(QueryExpressionType),
                XmlValueKind.Contract,
                isArray: false,
                name: "MessagePattern",
                ns: "http://docs.oasis-open.org/wsn/t-1",
                order: 0,
                isOptional: true,
                get: static o => ((TopicType)o).MessagePattern,
                set: static (o, v) => ((TopicType)o).MessagePattern = (QueryExpressionType)v,
                createContract: static () => new QueryExpressionType(),
                createContractItem: static () => new QueryExpressionType()),
            new XmlMember(
                "Topic",
                XmlMemberKind.Element,
                typeof(TopicType[]),
                typeof(TopicType),
                XmlValueKind.Contract,
                isArray: true,
                name: "Topic",
                ns: "http://docs.oasis-open.org/wsn/t-1",
                order: 1,
                isOptional: true,
                get: static o => ((TopicType)o).Topic,
                set: static (o, v) => ((TopicType)o).Topic = (TopicType[])v,
                createArray: static () => new TopicType[0],
                createArrayItem: static () => new TopicType(),
                createArrayOfSize: static n => new TopicType[n]),
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                isArray: true,
                name: "",
                ns: null,
                order: 2,
                isOptional: false,
                get: static o => ((TopicType)o).Any,
                set: static (o, v) => ((TopicType)o).Any = (XmlElement[])v,
                createArray: static () => new XmlElement[0],
                createArrayOfSize: static n => new XmlElement[n]),
            new XmlMember(
                "name",
                XmlMemberKind.Attribute,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                isArray: false,
                name: "name",
                ns: null,
                order: 0,
                isOptional: false,
                get: static o => ((TopicType)o).name,
                set: static (o, v) => ((TopicType)o).name = (string)v!),
            new XmlMember(
                "messageTypes",
                XmlMemberKind.Attribute,
                typeof(XmlQualifiedName[]),
                typeof(XmlQualifiedName[]),
                XmlValueKind.Primitive,
                isArray: false,
                name: "messageTypes",
                ns: null,
                order: 0,
                isOptional: true,
                get: static o => ((TopicType)o).messageTypes,
                set: static (o, v) => ((TopicType)o).messageTypes = (XmlQualifiedName[])v!),
            new XmlMember(
                "final",
                XmlMemberKind.Attribute,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                isArray: false,
                name: "final",
                ns: null,
                order: 0,
                isOptional: true,
                get: static o => ((TopicType)o).final,
                set: static (o, v) => ((TopicType)o).final = (bool)v!,
                isSpecifiedGetter: static o => ((TopicType)o).finalSpecified,
                isSpecifiedSetter: static (o, v) => ((TopicType)o).finalSpecified = v,
                createContract: static () => false,
                createContractItem: static () => false)
        ];
        // The base class's members are combined with these, so the table also covers inherited
        // ExtensibleDocumented members.
        return XmlMember.Combine(ExtensibleDocumented.GetXmlMembers(), localMembers);
    }
}
