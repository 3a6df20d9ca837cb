/*
 * Maps the humanface Eyebrow element to and from XML through overridden XmlContract hooks. Width
 * and Space are plain text children. Color holds a nested ColorDescriptor and is read and written
 * as an object, not as text. Write order follows the Order attributes: Width, Color, Space, then
 * any captured extra elements, with captured attributes written separately. ReadXmlElement matches
 * children by local name and namespace and sends the rest to the Any array, and EndXmlRead passes
 * both catch-all arrays to reader.Trim. A lazily built static table describes the same five
 * members for metadata-driven callers.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// This namespace string is repeated in XmlTypeNamespace, in every write and in every read check.
/// All copies must stay equal, or the read checks stop matching this class's own output.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanface")]
public class Eyebrow : SharpOnvifCommon.Xml.XmlContract
{
    private string widthField;

    /// <summary>
    /// Unlike the string fields, this nested contract is read through ReadElementObject and written
    /// with WriteElement.
    /// </summary>
    private ColorDescriptor colorField;

    private string spaceField;

    /// <summary>
    /// Receives child elements that no case in ReadXmlElement claimed.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Receives every attribute, because none is matched by name.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [XmlElement(Order = 0)]
    public string Width
    {
        get
        {
            return this.widthField;
        }
        set
        {
            this.widthField = value;
        }
    }

    [XmlElement(Order = 1)]
    public ColorDescriptor Color
    {
        get
        {
            return this.colorField;
        }
        set
        {
            this.colorField = value;
        }
    }

    [XmlElement(Order = 2)]
    public string Space
    {
        get
        {
            return this.spaceField;
        }
        set
        {
            this.spaceField = value;
        }
    }

    [XmlAnyElement(Order = 3)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }

    [XmlAnyAttribute]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName
    {
        get
        {
            return "Eyebrow";
        }
    }

    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver20/analytics/humanface";
        }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The calls follow the Order values 0 to 3. Moving one changes where that child appears in
        // the output.
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Width", this.widthField);
        // Color is the only child written as an object. The element itself uses the humanface
        // namespace, while the last two arguments pass the ColorDescriptor type name with the
        // ver10 schema namespace, which differs from the element's own.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Space", this.spaceField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Passed by ref so the reader can swap in a new array. Returning true accepts every
        // attribute.
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // A known name in a foreign namespace breaks out to the catch-all below. A Color element
        // from another namespace therefore lands in Any, and colorField is left untouched.
        switch (reader.LocalName)
        {
            case "Width":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                this.widthField = reader.ReadElementText();
                return true;
            case "Color":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                // The factory supplies a new ColorDescriptor for the reader to fill. The result
                // replaces any earlier value, so if Color appears twice only the last one read is
                // kept.
                this.colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor());
                return true;
            case "Space":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                this.spaceField = reader.ReadElementText();
                return true;
        }

        // Reached for unknown names and namespace mismatches. Returning true means no child is
        // reported as unhandled.
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays grew through Append, so each is passed by ref so that Trim can replace it.
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // Returns the cached array after the first call. If threads race, BuildXmlMembers may run
        // more than once, but every caller gets the single array that LazyInitializer stored.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
    {
        get
        {
            return GetXmlMembers();
        }
    }

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
    {
        // Returns a new empty Eyebrow, so callers holding only the base type can create this type.
        return new Eyebrow();
    }

    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        // Color is the only entry of kind Contract and the only named member given factories, both
        // of which build a ColorDescriptor. The string entries pass null in those positions.
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Width", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Width", "http://www.onvif.org/ver20/analytics/humanface", 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eyebrow)o).Width, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eyebrow)o).Width = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Color", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver20/analytics/humanface", 1, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eyebrow)o).Color, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eyebrow)o).Color = (ColorDescriptor)v, null, null, () => new ColorDescriptor(), () => new ColorDescriptor(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Space", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Space", "http://www.onvif.org/ver20/analytics/humanface", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eyebrow)o).Space, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eyebrow)o).Space = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false, (SharpOnvifCommon.Xml.XmlContract o) => ((Eyebrow)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eyebrow)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eyebrow)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eyebrow)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (int n) => new System.Xml.XmlAttribute[n], null, null, null)
        };
    }
}
