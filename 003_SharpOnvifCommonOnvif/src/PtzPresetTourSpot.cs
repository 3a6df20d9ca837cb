/*
 * Holds one stop of a PTZ preset tour (which preset to visit, an optional move speed, how long to
 * stay, an extension element and any foreign attributes) and converts it to and from XML through
 * the XmlContract overrides. Writing emits the four child elements in the same sequence as their
 * XmlElement Order values: PresetDetail, Speed, StayTime, then Extension. Reading sends each child
 * element, matched by local name and namespace, into its field, gathers every attribute into
 * AnyAttr, and ends with EndXmlRead. A static XmlMember table, built once and shared by all
 * instances, describes the same five members with getters, setters and factories.
 */
namespace SharpOnvifCommon.Onvif;

/// <summary>
/// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
/// <para>Tour Spot with PresetDetail, Speed, StayTime.</para>
/// </summary>
[global::System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSpot : global::SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// Backing field for PresetDetail; like the other fields it starts null, and the properties
    /// store whatever they are given, null included, without checks.
    /// </summary>
    private global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail presetDetailField;

    private global::SharpOnvifCommon.Onvif.PTZSpeed speedField;

    /// <summary>
    /// StayTime is kept as raw duration text; nothing here parses or validates it, so a value such
    /// as "PT10S" is written back exactly as stored.
    /// </summary>
    private string stayTimeField;

    private global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension extensionField;

    /// <summary>
    /// Collects attributes the schema does not name; ReadXmlAttribute fills it one attribute at a
    /// time and EndXmlRead passes it to Trim.
    /// </summary>
    private global::System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>The preset visited at this tour spot.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlElement(Order = 0)]
    public global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail PresetDetail
    {
        get
        {
            return this.presetDetailField;
        }

        set
        {
            this.presetDetailField = value;
        }
    }

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>Speed settings telling the PTZ unit with which speed to move to this <see
    /// cref="Onvif.PTZPresetTourSpot"/>. Speed can have different values for Pan, Tilt and Zoom. If PTZSpeed is
    /// present it shall override the default speed of the PresetTour.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlElement(Order = 1)]
    public global::SharpOnvifCommon.Onvif.PTZSpeed Speed
    {
        get
        {
            return this.speedField;
        }

        set
        {
            this.speedField = value;
        }
    }

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>The period of time, as an XML duration, that the PTZ unit shall remain at this <see
    /// cref="Onvif.PTZPresetTourSpot"/>.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlElement(Order = 2, DataType = "duration")]
    public string StayTime
    {
        get
        {
            return this.stayTimeField;
        }

        set
        {
            this.stayTimeField = value;
        }
    }

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>Extension point. Reserved for future use.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlElement(Order = 3)]
    public global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension Extension
    {
        get
        {
            return this.extensionField;
        }

        set
        {
            this.extensionField = value;
        }
    }

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>Extended attribute point used for non-schema-defined XML attributes.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlAnyAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr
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

    /// <inheritdoc/>
    protected override string XmlTypeName => "PTZPresetTourSpot";

    /// <inheritdoc/>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc/>
    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // AnyAttr is the only attribute source this type writes; each stored entry goes out on
        // this element.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc/>
    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // These calls mirror the XmlElement Order values 0 to 3 and alone decide the written
        // sequence, so keep them in step with the Order attributes when adding or moving a member.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "PresetDetail",
            this.presetDetailField, "http://www.onvif.org/ver10/schema", "PTZPresetTourPresetDetail");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed",
            this.speedField, "http://www.onvif.org/ver10/schema", "PTZSpeed");
        // StayTime goes through the string path, so its duration format is whatever the caller
        // stored.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "StayTime", this.stayTimeField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension",
            this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSpotExtension");
    }

    /// <inheritdoc/>
    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute the reader offers is accepted and appended, and true is returned each
        // time; the ref lets Append replace the array instance.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc/>
    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Matches on local name first, then namespace. A known name in another namespace skips the
        // remaining branches and reaches return false, so a Speed element in a foreign namespace
        // is not stored. A repeated element overwrites the earlier value, so the last one wins.
        if (reader.LocalName == "PresetDetail")
        {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                // The factory supplies a fresh PTZPresetTourPresetDetail, and whatever the reader
                // returns replaces the field.
                this.presetDetailField = reader.ReadElementObject(
                    () => new global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail());
                return true;
            }
        }
        else if (reader.LocalName == "Speed")
        {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                this.speedField = reader.ReadElementObject(
                    () => new global::SharpOnvifCommon.Onvif.PTZSpeed());
                return true;
            }
        }
        else if (reader.LocalName == "StayTime")
        {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                // The text is stored unparsed, matching the string type of StayTime.
                this.stayTimeField = reader.ReadElementText();
                return true;
            }
        }
        else if (reader.LocalName == "Extension")
        {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                this.extensionField = reader.ReadElementObject(
                    () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension());
                return true;
            }
        }

        // Unknown children, and known names in the wrong namespace, end here; this type has no Any
        // catch-all, unlike PTZPresetTourSpotOptions.
        return false;
    }

    /// <inheritdoc/>
    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Runs after attributes and elements have been read; Trim takes the field by ref so it can
        // replace the array that Append built up.
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Null until the first call to GetXmlMembers, which fills it through
    /// LazyInitializer.EnsureInitialized. Under a race BuildXmlMembers may run more than once, but
    /// only one array is published, and XmlMembers on every instance then returns that same array.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    /// <inheritdoc/>
    public static global::System.Collections.Generic.IReadOnlyList<
        global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
        global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    /// <inheritdoc/>
    public override global::System.Collections.Generic.IReadOnlyList<
        global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <inheritdoc/>
    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourSpot();

    /// <summary>
    /// Lists the five serializable members in declaration order. The integer after each namespace
    /// repeats that member's XmlElement Order (0 to 3), and AnyAttr, which has an empty name and
    /// null namespace, uses 0. Each entry has an object getter and a setter that casts, so a value
    /// of the wrong type throws InvalidCastException. Contract members get two parameterless
    /// factories, while AnyAttr gets an empty-array factory and an (n) factory that sizes an
    /// XmlAttribute array.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() =>
    [
        new global::SharpOnvifCommon.Xml.XmlMember(
            "PresetDetail",
            global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail),
            typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail),
            global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "PresetDetail",
            "http://www.onvif.org/ver10/schema",
            0,
            false,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).PresetDetail,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).PresetDetail =
                (global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail)v,
            null,
            null,
            () => new global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail(),
            () => new global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetail(),
            null,
            null,
            null,
            null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            "Speed",
            global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(global::SharpOnvifCommon.Onvif.PTZSpeed),
            typeof(global::SharpOnvifCommon.Onvif.PTZSpeed),
            global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "Speed",
            "http://www.onvif.org/ver10/schema",
            1,
            true,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).Speed,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).Speed =
                (global::SharpOnvifCommon.Onvif.PTZSpeed)v,
            null,
            null,
            () => new global::SharpOnvifCommon.Onvif.PTZSpeed(),
            () => new global::SharpOnvifCommon.Onvif.PTZSpeed(),
            null,
            null,
            null,
            null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            "StayTime",
            global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            false,
            "StayTime",
            "http://www.onvif.org/ver10/schema",
            2,
            true,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).StayTime,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).StayTime = (string)v,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            "Extension",
            global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension),
            typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension),
            global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            3,
            true,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).Extension,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).Extension =
                (global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension)v,
            null,
            null,
            () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension(),
            () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension(),
            null,
            null,
            null,
            null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            "AnyAttr",
            global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
            typeof(global::System.Xml.XmlAttribute[]),
            typeof(global::System.Xml.XmlAttribute),
            global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            0,
            true,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).AnyAttr,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)o).AnyAttr = (
                global::System.Xml.XmlAttribute[])v,
            null,
            null,
            () => new global::System.Xml.XmlAttribute[0],
            null,
            (n) => new global::System.Xml.XmlAttribute[n],
            null,
            null,
            null),
    ];
}
