/*
 * Maps the ONVIF VideoSourceConfiguration type to XML on top of ConfigurationEntity. Along with
 * its named members it has two catch-alls: unknown attributes go to AnyAttr and unknown child
 * elements go to Any. Reading tries its own names first, then the base type, then the catch-all,
 * so every attribute and element read through these overrides is accepted. Arrays filled with
 * Append while reading are passed to Trim in EndXmlRead, and writing puts the captured elements
 * back between Bounds and Extension. A cached static member table lists the same members after the
 * inherited ones.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class VideoSourceConfiguration : ConfigurationEntity {
    /// <summary>
    /// Written as a text element and read back as raw element text, with no conversion in either
    /// direction.
    /// </summary>
    private string? sourceTokenField;
    private IntRectangle? boundsField;
    /// <summary>
    /// Unknown child elements, kept in arrival order and written back at position 2, between Bounds
    /// and Extension.
    /// </summary>
    private XmlElement[]? anyField;
    private VideoSourceConfigurationExtension? extensionField;
    /// <summary>
    /// Stored as an unqualified attribute, with a null namespace on write and an empty or missing
    /// namespace on read.
    /// </summary>
    private string? viewModeField;
    private XmlAttribute[]? anyAttrField;
    /// <summary>
    /// Cache for the member table, shared by all instances and built on first use by GetXmlMembers.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    [XmlElement(Order = 0)]
    public string? SourceToken {
        get => this.sourceTokenField;
        set => this.sourceTokenField = value;
    }

    [XmlElement(Order = 1)]
    public IntRectangle? Bounds {
        get => this.boundsField;
        set => this.boundsField = value;
    }

    [XmlAnyElement(Order = 2)]
    public XmlElement[]? Any {
        get => this.anyField;
        set => this.anyField = value;
    }

    [XmlElement(Order = 3)]
    public VideoSourceConfigurationExtension? Extension {
        get => this.extensionField;
        set => this.extensionField = value;
    }

    [XmlAttribute]
    public string? ViewMode {
        get => this.viewModeField;
        set => this.viewModeField = value;
    }

    [XmlAnyAttribute]
    public XmlAttribute[]? AnyAttr {
        get => this.anyAttrField;
        set => this.anyAttrField = value;
    }

    protected override string XmlTypeName => "VideoSourceConfiguration";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// ViewMode is written after the base attributes and before the captured ones, so the catch-all
    /// attributes always come last.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null, "ViewMode", this.viewModeField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The order is base content, SourceToken, Bounds, captured elements, Extension, matching Order
    /// values 0 to 3. Moving WriteAny would change where unknown elements are written.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceToken", this.sourceTokenField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Bounds", this.boundsField, "http://www.onvif.org/ver10/schema", "IntRectangle");
        writer.WriteAny(this.anyField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoSourceConfigurationExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // ViewMode is checked before the base type sees the attribute. An attribute named ViewMode
        // that carries any namespace is not matched here and ends up in AnyAttr unless the base
        // type claims it.
        if (reader.LocalName == "ViewMode" && string.IsNullOrEmpty(reader.NamespaceUri)) {
            this.viewModeField = reader.AttributeValue;
            return true;
        }
        if (base.ReadXmlAttribute(reader)) return true;
        // Whatever the base type rejects is kept rather than dropped, so this method returns true
        // for every attribute.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // Own elements are matched by local name and the ONVIF schema namespace. If none match,
        // the switch falls through to the base type and then to the catch-all.
        switch (reader.LocalName) {
            case "SourceToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.sourceTokenField = reader.ReadElementText();
                return true;
            case "Bounds" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.boundsField = reader.ReadElementObject<IntRectangle>(() => new());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject<VideoSourceConfigurationExtension>(() => new());
                return true;
        }
        if (base.ReadXmlElement(reader)) return true;
        // Any element that neither this type nor the base type recognises is stored in Any, so
        // unknown content survives a read and write round trip instead of being rejected.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Both catch-all arrays are passed to Trim after the base type finishes. Any new field filled
    /// with Append would need the same call here.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// The ?? fast path avoids LazyInitializer after the first call; a race may build the table
    /// twice, but only one result is kept.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() =>
        s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new VideoSourceConfiguration();

    /// <summary>
    /// Builds this type's entries, including the Any catch-all at order 2 and the two attribute
    /// entries, and Combine adds them after ConfigurationEntity's table.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        XmlMember[] members = new XmlMember[] {
            new XmlMember("SourceToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SourceToken", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((VideoSourceConfiguration)o).SourceToken!,
                (o, v) => ((VideoSourceConfiguration)o).SourceToken = (string)v,
                null, null, null, null, null, null, null, null),
            new XmlMember("Bounds", XmlMemberKind.Element, typeof(IntRectangle), typeof(IntRectangle), XmlValueKind.Contract, false, "Bounds", "http://www.onvif.org/ver10/schema", 1, false,
                o => ((VideoSourceConfiguration)o).Bounds!,
                (o, v) => ((VideoSourceConfiguration)o).Bounds = (IntRectangle)v,
                null, null, () => new IntRectangle(), () => new IntRectangle(), null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false,
                o => ((VideoSourceConfiguration)o).Any!,
                (o, v) => ((VideoSourceConfiguration)o).Any = (XmlElement[])v,
                null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(VideoSourceConfigurationExtension), typeof(VideoSourceConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true,
                o => ((VideoSourceConfiguration)o).Extension!,
                (o, v) => ((VideoSourceConfiguration)o).Extension = (VideoSourceConfigurationExtension)v,
                null, null, () => new VideoSourceConfigurationExtension(), () => new VideoSourceConfigurationExtension(), null, null, null, null),
            new XmlMember("ViewMode", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ViewMode", null, 0, true,
                o => ((VideoSourceConfiguration)o).ViewMode!,
                (o, v) => ((VideoSourceConfiguration)o).ViewMode = (string)v,
                null, null, null, null, null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((VideoSourceConfiguration)o).AnyAttr!,
                (o, v) => ((VideoSourceConfiguration)o).AnyAttr = (XmlAttribute[])v,
                null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
        };
        return XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), members);
    }
}
