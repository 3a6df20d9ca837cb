/*
 * Maps the WS-Topics QueryExpressionType from the OASIS t-1 namespace: a Dialect attribute plus
 * mixed content. Text runs and child nodes read from the element both go into the single XmlNode
 * array Any, in the order the reader delivers them. Writing replays that array after the Dialect
 * attribute. Any other attribute is declined. Its two-entry member table is built lazily and
 * shared.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
public class QueryExpressionType : XmlContract {
    
    /// <summary>
    /// Typed as XmlNode rather than XmlElement so text nodes and elements can share one array,
    /// matching the paired XmlText and XmlAnyElement attributes.
    /// </summary>
    private System.Xml.XmlNode[] anyField;
    
    private string dialectField;

    private static XmlMember[] s_xmlMembers;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlNode[] Any {
        get => this.anyField;
        set => this.anyField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
    public string Dialect {
        get => this.dialectField;
        set => this.dialectField = value;
    }

    protected override string XmlTypeName => "QueryExpressionType";

    protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // Dialect is written without a namespace, matching the namespace check in
        // ReadXmlAttribute.
        writer.WriteAttributeString(null, "Dialect", this.dialectField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // IsNullOrEmpty treats a null namespace and an empty one alike; a Dialect attribute in any
        // real namespace falls through and returns false.
        if (reader.LocalName == "Dialect" && string.IsNullOrEmpty(reader.NamespaceUri)) {
            this.dialectField = reader.AttributeValue;
            return true;
        }
        return false;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // Uses ReadAnyNode rather than ReadAnyElement, so the result fits the array's general node
        // type.
        reader.Append(ref this.anyField, reader.ReadAnyNode());
        return true;
    }

    protected override void ReadXmlText(IXmlReader reader, string text) {
        // Text is wrapped as a node by the reader and appended to the same array, so for content
        // like "a<b/>c" the array gets text, element and text in that order, provided the reader
        // reports them in sequence.
        reader.Append(ref this.anyField, reader.CreateTextNode(text));
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // Only Any is trimmed, because Dialect is a single string.
        reader.Trim(ref this.anyField);
    }

    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new QueryExpressionType();

    /// <summary>
    /// Dialect is a primitive string attribute with no namespace and no factories, while Any
    /// carries the empty and sized node-array factories.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => new[] {
        new XmlMember(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlNode[]),
            typeof(System.Xml.XmlNode),
            XmlValueKind.XmlNode,
            true,
            "",
            null,
            0,
            false,
            o => (System.Xml.XmlNode?[]?)((QueryExpressionType)o).Any,
            (o, v) => ((QueryExpressionType)o).Any = (System.Xml.XmlNode[]?)v,
            null,
            null,
            () => new System.Xml.XmlNode[0],
            null,
            n => new System.Xml.XmlNode[n],
            null,
            null,
            null),
        new XmlMember(
            "Dialect",
            XmlMemberKind.Attribute,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "Dialect",
            null,
            0,
            false,
            o => (string?)((QueryExpressionType)o).Dialect,
            (o, v) => ((QueryExpressionType)o).Dialect = (string?)v,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null),
    };
}
