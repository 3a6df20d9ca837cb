/*
 * Maps a second-level ONVIF extension type to XML, carrying IR cut filter auto-adjustment options
 * and a nested ImagingOptions20Extension3, the next link in the chain of extension types.
 * ReadXmlElement recognizes only those two children in the ONVIF schema namespace, and
 * WriteXmlContent writes them in the same order. Unlike ImagingOptions20Extension, it keeps no
 * array of unknown elements and so overrides no EndXmlRead. A static XmlMember table, built once
 * on demand, describes both members.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImagingOptions20Extension2 : XmlContract {

    private IrCutFilterAutoAdjustmentOptions irCutFilterAutoAdjustmentField;

    private ImagingOptions20Extension3 extensionField;

    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public IrCutFilterAutoAdjustmentOptions IrCutFilterAutoAdjustment {
        get {
            return this.irCutFilterAutoAdjustmentField;
        }
        set {
            this.irCutFilterAutoAdjustmentField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ImagingOptions20Extension3 Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    protected override string XmlTypeName => "ImagingOptions20Extension2";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustment", this.irCutFilterAutoAdjustmentField, "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustmentOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension3");
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "IrCutFilterAutoAdjustment" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Each match builds a fresh object through the factory and overwrites the field,
                // so if IrCutFilterAutoAdjustment appears twice only the last one survives.
                this.irCutFilterAutoAdjustmentField = reader.ReadElementObject(() => new IrCutFilterAutoAdjustmentOptions());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension3());
                return true;
            default:
                // Returning false reports the element as not handled here and leaves it to the
                // XmlContract base; nothing about it is stored in this object.
                return false;
        }
    }

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Forwards to the static table, so all instances share one list.
    /// </summary>
    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Gives a new, empty instance of this exact type rather than of the base.
    /// </summary>
    public override XmlContract CreateXmlInstance() => new ImagingOptions20Extension2();

    /// <summary>
    /// Uses the same caching as the other contracts: the first call builds the table through
    /// LazyInitializer, and later calls return the stored array directly.
    /// </summary>
    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>
    /// Orders 0 and 1 mirror the property Order attributes and the write sequence in
    /// WriteXmlContent.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new(
            "IrCutFilterAutoAdjustment",
            XmlMemberKind.Element,
            typeof(IrCutFilterAutoAdjustmentOptions),
            typeof(IrCutFilterAutoAdjustmentOptions),
            XmlValueKind.Contract,
            false,
            "IrCutFilterAutoAdjustment",
            "http://www.onvif.org/ver10/schema",
            0,
            true,
            static o => ((ImagingOptions20Extension2)o).IrCutFilterAutoAdjustment,
            static (o, v) => ((ImagingOptions20Extension2)o).IrCutFilterAutoAdjustment = (IrCutFilterAutoAdjustmentOptions)v,
            null,
            null,
            static () => new IrCutFilterAutoAdjustmentOptions(),
            static () => new IrCutFilterAutoAdjustmentOptions(),
            null,
            null,
            null,
            null),
        new(
            "Extension",
            XmlMemberKind.Element,
            typeof(ImagingOptions20Extension3),
            typeof(ImagingOptions20Extension3),
            XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            1,
            true,
            static o => ((ImagingOptions20Extension2)o).Extension,
            static (o, v) => ((ImagingOptions20Extension2)o).Extension = (ImagingOptions20Extension3)v,
            null,
            null,
            static () => new ImagingOptions20Extension3(),
            static () => new ImagingOptions20Extension3(),
            null,
            null,
            null,
            null),
    ];
}
