/*
 * Holds the ONVIF schema Vector1D type: one float attribute x and an optional space attribute,
 * both unqualified, with no child content. They are read and written by hand, and a static
 * XmlMember table, built once on demand, describes the same two attributes.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class Vector1D: XmlContract
{
    #region Properties

    [System.Xml.Serialization.XmlAttribute()]
    public float x { get; set; }

    [System.Xml.Serialization.XmlAttribute(DataType="anyURI")]
    public string? space { get; set; }

    #endregion

    #region Propervys

    protected override string XmlTypeName { get => "Vector1D"; }

    protected override string XmlTypeNamespace { get => "http://www.onvif.org/ver10/schema"; }

    #endregion

    #region Constructors

    public Vector1D()
    {
    }

    #endregion

    #region XML Services

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAttributeString(null, "x", writer.ToXml(this.x));
        // space is passed as it is, possibly null; what is emitted for null is left to
        // WriteAttributeString. x is always written because it is a non-nullable float.
        writer.WriteAttributeString(null, "space", this.space);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only unqualified attributes match. A namespaced x or space, or any other name, returns
        // false. x is parsed through reader.ToSingle, while space is stored without conversion.
        switch (reader.LocalName)
        {
            case "x":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.x = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "space":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.space = reader.AttributeValue;
                    return true;
                }
                break;
        }

        return false;
    }

    #endregion

    #region Manual XML Static Maps

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Lazily builds the shared table. Racing first calls may each build one, but all get the array
    /// that was stored first.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => Volatile.Read(ref s_xmlMembers) ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    #endregion

    #region Manual XML Contract

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new Vector1D();

    /// <summary>
    /// x is marked required and space optional, in line with a non-nullable float and a nullable
    /// string. Only x has Create factories, and they yield a boxed 0f.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() =>
    [
        new XmlMember(
            "x",
            XmlMemberKind.Attribute,
            typeof(float),
            typeof(float),
            XmlValueKind.Primitive,
            false,
            "x",
            null,
            Order: 0,
            Optional: false,
            Get: static o => ((Vector1D)o).x,
            Set: static (o, v) => ((Vector1D)o).x = (float)v!,
            Create: static () => 0f,
            CreateOptional: static () => (float)0f),
        new XmlMember(
            "space",
            XmlMemberKind.Attribute,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "space",
            null,
            Order: 0,
            Optional: true,
            Get: static o => ((Vector1D)o).space,
            Set: static (o, v) => ((Vector1D)o).space = (string?)v)
    ];

    #endregion
}
