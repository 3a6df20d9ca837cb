/*
 * Maps the ONVIF ObjectId schema type, an element carrying two unqualified attributes, ObjectId
 * and UUID, both kept as raw strings. WriteXmlAttributes and ReadXmlAttribute handle the
 * hand-written serialization path. BuildXmlMembers describes the same two attributes as XmlMember
 * entries with getter and setter lambdas, and the result is cached in a static array.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
[System.Xml.Serialization.XmlInclude(typeof(OnvifObject))]
public class ObjectId : XmlContract
{
    /// <summary>
    /// Gets or sets the value of the ObjectId1 attribute.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("ObjectId", DataType="integer")]
    public string ObjectId1 { get; set; }

    /// <summary>
    /// Gets or sets the value of the UUID attribute.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string UUID { get; set; }

    protected override string XmlTypeName { get { return "ObjectId"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Both attributes are written on every call, with no null check here, in the same order as
        // the member table.
        writer.WriteAttributeString(null, "ObjectId", this.ObjectId1);
        writer.WriteAttributeString(null, "UUID", this.UUID);
    }

    /// <summary>
    /// Claims an attribute only when its local name matches and it has no namespace. A prefixed
    /// attribute such as ns:UUID hits break and reaches return false, so this type leaves it
    /// unclaimed.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "ObjectId":
                if (!string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    break;
                }

                // Stored as text even though the attribute's data type is integer, so no parsing
                // or range check happens here.
                this.ObjectId1 = reader.AttributeValue;
                return true;

            case "UUID":
                if (!string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    break;
                }

                this.UUID = reader.AttributeValue;
                return true;

        }

        return false;
    }

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// EnsureInitialized builds the member table on first use and then returns the same cached
    /// array. Concurrent first calls may run BuildXmlMembers more than once, but only one result is
    /// kept.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ObjectId();

    private static XmlMember[] BuildXmlMembers() => new XmlMember[]
    {
        new XmlMember(
            "ObjectId1",
            XmlMemberKind.Attribute,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "ObjectId",
            null,
            0,
            true,
            o => ((ObjectId)o).ObjectId1,
            (o, v) => ((ObjectId)o).ObjectId1 = (string)v!),
        new XmlMember(
            "UUID",
            XmlMemberKind.Attribute,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "UUID",
            null,
            0,
            true,
            o => ((ObjectId)o).UUID,
            (o, v) => ((ObjectId)o).UUID = (string)v!),
    };
}
