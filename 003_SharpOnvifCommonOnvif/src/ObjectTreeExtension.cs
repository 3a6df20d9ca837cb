/*
 * Maps the ObjectTreeExtension schema type, which holds only open content. Every child element
 * read is collected into Any, and writing passes that array back to WriteAny.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ObjectTreeExtension : XmlContract
{
    /// <summary>
    /// A backing field, so that Append and Trim can replace the array by ref.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Gets or sets the value of the Any property.
    /// </summary>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
    public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }

    protected override string XmlTypeName { get { return "ObjectTreeExtension"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.Any);
    }

    /// <summary>
    /// There is no name or namespace check: any child element is appended to Any and reported as
    /// handled, so this type never rejects a child.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims the array that Append built up, after the last child has been read.
        reader.Trim(ref this.anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ObjectTreeExtension();

    /// <summary>
    /// A single AnyElement entry with an empty name and no namespace, matching the hand-written
    /// path that accepts any element.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => new XmlMember[]
    {
        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, string.Empty, null, 0, false, o => ((ObjectTreeExtension)o).Any, (o, v) => ((ObjectTreeExtension)o).Any = (System.Xml.XmlElement[])v!, null, null, () => new System.Xml.XmlElement[] { }, null, static length => new System.Xml.XmlElement[length]),
    };
}
