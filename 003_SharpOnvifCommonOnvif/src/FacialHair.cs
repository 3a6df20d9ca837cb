/*
 * Maps the humanface FacialHair element, which carries three optional bool children: Mustache,
 * Beard and Sideburn. Because a bool cannot be null, each value has a separate Specified flag that
 * records whether the element is present. WriteXmlContent emits a child only while its flag is
 * true, converting the value with writer.ToXml. ReadXmlElement parses matched children with
 * reader.ToBoolean and sets the flag. Unmatched children and all attributes go to the catch-all
 * arrays, which EndXmlRead passes to reader.Trim. A lazily built static member table exposes
 * values and flags through lambdas.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanface")]
public class FacialHair : SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// Holds the Mustache value. It is written only while mustacheFieldSpecified is true.
    /// </summary>
    private bool mustacheField;

    /// <summary>
    /// Presence flag for Mustache. It defaults to false, so a new instance writes no Mustache
    /// element until the flag is set by a caller or by ReadXmlElement.
    /// </summary>
    private bool mustacheFieldSpecified;

    private bool beardField;

    /// <summary>
    /// Same presence rule as the Mustache flag, applied to Beard.
    /// </summary>
    private bool beardFieldSpecified;

    private bool sideburnField;

    /// <summary>
    /// Same presence rule as the Mustache flag, applied to Sideburn.
    /// </summary>
    private bool sideburnFieldSpecified;

    /// <summary>
    /// Receives child elements that ReadXmlElement did not match.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Receives every attribute, because none is matched by name.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [XmlElement(Order = 0)]
    public bool Mustache
    {
        get
        {
            return this.mustacheField;
        }
        set
        {
            this.mustacheField = value;
        }
    }

    /// <summary>
    /// XmlIgnore keeps the flag itself out of XmlSerializer output. XmlSerializer treats a public
    /// bool named after a member plus Specified as that member's presence switch.
    /// </summary>
    [XmlIgnore]
    public bool MustacheSpecified
    {
        get
        {
            return this.mustacheFieldSpecified;
        }
        set
        {
            this.mustacheFieldSpecified = value;
        }
    }

    [XmlElement(Order = 1)]
    public bool Beard
    {
        get
        {
            return this.beardField;
        }
        set
        {
            this.beardField = value;
        }
    }

    [XmlIgnore]
    public bool BeardSpecified
    {
        get
        {
            return this.beardFieldSpecified;
        }
        set
        {
            this.beardFieldSpecified = value;
        }
    }

    [XmlElement(Order = 2)]
    public bool Sideburn
    {
        get
        {
            return this.sideburnField;
        }
        set
        {
            this.sideburnField = value;
        }
    }

    [XmlIgnore]
    public bool SideburnSpecified
    {
        get
        {
            return this.sideburnFieldSpecified;
        }
        set
        {
            this.sideburnFieldSpecified = value;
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
            return "FacialHair";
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
    /// FacialHair has no attributes of its own, so only the captured ones are written.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Setting Mustache to true without setting MustacheSpecified writes nothing. With Beard
        // false and BeardSpecified true, a Beard element is still written, holding
        // writer.ToXml(false).
        if (this.mustacheFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Mustache", writer.ToXml(this.mustacheField));
        }

        if (this.beardFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Beard", writer.ToXml(this.beardField));
        }

        if (this.sideburnFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Sideburn", writer.ToXml(this.sideburnField));
        }

        // Extra elements always come after the three flagged children, matching Order 3 on Any.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Passed by ref so the reader can replace the array. Returning true accepts every
        // attribute.
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // A known name in a foreign namespace breaks out of the switch. For example, a Beard
        // element from another namespace goes to Any, and beardFieldSpecified stays as it was.
        switch (reader.LocalName)
        {
            case "Mustache":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                // The text is parsed before the flag is set, so if ToBoolean throws, both the
                // value and the flag keep their earlier state.
                this.mustacheField = reader.ToBoolean(reader.ReadElementText());
                this.mustacheFieldSpecified = true;
                return true;
            case "Beard":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                // A repeated Beard element overwrites the earlier value; the flag is simply set
                // true again.
                this.beardField = reader.ToBoolean(reader.ReadElementText());
                this.beardFieldSpecified = true;
                return true;
            case "Sideburn":
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")
                {
                    break;
                }

                // Same parse-then-flag order as Mustache, so a failed parse leaves
                // sideburnFieldSpecified unchanged.
                this.sideburnField = reader.ToBoolean(reader.ReadElementText());
                this.sideburnFieldSpecified = true;
                return true;
        }

        // Reached for unknown names and namespace mismatches. Returning true reports every child
        // as handled.
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays were built through Append and are passed by ref so that Trim can replace
        // them.
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // Returns the cached array once it is set. A race may run BuildXmlMembers more than once,
        // but all callers receive the one array that LazyInitializer stored.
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
        // Returns a new FacialHair with every Specified flag false, so it writes none of the three
        // children.
        return new FacialHair();
    }

    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        // The three bool entries also pass getter and setter lambdas for their Specified flags,
        // plus two factories that return false. The catch-all entries pass null for the flag
        // lambdas and supply empty-array and n-length-array factories instead.
        return new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Mustache", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Mustache", "http://www.onvif.org/ver20/analytics/humanface", 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).Mustache, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((FacialHair)o).Mustache = (bool)v, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).MustacheSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => ((FacialHair)o).MustacheSpecified = v, () => false, () => false, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Beard", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Beard", "http://www.onvif.org/ver20/analytics/humanface", 1, true, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).Beard, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((FacialHair)o).Beard = (bool)v, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).BeardSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => ((FacialHair)o).BeardSpecified = v, () => false, () => false, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Sideburn", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Sideburn", "http://www.onvif.org/ver20/analytics/humanface", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).Sideburn, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((FacialHair)o).Sideburn = (bool)v, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).SideburnSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => ((FacialHair)o).SideburnSpecified = v, () => false, () => false, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((FacialHair)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((FacialHair)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((FacialHair)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (int n) => new System.Xml.XmlAttribute[n], null, null, null)
        };
    }
}
