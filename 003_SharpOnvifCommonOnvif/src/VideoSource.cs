/*
 * Maps the ONVIF VideoSource schema type to XML and back, on top of the DeviceEntity members it
 * inherits. Writing emits the base attributes and content first, then this type's extra attributes
 * and the elements Framerate, Resolution, Imaging and Extension in schema order. Reading is driven
 * per attribute and per element through the overrides below, and EndXmlRead runs once reading ends
 * to finish the collected attribute array. A static member table, built once and cached, describes
 * the same members and places them after the inherited ones.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class VideoSource : DeviceEntity {
    /// <summary>
    /// A float, so it is never null; when unset it is written as 0 through writer.ToXml and read
    /// back with reader.ToSingle.
    /// </summary>
    private float framerateField;
    private VideoResolution? resolutionField;
    private ImagingSettings? imagingField;
    private VideoSourceExtension? extensionField;
    /// <summary>
    /// Holds every attribute the base type does not claim; it grows through reader.Append while
    /// reading and is passed to reader.Trim in EndXmlRead.
    /// </summary>
    private XmlAttribute[]? anyAttrField;
    /// <summary>
    /// Cache for the member table, shared by all instances and filled on first use by
    /// GetXmlMembers.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    [XmlElement(Order = 0)]
    public float Framerate {
        get => this.framerateField;
        set => this.framerateField = value;
    }

    [XmlElement(Order = 1)]
    public VideoResolution? Resolution {
        get => this.resolutionField;
        set => this.resolutionField = value;
    }

    [XmlElement(Order = 2)]
    public ImagingSettings? Imaging {
        get => this.imagingField;
        set => this.imagingField = value;
    }

    [XmlElement(Order = 3)]
    public VideoSourceExtension? Extension {
        get => this.extensionField;
        set => this.extensionField = value;
    }

    [XmlAnyAttribute]
    public XmlAttribute[]? AnyAttr {
        get => this.anyAttrField;
        set => this.anyAttrField = value;
    }

    protected override string XmlTypeName => "VideoSource";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Base attributes go out before the captured extra attributes, so inherited attributes come
    /// first on the element.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Base content comes first, and the four calls below follow the same sequence as the Order
    /// values 0 to 3 on the properties and in the member table; changing one sequence without the
    /// others breaks schema order.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Framerate", writer.ToXml(this.framerateField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Resolution", this.resolutionField, "http://www.onvif.org/ver10/schema", "VideoResolution");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Imaging", this.imagingField, "http://www.onvif.org/ver10/schema", "ImagingSettings");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoSourceExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // The base type gets the first chance at each attribute, and anything it rejects is stored
        // in AnyAttr, so this method returns true for every attribute.
        if (base.ReadXmlAttribute(reader)) return true;
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // Each case needs both the local name and the ONVIF schema namespace. For example, a
        // Framerate element in another namespace falls to the default branch and is handed to the
        // base type.
        switch (reader.LocalName) {
            case "Framerate" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.framerateField = reader.ToSingle(reader.ReadElementText());
                return true;
            case "Resolution" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.resolutionField = reader.ReadElementObject<VideoResolution>(() => new());
                return true;
            case "Imaging" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.imagingField = reader.ReadElementObject<ImagingSettings>(() => new());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject<VideoSourceExtension>(() => new());
                return true;
            default: return base.ReadXmlElement(reader);
        }
    }

    /// <summary>
    /// Runs after the base type finishes, so AnyAttr is passed to Trim only once every attribute
    /// has been appended.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// The ?? check skips LazyInitializer once the cache is set; during a race BuildXmlMembers may
    /// run more than once, but only one array is stored.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() =>
        s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new VideoSource();

    /// <summary>
    /// Lists this type's own members; Combine then adds them after DeviceEntity's table.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        XmlMember[] members = new XmlMember[] {
            new XmlMember("Framerate", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Framerate", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((VideoSource)o).Framerate,
                (o, v) => ((VideoSource)o).Framerate = (float)v,
                null, null, () => 0f, () => 0f, null, null, null, null),
            new XmlMember("Resolution", XmlMemberKind.Element, typeof(VideoResolution), typeof(VideoResolution), XmlValueKind.Contract, false, "Resolution", "http://www.onvif.org/ver10/schema", 1, false,
                o => ((VideoSource)o).Resolution!,
                (o, v) => ((VideoSource)o).Resolution = (VideoResolution)v,
                null, null, () => new VideoResolution(), () => new VideoResolution(), null, null, null, null),
            new XmlMember("Imaging", XmlMemberKind.Element, typeof(ImagingSettings), typeof(ImagingSettings), XmlValueKind.Contract, false, "Imaging", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((VideoSource)o).Imaging!,
                (o, v) => ((VideoSource)o).Imaging = (ImagingSettings)v,
                null, null, () => new ImagingSettings(), () => new ImagingSettings(), null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(VideoSourceExtension), typeof(VideoSourceExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true,
                o => ((VideoSource)o).Extension!,
                (o, v) => ((VideoSource)o).Extension = (VideoSourceExtension)v,
                null, null, () => new VideoSourceExtension(), () => new VideoSourceExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((VideoSource)o).AnyAttr!,
                (o, v) => ((VideoSource)o).AnyAttr = (XmlAttribute[])v,
                null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
        };
        return XmlMember.Combine(DeviceEntity.GetXmlMembers(), members);
    }
}
