/*
 * Holds the two float attributes x and y of the ONVIF schema Vector type and reads and writes them
 * by hand as unqualified XML attributes, with no child content. A static XmlMember table, built
 * once on demand, describes the same two attributes with boxed getters, setters and zero defaults.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class Vector: XmlContract
{
    #region Properties

    [System.Xml.Serialization.XmlAttribute()]
    public float x { get; set; }

    [System.Xml.Serialization.XmlAttribute()]
    public float y { get; set; }

    #endregion

    #region Propervys

    protected override string XmlTypeName { get => "Vector"; }

    protected override string XmlTypeNamespace { get => "http://www.onvif.org/ver10/schema"; }

    #endregion

    #region Constructors

    public Vector()
    {
    }

    #endregion

    #region XML Services

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Both values go through writer.ToXml, so the float's text form comes from the writer, and
        // reader.ToSingle must be able to parse it back.
        writer.WriteAttributeString(null, "x", writer.ToXml(this.x));
        writer.WriteAttributeString(null, "y", writer.ToXml(this.y));
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only attributes without a namespace match. An x or y in any namespace, or any other
        // name, returns false and is left to the base class. For example, an attribute x="1.5" has
        // its text passed to reader.ToSingle, and the result is stored in x.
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
        }

        return false;
    }

    #endregion

    #region Manual XML Static Maps

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Lazily builds the shared table. Racing first calls may each run BuildXmlMembers, but all of
    /// them return the single array that EnsureInitialized stored.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => Volatile.Read(ref s_xmlMembers) ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    #endregion

    #region Manual XML Contract

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new Vector();

    /// <summary>
    /// Both attributes share Order 0, since XML attribute order carries no meaning. Set unboxes
    /// with (float)v!, so v must be a boxed float; null or another type throws.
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
            Get: static o => ((Vector)o).x,
            Set: static (o, v) => ((Vector)o).x = (float)v!,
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
            Get: static o => ((Vector)o).y,
            Set: static (o, v) => ((Vector)o).y = (float)v!,
            Create: static () => 0f,
            CreateOptional: static () => (float)0f)
    ];

    #endregion
}
