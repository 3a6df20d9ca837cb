/*
 * Maps the ObjectTree schema type, which lists Rename, Split, Merge and Delete entries, an
 * optional Extension, and open content as any elements and any attributes. Reading dispatches each
 * child by local name and exact schema namespace into the matching array or property and routes
 * everything else into Any; EndXmlRead then trims every array. Writing follows schema orders 0 to
 * 5, Rename through Any, after the attributes from AnyAttr. The XmlMember table describes the same
 * six elements plus AnyAttr for the metadata-driven path.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ObjectTree : XmlContract
{
    /// <summary>
    /// The array members use backing fields so that reader.Append and reader.Trim can replace them
    /// by ref. Extension is set whole in one step, so it is an auto-property.
    /// </summary>
    private Rename[] renameField;

    private Split[] splitField;

    private Merge[] mergeField;

    private ObjectId[] deleteField;

    /// <summary>
    /// Holds child elements that no case in ReadXmlElement claimed, including known names in a
    /// foreign namespace.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Gets or sets the value of the Rename property.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Rename", Order = 0)]
    public Rename[] Rename { get { return this.renameField; } set { this.renameField = value; } }

    /// <summary>
    /// Gets or sets the value of the Split property.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Split", Order = 1)]
    public Split[] Split { get { return this.splitField; } set { this.splitField = value; } }

    /// <summary>
    /// Gets or sets the value of the Merge property.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Merge", Order = 2)]
    public Merge[] Merge { get { return this.mergeField; } set { this.mergeField = value; } }

    /// <summary>
    /// Gets or sets the value of the Delete property.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Delete", Order = 3)]
    public ObjectId[] Delete { get { return this.deleteField; } set { this.deleteField = value; } }

    /// <summary>
    /// Gets or sets the value of the Extension property.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public ObjectTreeExtension Extension { get; set; }

    /// <summary>
    /// Gets or sets the value of the Any property.
    /// </summary>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 5)]
    public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }

    /// <summary>
    /// Gets or sets the value of the AnyAttr property.
    /// </summary>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }

    protected override string XmlTypeName { get { return "ObjectTree"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.AnyAttr);
    }

    /// <summary>
    /// The blocks run in schema order: Rename, Split, Merge, Delete, Extension, Any. Reordering
    /// them changes the element order in the output. A null array is skipped; for example, a null
    /// Rename with two Split items produces the two Split elements first.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        if (this.Rename != null)
        {
            for (int i = 0; i < this.Rename.Length; i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Rename", this.Rename[i], "http://www.onvif.org/ver10/schema", "Rename");
            }
        }

        if (this.Split != null)
        {
            for (int i = 0; i < this.Split.Length; i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Split", this.Split[i], "http://www.onvif.org/ver10/schema", "Split");
            }
        }

        if (this.Merge != null)
        {
            for (int i = 0; i < this.Merge.Length; i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Merge", this.Merge[i], "http://www.onvif.org/ver10/schema", "Merge");
            }
        }

        if (this.Delete != null)
        {
            for (int i = 0; i < this.Delete.Length; i++)
            {
                // Delete items are written under the element name Delete but typed as ObjectId,
                // which matches the ObjectId[] property and the way ReadXmlElement reads Delete.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Delete", this.Delete[i], "http://www.onvif.org/ver10/schema", "ObjectId");
            }
        }

        // Unlike the arrays, Extension is passed without a null check, so handling of a null value
        // is left to the writer.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.Extension, "http://www.onvif.org/ver10/schema", "ObjectTreeExtension");
        // Open content is written last, after every named element.
        writer.WriteAny(this.Any);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute lands in AnyAttr, since ObjectTree declares no named attributes;
        // returning true marks it handled.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Never returns false. Unmatched children fall through to the Any branch at the end, so every
    /// child is taken either by a named case or by that branch.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Rename":
                // A case breaks only on a namespace mismatch. For example, a Rename element in
                // another namespace leaves the switch and is stored in Any, not in Rename.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                reader.Append(ref this.renameField, reader.ReadElementObject<Rename>(() => new Rename()));
                return true;
            case "Split":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                reader.Append(ref this.splitField, reader.ReadElementObject<Split>(() => new Split()));
                return true;
            case "Merge":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                reader.Append(ref this.mergeField, reader.ReadElementObject<Merge>(() => new Merge()));
                return true;
            case "Delete":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                // Delete children are read as ObjectId objects, which carry the ObjectId and UUID
                // attributes.
                reader.Append(ref this.deleteField, reader.ReadElementObject<ObjectId>(() => new ObjectId()));
                return true;
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                // Extension holds a single value, so a second Extension element replaces the first
                // instead of being appended.
                this.Extension = reader.ReadElementObject<ObjectTreeExtension>(() => new ObjectTreeExtension());
                return true;
        }

        // Reached by unknown local names and by known names whose namespace failed the check.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Every array that Append filled is trimmed once reading ends, including Any and AnyAttr;
        // Extension is not an array and needs no trim.
        reader.Trim(ref this.renameField);
        reader.Trim(ref this.splitField);
        reader.Trim(ref this.mergeField);
        reader.Trim(ref this.deleteField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Built once and cached for this type in s_xmlMembers.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ObjectTree();

    /// <summary>
    /// Entries mirror the XmlElementAttribute orders 0 to 5. AnyAttr also uses 0, with an empty
    /// name and no namespace, since it matches any attribute. Each element array gets an
    /// empty-array factory, a single-item factory and a length-based allocator.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => new XmlMember[]
    {
        new XmlMember("Rename", XmlMemberKind.Element, typeof(Rename[]), typeof(Rename), XmlValueKind.Contract, true, "Rename", "http://www.onvif.org/ver10/schema", 0, true, o => ((ObjectTree)o).Rename, (o, v) => ((ObjectTree)o).Rename = (Rename[])v!, null, null, () => Array.Empty<Rename>(), () => new Rename(), static length => new Rename[length]),
        new XmlMember("Split", XmlMemberKind.Element, typeof(Split[]), typeof(Split), XmlValueKind.Contract, true, "Split", "http://www.onvif.org/ver10/schema", 1, true, o => ((ObjectTree)o).Split, (o, v) => ((ObjectTree)o).Split = (Split[])v!, null, null, () => Array.Empty<Split>(), () => new Split(), static length => new Split[length]),
        new XmlMember("Merge", XmlMemberKind.Element, typeof(Merge[]), typeof(Merge), XmlValueKind.Contract, true, "Merge", "http://www.onvif.org/ver10/schema", 2, true, o => ((ObjectTree)o).Merge, (o, v) => ((ObjectTree)o).Merge = (Merge[])v!, null, null, () => Array.Empty<Merge>(), () => new Merge(), static length => new Merge[length]),
        new XmlMember("Delete", XmlMemberKind.Element, typeof(ObjectId[]), typeof(ObjectId), XmlValueKind.Contract, true, "Delete", "http://www.onvif.org/ver10/schema", 3, true, o => ((ObjectTree)o).Delete, (o, v) => ((ObjectTree)o).Delete = (ObjectId[])v!, null, null, () => Array.Empty<ObjectId>(), () => new ObjectId(), static length => new ObjectId[length]),
        new XmlMember("Extension", XmlMemberKind.Element, typeof(ObjectTreeExtension), typeof(ObjectTreeExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true, o => ((ObjectTree)o).Extension, (o, v) => ((ObjectTree)o).Extension = (ObjectTreeExtension)v!, null, null, () => new ObjectTreeExtension(), () => new ObjectTreeExtension()),
        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, string.Empty, null, 5, false, o => ((ObjectTree)o).Any, (o, v) => ((ObjectTree)o).Any = (System.Xml.XmlElement[])v!, null, null, () => new System.Xml.XmlElement[] { }, null, static length => new System.Xml.XmlElement[length]),
        new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, string.Empty, null, 0, true, o => ((ObjectTree)o).AnyAttr, (o, v) => ((ObjectTree)o).AnyAttr = (System.Xml.XmlAttribute[])v!, null, null, () => new System.Xml.XmlAttribute[] { }, null, static length => new System.Xml.XmlAttribute[length]),
    };
}
