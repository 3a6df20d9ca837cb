/*
 * Carries an ONVIF schema UserRole, which is a Name and a list of Functions plus any extra
 * attributes, and reads and writes it by hand through the XmlContract hooks. Writing emits the
 * extra attributes first, then Name and Functions as text elements. Reading sends each attribute
 * and element to the matching property and collects every attribute into anyAttrField, which
 * EndXmlRead hands to reader.Trim once reading is done. A shared, lazily built XmlMember table
 * describes the same three members with getters and setters for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class UserRole: XmlContract
{
    #region Fields

    /// <summary>
    /// Backing field for AnyAttr, kept as a field so that ReadXmlAttribute and EndXmlRead can pass
    /// it by ref to the reader's Append and Trim.
    /// </summary>
    private System.Xml.XmlAttribute[]? anyAttrField;

    #endregion

    #region Properties

    [System.Xml.Serialization.XmlElement(Order=0)]
    public string? Name { get; set; }

    [System.Xml.Serialization.XmlElement(Order=1)]
    public string?[]? Functions { get; set; }

    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[]? AnyAttr { get => this.anyAttrField; set => this.anyAttrField = value; }

    #endregion

    #region Propervys

    protected override string XmlTypeName { get => "UserRole"; }

    protected override string XmlTypeNamespace { get => "http://www.onvif.org/ver10/schema"; }

    #endregion

    #region Constructors

    public UserRole()
    {
    }

    #endregion

    #region XML Services

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.AnyAttr);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.Name);
        // All functions go into a single element, so the JoinList and SplitList pair must stay
        // matched or a round trip will change the list.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Functions", writer.JoinList(this.Functions));
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute, whatever its name or namespace, is appended to anyAttrField, so this
        // method returns true for all of them.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A name only matches in the ONVIF schema namespace. A Name or Functions element in
        // another namespace, or any other element, falls through to return false and is left to
        // the base class.
        switch (reader.LocalName)
        {
            case "Name":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Name = reader.ReadElementText();
                    return true;
                }
                break;
            case "Functions":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.Functions = reader.SplitList(reader.ReadElementText());
                    return true;
                }
                break;
        }

        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs after all Append calls for this element, so it sees the full set of collected
        // attributes.
        reader.Trim(ref this.anyAttrField);
    }

    #endregion

    #region Manual XML Static Maps

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// The Volatile.Read fast path returns the table once it is published. On first use,
    /// LazyInitializer.EnsureInitialized runs BuildXmlMembers. If threads race, each may build a
    /// table, but all of them get the one that was stored first.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => Volatile.Read(ref s_xmlMembers) ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    #endregion

    #region Manual XML Contract

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new UserRole();

    /// <summary>
    /// Order and Optional here mirror the XmlElement Order values above. AnyAttr has no XML name or
    /// namespace, and its Create and CreateArray return an empty or a sized XmlAttribute array.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() =>
    [
        new XmlMember(
            "Name",
            XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "Name",
            "http://www.onvif.org/ver10/schema",
            Order: 0,
            Optional: false,
            Get: static o => ((UserRole)o).Name,
            Set: static (o, v) => ((UserRole)o).Name = (string?)v),
        new XmlMember(
            "Functions",
            XmlMemberKind.Element,
            typeof(string[]),
            typeof(string[]),
            XmlValueKind.Primitive,
            false,
            "Functions",
            "http://www.onvif.org/ver10/schema",
            Order: 1,
            Optional: false,
            Get: static o => ((UserRole)o).Functions,
            Set: static (o, v) => ((UserRole)o).Functions = (string?[]?)v),
        new XmlMember(
            "AnyAttr",
            XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            Order: 0,
            Optional: true,
            Get: static o => ((UserRole)o).AnyAttr,
            Set: static (o, v) => ((UserRole)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
            Create: static () => new System.Xml.XmlAttribute[0],
            CreateArray: static count => new System.Xml.XmlAttribute[count])
    ];

    #endregion
}
