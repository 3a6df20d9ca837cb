/*
 * Maps the ONVIF VideoSourceConfigurationExtension type, which has only two optional child
 * elements: Rotate, and a nested Extension of the next extension type. It derives directly from
 * XmlContract, so it calls no base serialisation methods and adds no inherited members. It reads
 * and writes no attributes of its own, and it has no catch-all. The member table is cached
 * statically the same way as in the other contracts.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationExtension : XmlContract {
    private Rotate? rotateField;
    private VideoSourceConfigurationExtension2? extensionField;
    /// <summary>
    /// Cache for the member table, filled on first use by GetXmlMembers and shared by all
    /// instances.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    [XmlElement(Order = 0)]
    public Rotate? Rotate {
        get => this.rotateField;
        set => this.rotateField = value;
    }

    [XmlElement(Order = 1)]
    public VideoSourceConfigurationExtension2? Extension {
        get => this.extensionField;
        set => this.extensionField = value;
    }

    protected override string XmlTypeName => "VideoSourceConfigurationExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// There is no base content to write; Rotate is written before Extension to match Order 0 and
    /// 1.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Rotate", this.rotateField, "http://www.onvif.org/ver10/schema", "Rotate");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoSourceConfigurationExtension2");
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // Both cases require the ONVIF schema namespace as well as the local name.
        switch (reader.LocalName) {
            case "Rotate" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.rotateField = reader.ReadElementObject<Rotate>(() => new());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject<VideoSourceConfigurationExtension2>(() => new());
                return true;
        }
        // Any other element, including one with a matching name in a different namespace, is
        // reported as unrecognised. This type neither stores nor rejects it itself; the caller
        // decides what happens next.
        return false;
    }

    /// <summary>
    /// The ?? check returns the cached array directly; LazyInitializer runs only while the cache is
    /// still empty.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() =>
        s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new VideoSourceConfigurationExtension();

    /// <summary>
    /// Returns its entries without Combine because XmlContract contributes no inherited members
    /// here.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        return new XmlMember[] {
            new XmlMember("Rotate", XmlMemberKind.Element, typeof(Rotate), typeof(Rotate), XmlValueKind.Contract, false, "Rotate", "http://www.onvif.org/ver10/schema", 0, true,
                o => ((VideoSourceConfigurationExtension)o).Rotate!,
                (o, v) => ((VideoSourceConfigurationExtension)o).Rotate = (Rotate)v,
                null, null, () => new Rotate(), () => new Rotate(), null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(VideoSourceConfigurationExtension2), typeof(VideoSourceConfigurationExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((VideoSourceConfigurationExtension)o).Extension!,
                (o, v) => ((VideoSourceConfigurationExtension)o).Extension = (VideoSourceConfigurationExtension2)v,
                null, null, () => new VideoSourceConfigurationExtension2(), () => new VideoSourceConfigurationExtension2(), null, null, null, null),
        };
    }
}
