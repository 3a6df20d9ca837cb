/*
 * Describes what a device allows for one tour spot: options for its preset detail, the permitted
 * stay-time range as a DurationRange, and open element and attribute slots. It converts these to
 * and from XML through the XmlContract overrides. Writing emits PresetDetail, StayTime and then
 * the stored extra elements, following Order values 0 to 2. Reading sends the two named children
 * to their fields and every other child element into Any, puts every attribute in AnyAttr, and
 * EndXmlRead then passes both arrays to Trim. The static member table is built once and shared.
 */
namespace SharpOnvifCommon.Onvif;

/// <summary>
/// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
/// <para>Options for a single Tour Spot item.</para>
/// </summary>
[global::System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSpotOptions : global::SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// The backing fields carry no validation; each starts null, and a named field is replaced
    /// whole if its element is read again.
    /// </summary>
    private global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions presetDetailField;

    /// <summary>
    /// Unlike the spot's own StayTime string, this is a nested DurationRange contract read through
    /// ReadElementObject.
    /// </summary>
    private global::SharpOnvifCommon.Onvif.DurationRange stayTimeField;

    /// <summary>
    /// Receives every child element that ReadXmlElement does not match by both name and namespace.
    /// </summary>
    private global::System.Xml.XmlElement[] anyField;

    private global::System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>The options to <see cref="Onvif.PTZPresetTourPresetDetail"/>. PresetToken and PresetName are read
    /// only.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlElement(Order = 0)]
    public global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions PresetDetail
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
    /// <para>The allowed period range.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlElement(Order = 1)]
    public global::SharpOnvifCommon.Onvif.DurationRange StayTime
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
    [global::System.Xml.Serialization.XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema",
        Order = 2)]
    public global::System.Xml.XmlElement[] Any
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
    protected override string XmlTypeName => "PTZPresetTourSpotOptions";

    /// <inheritdoc/>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc/>
    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // AnyAttr is the only attribute source written for this type.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc/>
    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Call order gives the written sequence and mirrors Order 0, 1 and 2, with Any last;
        // change both together when members move.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "PresetDetail",
            this.presetDetailField, "http://www.onvif.org/ver10/schema", "PTZPresetTourPresetDetailOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "StayTime",
            this.stayTimeField, "http://www.onvif.org/ver10/schema", "DurationRange");
        // The catch-all elements follow the named ones, so anything read into Any is written after
        // StayTime even if it appeared earlier in the input.
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc/>
    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // All attributes are accepted and appended to AnyAttr; the ref lets Append replace the
        // array.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc/>
    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Unlike PTZPresetTourSpot, a failed match never returns false. A PresetDetail or StayTime
        // element in another namespace skips the inner branch and falls through to the catch-all,
        // so a foreign-namespace StayTime lands in Any rather than in the DurationRange field.
        if (reader.LocalName == "PresetDetail")
        {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                this.presetDetailField = reader.ReadElementObject(
                    () => new global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions());
                return true;
            }
        }
        else if (reader.LocalName == "StayTime")
        {
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                // A repeated StayTime replaces the earlier DurationRange, so the last one wins.
                this.stayTimeField = reader.ReadElementObject(() => new global::SharpOnvifCommon.Onvif.DurationRange());
                return true;
            }
        }

        // Every unmatched child element is appended here, whatever its name or namespace, and true
        // is returned, so this method reports every element as handled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc/>
    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both open arrays go to Trim after reading completes; the ref lets Trim replace each one.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Null until GetXmlMembers first fills it through LazyInitializer.EnsureInitialized.
    /// BuildXmlMembers may run more than once under a race, but one array is kept and returned by
    /// every instance's XmlMembers.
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
    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourSpotOptions();

    /// <summary>
    /// Four entries in declaration order. The integer after each namespace repeats the XmlElement
    /// Order (0, 1, 2), AnyAttr uses 0, and the two open slots have empty names and null
    /// namespaces. Contract members carry two parameterless factories, while Any and AnyAttr carry
    /// an empty-array factory and an (n) factory for their element type. Setters cast, so a value
    /// of the wrong type throws InvalidCastException.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() =>
    [
        new global::SharpOnvifCommon.Xml.XmlMember(
            "PresetDetail",
            global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions),
            typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions),
            global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "PresetDetail",
            "http://www.onvif.org/ver10/schema",
            0,
            false,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).PresetDetail,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).PresetDetail =
                (global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions)v,
            null,
            null,
            () => new global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions(),
            () => new global::SharpOnvifCommon.Onvif.PTZPresetTourPresetDetailOptions(),
            null,
            null,
            null,
            null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            "StayTime",
            global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            typeof(global::SharpOnvifCommon.Onvif.DurationRange),
            typeof(global::SharpOnvifCommon.Onvif.DurationRange),
            global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            false,
            "StayTime",
            "http://www.onvif.org/ver10/schema",
            1,
            false,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).StayTime,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).StayTime =
                (global::SharpOnvifCommon.Onvif.DurationRange)v,
            null,
            null,
            () => new global::SharpOnvifCommon.Onvif.DurationRange(),
            () => new global::SharpOnvifCommon.Onvif.DurationRange(),
            null,
            null,
            null,
            null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            "Any",
            global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            typeof(global::System.Xml.XmlElement[]),
            typeof(global::System.Xml.XmlElement),
            global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            true,
            "",
            null,
            2,
            false,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).Any,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).Any = (
                global::System.Xml.XmlElement[])v,
            null,
            null,
            () => new global::System.Xml.XmlElement[0],
            null,
            (n) => new global::System.Xml.XmlElement[n],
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
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).AnyAttr,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotOptions)o).AnyAttr = (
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
