/*
 * Holds the ONVIF schema Vector2D type: float attributes x and y plus an optional space attribute,
 * all unqualified, with no child content. Writing emits the three attributes in a fixed order, and
 * reading matches each unqualified attribute by name. A static XmlMember table, built once on
 * demand, describes the same three attributes with boxed getters and setters.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class Vector2D: XmlContract
{
    #region Properties

    [System.Xml.Serialization.XmlAttribute()]
    public float x { get; set; }

    [System.Xml.Serialization.XmlAttribute()]
    public float y { get; set; }

    [System.Xml.Serialization.XmlAttribute(DataType="anyURI")]
    public string? space { get; set; }

    #endregion

    #region Propervys

    protected override string XmlTypeName { get => "Vector2D"; }

    protected override string XmlTypeNamespace { get => "http://www.onvif.org/ver10/schema"; }

    #endregion

    #region Constructors

    public Vector2D()
    {
    }

    #endregion

    #region XML Services

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // The floats go through writer.ToXml, and space is passed unchanged, possibly null. The
        // text written for x and y must be something reader.ToSingle can parse back.
        writer.WriteAttributeString(null, "x", writer.ToXml(this.x));
        writer.WriteAttributeString(null, "y", writer.ToXml(this.y));
        writer.WriteAttributeString(null, "space", this.space);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only attributes without a namespace match. For example, x="3" is passed to
        // reader.ToSingle and stored in x, while a prefixed x, or an unknown name, returns false
        // and is left to the base class.
        switch (reader.LocalName)
        {
            case "x":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.x = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "y":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.y = reader.ToSingle(reader.AttributeValue);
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
    /// Lazily builds the shared table. Racing first calls may each build one, but all receive the
    /// array that EnsureInitialized stored first.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => Volatile.Read(ref s_xmlMembers) ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    #endregion

    #region Manual XML Contract

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new Vector2D();

    /// <summary>
    /// x and y are required and have boxed 0f factories, while space is optional and has none. All
    /// three share Order 0, since XML attributes are unordered. Set unboxes the floats, so null
    /// throws there.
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
            Get: static o => ((Vector2D)o).x,
            Set: static (o, v) => ((Vector2D)o).x = (float)v!,
            Create: static () => 0f,
            CreateOptional: static () => (float)0f),
        new XmlMember(
            "y",
            XmlMemberKind.Attribute,
            typeof(float),
            typeof(float),
            XmlValueKind.Primitive,
            false,
            "y",
            null,
            Order: 0,
            Optional: false,
            Get: static o => ((Vector2D)o).y,
            Set: static (o, v) => ((Vector2D)o).y = (float)v!,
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
            Get: static o => ((Vector2D)o).space,
            Set: static (o, v) => ((Vector2D)o).space = (string?)v)
    ];

    #endregion
}
