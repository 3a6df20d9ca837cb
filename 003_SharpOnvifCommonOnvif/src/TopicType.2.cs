/*
 * Models topic namespaces and their topic trees for the library's own XML reader and writer. A
 * topic namespace holds top-level topics of the subclass that adds a parent attribute. Each topic
 * holds an optional message pattern and any number of nested topics, so a tree is written and read
 * by recursing through WriteElement and ReadElementObject. Each class writes the base attributes
 * and content before its own. Reading tries each named child first, then the base class, and keeps
 * anything left in the any-element list. Optional booleans pair a value with a Specified flag that
 * decides whether the attribute is written.
 */
namespace SharpOnvifCommon.Onvif;
using System.Xml;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
public class TopicNamespaceType: ExtensibleDocumented {
    
    /// <summary>
    /// Top-level topics, each read as the subclass that carries the parent attribute, unlike nested
    /// topics further down the tree.
    /// </summary>
    private TopicNamespaceTypeTopic[] topicField;
    
    private System.Xml.XmlElement[] anyField;
    
    private string nameField;
    
    private string targetNamespaceField;
    
    /// <summary>
    /// Affects output only when finalFieldSpecified is true; otherwise no final attribute is
    /// written and this value is ignored.
    /// </summary>
    private bool finalField;

    /// <summary>
    /// The reader sets this whenever a final attribute appears, even with a false value, so an
    /// explicit final="false" is written back rather than dropped.
    /// </summary>
    private bool finalFieldSpecified;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Topic", Order=0)]
    public TopicNamespaceTypeTopic[] Topic {
        get {
            return this.topicField;
        }
        set {
            this.topicField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="NCName")]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
    public string targetNamespace {
        get {
            return this.targetNamespaceField;
        }
        set {
            this.targetNamespaceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool final {
        get {
            return this.finalField;
        }
        set {
            this.finalField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool finalSpecified {
        get {
            return this.finalFieldSpecified;
        }
        set {
            this.finalFieldSpecified = value;
        }
    }

    /// <inheritdoc />
    protected override string XmlTypeName => "TopicNamespaceType";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null, "name", this.nameField);
        writer.WriteAttributeString(null, "targetNamespace", this.targetNamespaceField);
        // Skipped when unspecified, so a default false is not emitted unless the caller set
        // finalSpecified or the value came from input.
        if (this.finalFieldSpecified)
            writer.WriteAttributeString(null, "final", writer.ToXml(this.finalField));
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        if (this.topicField != null) {
            // A null array writes nothing; each topic becomes its own Topic element in array
            // order, and unlike TopicType's nested topics no type name is passed for these
            // elements.
            for (int i = 0; i < this.topicField.Length; i++)
                writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "Topic", this.topicField[i], null, null);
        }
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only unqualified attributes match here; a name, targetNamespace or final attribute in
        // any namespace falls through to the base class.
        switch (reader.LocalName) {
            case "name" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.nameField = reader.AttributeValue;
                return true;
            case "targetNamespace" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.targetNamespaceField = reader.AttributeValue;
                return true;
            case "final" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.finalField = reader.ToBoolean(reader.AttributeValue);
                this.finalFieldSpecified = true;
                return true;
        }
        return base.ReadXmlAttribute(reader);
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Checked before the base class, so a Topic child is never handed to it or swallowed into
        // the any list.
        if (reader.LocalName == "Topic" && reader.NamespaceUri == "http://docs.oasis-open.org/wsn/t-1") {
            reader.Append(ref this.topicField, reader.ReadElementObject(() => new TopicNamespaceTypeTopic()));
            return true;
        }
        if (base.ReadXmlElement(reader))
            return true;
        // Anything neither this class nor the base claims is kept as raw XML, so the method always
        // reports the element handled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Base cleanup runs first, then both lists built up by Append during the read are passed
        // to Trim.
        base.EndXmlRead(reader);
        reader.Trim(ref this.topicField);
        reader.Trim(ref this.anyField);
    }
}


/// <remarks/>
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicNamespaceTypeTopic))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
public class TopicType: ExtensibleDocumented {
    
    /// <summary>
    /// Single optional element; if the input repeats MessagePattern, each occurrence overwrites the
    /// previous one and the last wins.
    /// </summary>
    private QueryExpressionType messagePatternField;
    
    /// <summary>
    /// Child topics of the same type, which makes the tree recursive; nested entries are always
    /// created as TopicType, never as the subclass.
    /// </summary>
    private TopicType[] topicField;
    
    private System.Xml.XmlElement[] anyField;
    
    private string nameField;
    
    /// <summary>
    /// Serialized as one attribute holding a list of qualified names, and omitted entirely when
    /// null.
    /// </summary>
    private System.Xml.XmlQualifiedName[] messageTypesField;
    
    private bool finalField;

    private bool finalFieldSpecified;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public QueryExpressionType MessagePattern {
        get {
            return this.messagePatternField;
        }
        set {
            this.messagePatternField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Topic", Order=1)]
    public TopicType[] Topic {
        get {
            return this.topicField;
        }
        set {
            this.topicField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="NCName")]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.Xml.XmlQualifiedName[] messageTypes {
        get {
            return this.messageTypesField;
        }
        set {
            this.messageTypesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool final {
        get {
            return this.finalField;
        }
        set {
            this.finalField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool finalSpecified {
        get {
            return this.finalFieldSpecified;
        }
        set {
            this.finalFieldSpecified = value;
        }
    }

    /// <inheritdoc />
    protected override string XmlTypeName => "TopicType";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null, "name", this.nameField);
        if (this.messageTypesField != null)
            writer.WriteAttributeString(null, "messageTypes", writer.JoinList(System.Array.ConvertAll(this.messageTypesField, x => writer.QualifiedNameToString(x))));
        if (this.finalFieldSpecified)
            writer.WriteAttributeString(null, "final", writer.ToXml(this.finalField));
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        // Written unconditionally here; what a null pattern produces is left to WriteElement.
        writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "MessagePattern", this.messagePatternField, "http://docs.oasis-open.org/wsn/t-1", "QueryExpressionType");
        if (this.topicField != null) {
            for (int i = 0; i < this.topicField.Length; i++)
                writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "Topic", this.topicField[i], "http://docs.oasis-open.org/wsn/t-1", "TopicType");
        }
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch (reader.LocalName) {
            case "name" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.nameField = reader.AttributeValue;
                return true;
            case "messageTypes" when string.IsNullOrEmpty(reader.NamespaceUri):
                // The inverse of the write path: the attribute text is split into items and the
                // reader resolves each item to a qualified name, replacing any earlier list rather
                // than adding to it.
                this.messageTypesField = System.Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToQualifiedName(x));
                return true;
            case "final" when string.IsNullOrEmpty(reader.NamespaceUri):
                this.finalField = reader.ToBoolean(reader.AttributeValue);
                this.finalFieldSpecified = true;
                return true;
        }
        return base.ReadXmlAttribute(reader);
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.LocalName == "MessagePattern" && reader.NamespaceUri == "http://docs.oasis-open.org/wsn/t-1") {
            this.messagePatternField = reader.ReadElementObject(() => new QueryExpressionType());
            return true;
        }
        if (reader.LocalName == "Topic" && reader.NamespaceUri == "http://docs.oasis-open.org/wsn/t-1") {
            // This is where the tree recurses: each nested Topic is parsed by a fresh TopicType,
            // which reads its own children the same way.
            reader.Append(ref this.topicField, reader.ReadElementObject(() => new TopicType()));
            return true;
        }
        if (base.ReadXmlElement(reader))
            return true;
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        base.EndXmlRead(reader);
        reader.Trim(ref this.topicField);
        reader.Trim(ref this.anyField);
    }
}


/// <summary>
/// A top-level topic inside a topic namespace, made of a TopicType plus a parent attribute. It
/// overrides neither XmlTypeName nor XmlTypeNamespace, so it reports those of TopicType.
/// </summary>
public class TopicNamespaceTypeTopic: TopicType {
    
    private string parentField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
    public string parent {
        get {
            return this.parentField;
        }
        set {
            this.parentField = value;
        }
    }

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        // Base attributes are written first, so parent follows name, messageTypes and final.
        writer.WriteAttributeString(null, "parent", this.parentField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Checked before delegating so an unqualified parent is kept here; every other attribute
        // goes through the TopicType switch.
        if (reader.LocalName == "parent" && string.IsNullOrEmpty(reader.NamespaceUri)) {
            this.parentField = reader.AttributeValue;
            return true;
        }
        return base.ReadXmlAttribute(reader);
    }
}
#pragma warning restore 1591
