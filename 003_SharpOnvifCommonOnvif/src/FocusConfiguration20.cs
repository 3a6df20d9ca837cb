/*
 * Carries the ver10 FocusConfiguration20 shape. The auto-focus mode is required, while default
 * speed, near limit and far limit are optional floats, each paired with a Specified flag. These
 * are followed by an optional typed Extension child, an AFMode list attribute and wildcard
 * attributes. The flags tie reading and writing together: ReadXmlElement sets a flag whenever it
 * parses that element, and WriteXmlContent emits a float only when its flag is true. Unlike
 * FocusConfiguration, unknown child elements are not kept; only unknown attributes are captured,
 * and EndXmlRead trims just that array. The static XmlMember table also exposes the flags, through
 * extra getter and setter delegates.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class FocusConfiguration20 : XmlContract
{
    /// <summary>
    /// Not optional: it is written on every call, and the member table lists AUTO as its default.
    /// </summary>
    private AutoFocusMode autoFocusModeField;

    /// <summary>
    /// The value and its flag travel together. Setting DefaultSpeed alone leaves the flag false, so
    /// DefaultSpeed = 0.5 without DefaultSpeedSpecified = true writes no DefaultSpeed element at
    /// all. The same holds for the near and far limit pairs below.
    /// </summary>
    private float defaultSpeedField;
    private bool defaultSpeedFieldSpecified;

    private float nearLimitField;
    private bool nearLimitFieldSpecified;

    private float farLimitField;
    private bool farLimitFieldSpecified;

    /// <summary>
    /// Stays null unless it is read from XML or assigned. On reading, it is built by
    /// ReadElementObject from the factory passed in ReadXmlElement.
    /// </summary>
    private FocusConfiguration20Extension? extensionField;

    /// <summary>
    /// Held as separate strings and written as one attribute value through writer.JoinList. Reading
    /// splits the value back with reader.SplitList.
    /// </summary>
    private string[]? aFModeField;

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

    [System.Xml.Serialization.XmlIgnore]
    public bool DefaultSpeedSpecified
    {
        get { return this.defaultSpeedFieldSpecified; }
        set { this.defaultSpeedFieldSpecified = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 2)]
    public float NearLimit
    {
        get { return this.nearLimitField; }
        set { this.nearLimitField = value; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool NearLimitSpecified
    {
        get { return this.nearLimitFieldSpecified; }
        set { this.nearLimitFieldSpecified = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 3)]
    public float FarLimit
    {
        get { return this.farLimitField; }
        set { this.farLimitField = value; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public bool FarLimitSpecified
    {
        get { return this.farLimitFieldSpecified; }
        set { this.farLimitFieldSpecified = value; }
    }

    [System.Xml.Serialization.XmlElement(Order = 4)]
    public FocusConfiguration20Extension? Extension
    {
        get { return this.extensionField; }
        set { this.extensionField = value; }
    }

    [System.Xml.Serialization.XmlAttribute]
    public string[]? AFMode
    {
        get { return this.aFModeField; }
        set { this.aFModeField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttribute]
    public global::System.Xml.XmlAttribute[]? AnyAttr
    {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName { get { return "FocusConfiguration20"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// AFMode is written with a null namespace, before the captured wildcard attributes.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAttributeString(null, "AFMode", writer.JoinList(this.aFModeField));
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusMode", EnumXml.ToXml(this.autoFocusModeField));
        // Each optional float is gated by its own flag. A limit of 0 with its flag set is written,
        // while a limit of 12 with its flag cleared is omitted.
        if (this.defaultSpeedFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultSpeed", writer.ToXml(this.defaultSpeedField)); }
        if (this.nearLimitFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "NearLimit", writer.ToXml(this.nearLimitField)); }
        if (this.farLimitFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "FarLimit", writer.ToXml(this.farLimitField)); }
        // Extension is passed to WriteElement with its element name and the schema type name
        // FocusConfiguration20Extension, both in the same namespace.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FocusConfiguration20Extension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // AFMode is recognised only when the attribute has no namespace. A namespaced AFMode falls
        // through and is kept among the wildcard attributes.
        if (reader.LocalName == "AFMode" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.aFModeField = reader.SplitList(reader.AttributeValue);
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "AutoFocusMode": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.autoFocusModeField = EnumXml.ParseAutoFocusMode(reader.ReadElementText()); return true; } break;
            // Setting the flag here means a read followed by a write reproduces the element, even
            // when its value is 0. Elements absent from the input leave their flags false and stay
            // absent on output.
            case "DefaultSpeed": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.defaultSpeedField = reader.ToSingle(reader.ReadElementText()); this.defaultSpeedFieldSpecified = true; return true; } break;
            case "NearLimit": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.nearLimitField = reader.ToSingle(reader.ReadElementText()); this.nearLimitFieldSpecified = true; return true; } break;
            case "FarLimit": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.farLimitField = reader.ToSingle(reader.ReadElementText()); this.farLimitFieldSpecified = true; return true; } break;
            // A factory for a new FocusConfiguration20Extension is passed to ReadElementObject,
            // and the result replaces any earlier extension.
            case "Extension": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.extensionField = reader.ReadElementObject(() => new global::SharpOnvifCommon.Onvif.FocusConfiguration20Extension()); return true; } break;
        }
        // There is no element wildcard here. Unknown elements, and known names in other
        // namespaces, return false to report that this class did not consume them.
        return false;
    }

    /// <summary>
    /// Only the attribute array is trimmed, because elements are never captured here.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// The same lazily built shared table as in the other contracts. EnsureInitialized keeps a
    /// single array per type even under a race.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    public override XmlContract CreateXmlInstance()
    {
        return new global::SharpOnvifCommon.Onvif.FocusConfiguration20();
    }

    /// <summary>
    /// Each optional float entry adds a getter and setter for its Specified flag after the value
    /// accessors, so metadata-driven code can see and set presence as well as value. The Extension
    /// entry builds a fresh FocusConfiguration20Extension as its default. The AFMode entry, an
    /// attribute typed string[], carries no default or value list.
    /// </summary>
    private static XmlMember[] BuildXmlMembers()
    {
        return new[]
        {
            new XmlMember("AutoFocusMode", XmlMemberKind.Element, typeof(AutoFocusMode), typeof(AutoFocusMode), XmlValueKind.Enum, false, "AutoFocusMode", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).AutoFocusMode,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).AutoFocusMode = (AutoFocusMode)v,
                null, null, () => global::SharpOnvifCommon.Onvif.AutoFocusMode.AUTO, () => global::SharpOnvifCommon.Onvif.AutoFocusMode.AUTO,
                null, () => EnumXml.ValuesOfAutoFocusMode(), null, null),
            new XmlMember("DefaultSpeed", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "DefaultSpeed", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).DefaultSpeed,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).DefaultSpeed = (float)v,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).DefaultSpeedSpecified,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).DefaultSpeedSpecified = v,
                () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("NearLimit", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "NearLimit", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).NearLimit,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).NearLimit = (float)v,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).NearLimitSpecified,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).NearLimitSpecified = v,
                () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("FarLimit", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "FarLimit", "http://www.onvif.org/ver10/schema", 3, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).FarLimit,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).FarLimit = (float)v,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).FarLimitSpecified,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).FarLimitSpecified = v,
                () => default(float), () => default(float),
                null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(FocusConfiguration20Extension), typeof(FocusConfiguration20Extension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).Extension,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).Extension = (FocusConfiguration20Extension)v,
                null, null, () => new global::SharpOnvifCommon.Onvif.FocusConfiguration20Extension(), () => new global::SharpOnvifCommon.Onvif.FocusConfiguration20Extension(),
                null, null, null, null),
            new XmlMember("AFMode", XmlMemberKind.Attribute, typeof(string[]), typeof(string[]), XmlValueKind.Primitive, false, "AFMode", null, 0, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).AFMode,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).AFMode = (string[])v,
                null, null, null, null,
                null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).AnyAttr,
                (o, v) => ((global::SharpOnvifCommon.Onvif.FocusConfiguration20)o).AnyAttr = (global::System.Xml.XmlAttribute[])v,
                null, null, () => new global::System.Xml.XmlAttribute[0], null,
                n => new global::System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
