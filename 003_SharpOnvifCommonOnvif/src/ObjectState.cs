/*
 * Extends OnvifObject with one CaptureTime attribute and chains to the base class for every other
 * attribute, on both the write and read paths. Its member table is the base table followed by the
 * CaptureTime entry.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ObjectState : OnvifObject
{
    /// <summary>
    /// Gets or sets the value of the CaptureTime attribute.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.DateTime CaptureTime { get; set; }

    protected override string XmlTypeName { get { return "ObjectState"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Base attributes are written first, so CaptureTime always follows them.
        base.WriteXmlAttributes(writer);
        // Written on every call, so a CaptureTime that was never set goes out as
        // default(DateTime), formatted by the writer.
        writer.WriteAttributeString(null, "CaptureTime", writer.ToXml(this.CaptureTime));
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "CaptureTime":
                if (!string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    break;
                }

                this.CaptureTime = reader.ToDateTime(reader.AttributeValue);
                return true;

        }

        // Any other name, or a namespaced CaptureTime that broke out of the switch, is offered to
        // OnvifObject.
        return base.ReadXmlAttribute(reader);
    }

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// The new modifier hides OnvifObject.GetXmlMembers, so this type keeps its own cache in
    /// s_xmlMembers.
    /// </summary>
    public new static IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ObjectState();

    private static XmlMember[] BuildXmlMembers() => XmlMember.Combine(OnvifObject.GetXmlMembers(), new XmlMember[]
    {
        new XmlMember("CaptureTime", XmlMemberKind.Attribute, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "CaptureTime", null, 0, false, o => ((ObjectState)o).CaptureTime, (o, v) => ((ObjectState)o).CaptureTime = (System.DateTime)v!, null, null, () => default(System.DateTime), () => default(System.DateTime)),
    });
}
