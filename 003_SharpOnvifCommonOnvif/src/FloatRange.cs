/*
 * Maps a two-value single-precision range, Min then Max, between objects and XML in the ONVIF
 * ver10 schema namespace. WriteXmlContent emits both as child elements in declared order, and
 * ReadXmlElement fills the matching field for each recognised child. A lazily built static
 * XmlMember table describes the same two elements, with getters, setters and defaults, for code
 * that works from member metadata.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class FloatRange : XmlContract
{
    private float minField;

    private float maxField;

    [System.Xml.Serialization.XmlElement(Order = 0)]
    public float Min
    {
        get { return this.minField; }
        set { this.minField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public float Max
    {
        get { return this.maxField; }
        set { this.maxField = value; }
    }

    protected override string XmlTypeName { get { return "FloatRange"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Both elements are always written, Min first to match Order 0 and 1. Nothing checks that Min
    /// is not above Max, so a range of 5 to 2 is written as stored.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Min", writer.ToXml(this.minField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Max", writer.ToXml(this.maxField));
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            // Name and namespace must both match. A Min in another namespace hits break and
            // reaches the return false below, and a repeated Min overwrites the earlier value.
            case "Min": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.minField = reader.ToSingle(reader.ReadElementText()); return true; } break;
            case "Max": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.maxField = reader.ToSingle(reader.ReadElementText()); return true; } break;
        }
        // False reports that this class did not consume the element.
        return false;
    }

    private static XmlMember[]? s_xmlMembers;

    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // EnsureInitialized runs BuildXmlMembers only while the field is null. If two threads
        // race, both may build an array, but one is kept and returned from then on.
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    public override XmlContract CreateXmlInstance()
    {
        return new global::SharpOnvifCommon.Onvif.FloatRange();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        return new[]
        {
            new XmlMember("Min", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Min", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((global::SharpOnvifCommon.Onvif.FloatRange)o).Min,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FloatRange)o).Min = (float)v,
                null, null, () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("Max", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Max", "http://www.onvif.org/ver10/schema", 1, false,
                o => ((global::SharpOnvifCommon.Onvif.FloatRange)o).Max,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FloatRange)o).Max = (float)v,
                null, null, () => default(float), () => default(float),
                null, null, null, null),
        };
    }
}
