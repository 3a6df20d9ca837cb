/*
 * Maps the ObjectTrack schema type: a repeated ObjectState child element plus any extra
 * attributes. Reading appends each matching ObjectState element, and every attribute whatever its
 * name, to backing arrays that EndXmlRead trims once the element is done. Writing emits the
 * captured attributes first and then each ObjectState in array order.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ObjectTrack : XmlContract
{
    /// <summary>
    /// These are backing fields so that reader.Append and reader.Trim can take them by ref and
    /// replace the array; a property cannot be passed by ref.
    /// </summary>
    private ObjectState[] objectStateField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Gets or sets the value of the ObjectState property.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("ObjectState", Order = 0)]
    public ObjectState[] ObjectState { get { return this.objectStateField; } set { this.objectStateField = value; } }

    /// <summary>
    /// Gets or sets the value of the AnyAttr property.
    /// </summary>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }

    protected override string XmlTypeName { get { return "ObjectTrack"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.AnyAttr);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // A null array writes no ObjectState elements, and an empty array writes none either.
        if (this.ObjectState != null)
        {
            for (int i = 0; i < this.ObjectState.Length; i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ObjectState", this.ObjectState[i], "http://www.onvif.org/ver10/schema", "ObjectState");
            }
        }
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is captured into AnyAttr and reported as handled, since this type
        // declares no named attributes.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "ObjectState":
                // An ObjectState element from another namespace breaks out and reaches return
                // false, so it is not appended here.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                // Each matching child is read into a fresh ObjectState made by the factory and
                // handed, together with objectStateField, to Append.
                reader.Append(ref this.objectStateField, reader.ReadElementObject<ObjectState>(() => new ObjectState()));
                return true;

        }

        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays that Append filled during reading are trimmed here, after the last attribute
        // and child have been seen.
        reader.Trim(ref this.objectStateField);
        reader.Trim(ref this.anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ObjectTrack();

    /// <summary>
    /// The ObjectState entry carries its XML name and namespace with order 0. AnyAttr has an empty
    /// name and no namespace because it matches any attribute.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => new XmlMember[]
    {
        new XmlMember("ObjectState", XmlMemberKind.Element, typeof(ObjectState[]), typeof(ObjectState), XmlValueKind.Contract, true, "ObjectState", "http://www.onvif.org/ver10/schema", 0, false, o => ((ObjectTrack)o).ObjectState, (o, v) => ((ObjectTrack)o).ObjectState = (ObjectState[])v!, null, null, () => Array.Empty<ObjectState>(), () => new ObjectState(), static length => new ObjectState[length]),
        new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, string.Empty, null, 0, true, o => ((ObjectTrack)o).AnyAttr, (o, v) => ((ObjectTrack)o).AnyAttr = (System.Xml.XmlAttribute[])v!, null, null, () => new System.Xml.XmlAttribute[] { }, null, static length => new System.Xml.XmlAttribute[length]),
    };
}
