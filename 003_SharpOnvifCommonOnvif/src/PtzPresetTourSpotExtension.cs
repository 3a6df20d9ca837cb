/*
 * Wraps the extension slot of a tour spot as a list of raw XML elements. Every child element read
 * is appended to Any and the stored elements are written back through WriteAny, so content this
 * library does not model is kept as XmlElement objects rather than dropped. Its one-entry member
 * table is built lazily and shared across instances.
 */
namespace SharpOnvifCommon.Onvif;

/// <summary>
/// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
/// <para>Extension point prepared for future ONVIF specification extensions.</para>
/// </summary>
[global::System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSpotExtension : global::SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// Null until something is read or assigned; the reader grows it through Append, and EndXmlRead
    /// passes it to Trim.
    /// </summary>
    private global::System.Xml.XmlElement[] anyField;

    /// <summary>
    /// <para>Region: <see href="http://www.onvif.org/ver10/schema">http://www.onvif.org/ver10/schema</see></para>
    /// <para>Extension point. Reserved for future use.</para>
    /// </summary>
    [global::System.Xml.Serialization.XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema",
        Order = 0)]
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

    /// <inheritdoc/>
    protected override string XmlTypeName => "PTZPresetTourSpotExtension";

    /// <inheritdoc/>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc/>
    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The stored elements make up the whole content, since this type has no named child
        // elements.
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc/>
    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // There is no name or namespace test, so any child element in any namespace is captured,
        // and returning true marks it handled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc/>
    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Called once reading ends; the ref lets Trim replace the array Append built.
        reader.Trim(ref this.anyField);
    }

    /// <summary>
    /// Null until GetXmlMembers first runs; it then holds the single member table shared by every
    /// instance.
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
    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourSpotExtension();

    /// <summary>
    /// Holds one AnyElement entry with an empty name and null namespace, plus an empty-array
    /// factory and an (n) factory that sizes an XmlElement array.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() =>
    [
        new global::SharpOnvifCommon.Xml.XmlMember(
            "Any",
            global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            typeof(global::System.Xml.XmlElement[]),
            typeof(global::System.Xml.XmlElement),
            global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            true,
            "",
            null,
            0,
            false,
            o => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension)o).Any,
            (o, v) => ((global::SharpOnvifCommon.Onvif.PTZPresetTourSpotExtension)o).Any = (
                global::System.Xml.XmlElement[])v,
            null,
            null,
            () => new global::System.Xml.XmlElement[0],
            null,
            (n) => new global::System.Xml.XmlElement[n],
            null,
            null,
            null),
    ];
}
