/*
 * Carries a focus configuration in the ONVIF ver10 schema: an auto-focus mode, a default speed and
 * near and far limits, plus any extra elements and attributes the XML brings. Reading is
 * catch-all: every attribute goes into anyAttrField, and every child element that does not match a
 * known name in the schema namespace goes into anyField through reader.Append. EndXmlRead then
 * calls reader.Trim on both arrays. Writing puts the four fixed elements first, in Order 0 to 3,
 * and then writes the captured elements. The static XmlMember table describes the same six members
 * for metadata-driven code.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class FocusConfiguration : XmlContract
{
    /// <summary>
    /// Written on every serialisation, so the value it holds at creation is emitted if it is never
    /// set. The member table lists AUTO as its default.
    /// </summary>
    private AutoFocusMode autoFocusModeField;

    private float defaultSpeedField;

    private float nearLimitField;

    private float farLimitField;

    /// <summary>
    /// Both wildcard arrays stay null until a read appends to them or a caller assigns them. They
    /// are passed by ref, which lets Append and Trim assign a new array.
    /// </summary>
    private global::System.Xml.XmlElement[]? anyField;

    private global::System.Xml.XmlAttribute[]? anyAttrField;

    [System.Xml.Serialization.XmlElement(Order = 0)]
    public AutoFocusMode AutoFocusMode
    {
        get { return this.autoFocusModeField; }
        set { this.autoFocusModeField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public float DefaultSpeed
    {
        get { return this.defaultSpeedField; }
        set { this.defaultSpeedField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 2)]
    public float NearLimit
    {
        get { return this.nearLimitField; }
        set { this.nearLimitField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 3)]
    public float FarLimit
    {
        get { return this.farLimitField; }
        set { this.farLimitField = value; }
    }

    [System.Xml.Serialization.XmlAnyElement(Order = 4)]
    public global::System.Xml.XmlElement[]? Any
    {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttribute]
    public global::System.Xml.XmlAttribute[]? AnyAttr
    {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName { get { return "FocusConfiguration"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// This type has no named attributes, so only the captured wildcard attributes are written.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The four fixed elements are written unconditionally, so a speed of 0 still produces a
    /// DefaultSpeed element. Captured extra elements follow last, matching Order 4.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusMode", EnumXml.ToXml(this.autoFocusModeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultSpeed", writer.ToXml(this.defaultSpeedField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "NearLimit", writer.ToXml(this.nearLimitField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "FarLimit", writer.ToXml(this.farLimitField));
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// With no named attributes, every attribute is captured, and returning true marks it as
    /// consumed.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            // A known local name in a foreign namespace breaks out of the switch. It is then
            // captured below as an unknown element rather than parsed.
            case "AutoFocusMode": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.autoFocusModeField = EnumXml.ParseAutoFocusMode(reader.ReadElementText()); return true; } break;
            case "DefaultSpeed": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.defaultSpeedField = reader.ToSingle(reader.ReadElementText()); return true; } break;
            case "NearLimit": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.nearLimitField = reader.ToSingle(reader.ReadElementText()); return true; } break;
            case "FarLimit": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.farLimitField = reader.ToSingle(reader.ReadElementText()); return true; } break;
        }
        // Unlike FloatRange, this class keeps unrecognised elements instead of rejecting them, so
        // the method always returns true. For example, a FarLimit element from a vendor namespace
        // ends up in Any.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Calls reader.Trim on the two arrays that Append filled during reading.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Shared by all instances and built on the first GetXmlMembers call. EnsureInitialized keeps
    /// one array even if threads race to build it.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    public override XmlContract CreateXmlInstance()
    {
        return new global::SharpOnvifCommon.Onvif.FocusConfiguration();
    }

    /// <summary>
    /// The AutoFocusMode entry carries AUTO as its default and EnumXml.ValuesOfAutoFocusMode as its
    /// value list. The Any and AnyAttr entries name XmlElement and XmlAttribute as item types. Each
    /// supplies an empty-array default plus an n =&gt; new T[n] factory for arrays of a given
    /// length.
    /// </summary>
    private static XmlMember[] BuildXmlMembers()
    {
        return new[]
        {
            new XmlMember("AutoFocusMode", XmlMemberKind.Element, typeof(AutoFocusMode), typeof(AutoFocusMode), XmlValueKind.Enum, false, "AutoFocusMode", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).AutoFocusMode,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).AutoFocusMode = (AutoFocusMode)v,
                null, null, () => global::SharpOnvifCommon.Onvif.AutoFocusMode.AUTO, () => global::SharpOnvifCommon.Onvif.AutoFocusMode.AUTO,
                null, () => EnumXml.ValuesOfAutoFocusMode(), null, null),
            new XmlMember("DefaultSpeed", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "DefaultSpeed", "http://www.onvif.org/ver10/schema", 1, false,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).DefaultSpeed,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).DefaultSpeed = (float)v,
                null, null, () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("NearLimit", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "NearLimit", "http://www.onvif.org/ver10/schema", 2, false,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).NearLimit,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).NearLimit = (float)v,
                null, null, () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("FarLimit", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "FarLimit", "http://www.onvif.org/ver10/schema", 3, false,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).FarLimit,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).FarLimit = (float)v,
                null, null, () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).Any,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).Any = (global::System.Xml.XmlElement[])v,
                null, null, () => new global::System.Xml.XmlElement[0], null,
                n => new global::System.Xml.XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).AnyAttr,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration)o).AnyAttr = (global::System.Xml.XmlAttribute[])v,
                null, null, () => new global::System.Xml.XmlAttribute[0], null,
                n => new global::System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
