/*
 * Maps the humanface Eye element to and from XML by overriding XmlContract hooks. Eye has three
 * plain-text children, Shape, Eyelid and Eyeball, plus catch-all arrays for unrecognised elements
 * and attributes. On write, WriteXmlAttributes emits the captured attributes and WriteXmlContent
 * emits the three children in their Order sequence, followed by the extra elements. On read,
 * ReadXmlAttribute and ReadXmlElement store each item in a field, and anything unmatched goes to
 * the catch-all arrays. EndXmlRead passes both arrays to reader.Trim. A static member table, built
 * once, describes the same five members as getter and setter lambdas for callers that work from
 * metadata.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// The XmlType namespace is the same string that XmlTypeNamespace returns and that every write and
/// namespace check below uses. If one copy changes without the others, the read checks fail and the
/// class's own output falls through to Any.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanface")]
public class Eye : SharpOnvifCommon.Xml.XmlContract
{
    private string shapeField;

    private string eyelidField;

    private string eyeballField;

    /// <summary>
    /// Holds child elements that ReadXmlElement did not match to a named field. WriteAny writes
    /// them back after Eyeball.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Collects every attribute on the element, because ReadXmlAttribute matches none by name.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [XmlElement(Order = 0)]
    public string Shape
    {
        get
        {
            return this.shapeField;
        }
        set
        {
            this.shapeField = value;
        }
    }

    [XmlElement(Order = 1)]
    public string Eyelid
    {
        get
        {
            return this.eyelidField;
        }
        set
        {
            this.eyelidField = value;
        }
    }

    [XmlElement(Order = 2)]
    public string Eyeball
    {
        get
        {
            return this.eyeballField;
        }
        set
        {
            this.eyeballField = value;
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
            return "Eye";
        }
    }

    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver20/analytics/humanface";
        }
    }

    /// <summary>
    /// Eye defines no attributes of its own, so only the captured ones are written.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The call order Shape, Eyelid, Eyeball, then Any follows the Order values 0 to 3 on the
        // properties. Reordering these calls changes the element order in the output.
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Shape", this.shapeField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Eyelid", this.eyelidField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Eyeball", this.eyeballField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // The field is passed by ref so the reader can replace the array. The method returns true
        // for every attribute, so none is left unhandled.
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // A known local name in a different namespace breaks out of the switch. For example, an
        // Eyelid element from another namespace ends up in Any, not in eyelidField.
        switch (reader.LocalName)
        {
            case "Shape":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                // Each assignment overwrites the field, so if Shape appears twice only the last
                // text read is kept.
                this.shapeField = reader.ReadElementText();
                return true;
            case "Eyelid":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                this.eyelidField = reader.ReadElementText();
                return true;
            case "Eyeball":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                this.eyeballField = reader.ReadElementText();
                return true;
        }

        // This line is reached for unknown names and for namespace mismatches. Returning true
        // means no child element is reported as unhandled.
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both catch-all arrays were built through Append during the read. They are passed by ref
        // so Trim can replace them.
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
    }

    /// <summary>
    /// Cached member table shared by all Eye instances, filled on the first call to GetXmlMembers.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // After the first call, ??= short-circuits and returns the cached array. If threads race,
        // LazyInitializer may run BuildXmlMembers more than once, but it publishes one array and
        // every caller gets that one.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
    {
        get
        {
            return GetXmlMembers();
        }
    }

    /// <summary>
    /// Returns a new empty Eye, so code that holds only an XmlContract can create this type.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
    {
        return new Eye();
    }

    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        // Each entry pairs a member with its element name, namespace and typed getter and setter
        // lambdas. The numbers 0 to 3 repeat the Order values. The two catch-all entries add
        // factories for an empty array and an n-length array.
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Shape", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Shape", "http://www.onvif.org/ver20/analytics/humanface", 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eye)o).Shape, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eye)o).Shape = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Eyelid", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Eyelid", "http://www.onvif.org/ver20/analytics/humanface", 1, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eye)o).Eyelid, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eye)o).Eyelid = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Eyeball", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Eyeball", "http://www.onvif.org/ver20/analytics/humanface", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eye)o).Eyeball, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eye)o).Eyeball = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false, (SharpOnvifCommon.Xml.XmlContract o) => ((Eye)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eye)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((Eye)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((Eye)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (int n) => new System.Xml.XmlAttribute[n], null, null, null)
        };
    }
}
