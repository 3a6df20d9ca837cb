/*
 * Maps a third-level ONVIF extension type to XML with four optional children: tone compensation,
 * defogging and noise reduction options, then a nested ImagingOptions20Extension4. ReadXmlElement
 * matches each child by local name and the ONVIF schema namespace, stores it in its field, and
 * returns false for anything else. WriteXmlContent writes the four fields back in a fixed order.
 * The same order, 0 through 3, appears in the XmlElementAttribute values and in the lazily built
 * static XmlMember table, so all three must change together when a member is added.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImagingOptions20Extension3 : XmlContract {

    private ToneCompensationOptions toneCompensationOptionsField;

    private DefoggingOptions defoggingOptionsField;

    private NoiseReductionOptions noiseReductionOptionsField;

    private ImagingOptions20Extension4 extensionField;

    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ToneCompensationOptions ToneCompensationOptions {
        get {
            return this.toneCompensationOptionsField;
        }
        set {
            this.toneCompensationOptionsField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public DefoggingOptions DefoggingOptions {
        get {
            return this.defoggingOptionsField;
        }
        set {
            this.defoggingOptionsField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public NoiseReductionOptions NoiseReductionOptions {
        get {
            return this.noiseReductionOptionsField;
        }
        set {
            this.noiseReductionOptionsField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public ImagingOptions20Extension4 Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    protected override string XmlTypeName => "ImagingOptions20Extension3";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Output order is fixed regardless of read order. A document listing NoiseReductionOptions
    /// before ToneCompensationOptions is read into both fields and written back with
    /// ToneCompensationOptions first.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // The second argument is the element's local name and the last is its schema type name.
        // For the three options elements these are the same string, whereas for Extension they
        // differ.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "ToneCompensationOptions", this.toneCompensationOptionsField, "http://www.onvif.org/ver10/schema", "ToneCompensationOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "DefoggingOptions", this.defoggingOptionsField, "http://www.onvif.org/ver10/schema", "DefoggingOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "NoiseReductionOptions", this.noiseReductionOptionsField, "http://www.onvif.org/ver10/schema", "NoiseReductionOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension4");
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            // Both the local name and the namespace must match, so a ToneCompensationOptions
            // element in a vendor namespace goes to the default branch.
            case "ToneCompensationOptions" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // The field is overwritten, so for duplicate elements the last one read wins.
                this.toneCompensationOptionsField = reader.ReadElementObject(() => new ToneCompensationOptions());
                return true;
            case "DefoggingOptions" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.defoggingOptionsField = reader.ReadElementObject(() => new DefoggingOptions());
                return true;
            case "NoiseReductionOptions" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.noiseReductionOptionsField = reader.ReadElementObject(() => new NoiseReductionOptions());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension4());
                return true;
            default:
                // Anything unmatched, including a known name in another namespace, returns false.
                // With no Any array here, unlike ImagingOptions20Extension and
                // ImagingOptions20Extension4, such elements are not kept by this object.
                return false;
        }
    }

    private static XmlMember[]? s_xmlMembers;

    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a fresh, empty ImagingOptions20Extension3 rather than a base instance.
    /// </summary>
    public override XmlContract CreateXmlInstance() => new ImagingOptions20Extension3();

    /// <summary>
    /// The first call builds the table. Concurrent first calls may each run BuildXmlMembers, but
    /// LazyInitializer stores one result, and every later call returns that array.
    /// </summary>
    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>
    /// Each entry pairs a getter and a setter that cast the object to this type with two factories
    /// creating the member's type. The boolean after the order number is true for all four entries
    /// here, while it is false for the Any entries in the other contracts.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new(
            "ToneCompensationOptions",
            XmlMemberKind.Element,
            typeof(ToneCompensationOptions),
            typeof(ToneCompensationOptions),
            XmlValueKind.Contract,
            false,
            "ToneCompensationOptions",
            "http://www.onvif.org/ver10/schema",
            0,
            true,
            static o => ((ImagingOptions20Extension3)o).ToneCompensationOptions,
            static (o, v) => ((ImagingOptions20Extension3)o).ToneCompensationOptions = (ToneCompensationOptions)v,
            null,
            null,
            static () => new ToneCompensationOptions(),
            static () => new ToneCompensationOptions(),
            null,
            null,
            null,
            null),
        new(
            "DefoggingOptions",
            XmlMemberKind.Element,
            typeof(DefoggingOptions),
            typeof(DefoggingOptions),
            XmlValueKind.Contract,
            false,
            "DefoggingOptions",
            "http://www.onvif.org/ver10/schema",
            1,
            true,
            static o => ((ImagingOptions20Extension3)o).DefoggingOptions,
            static (o, v) => ((ImagingOptions20Extension3)o).DefoggingOptions = (DefoggingOptions)v,
            null,
            null,
            static () => new DefoggingOptions(),
            static () => new DefoggingOptions(),
            null,
            null,
            null,
            null),
        new(
            "NoiseReductionOptions",
            XmlMemberKind.Element,
            typeof(NoiseReductionOptions),
            typeof(NoiseReductionOptions),
            XmlValueKind.Contract,
            false,
            "NoiseReductionOptions",
            "http://www.onvif.org/ver10/schema",
            2,
            true,
            static o => ((ImagingOptions20Extension3)o).NoiseReductionOptions,
            static (o, v) => ((ImagingOptions20Extension3)o).NoiseReductionOptions = (NoiseReductionOptions)v,
            null,
            null,
            static () => new NoiseReductionOptions(),
            static () => new NoiseReductionOptions(),
            null,
            null,
            null,
            null),
        new(
            "Extension",
            XmlMemberKind.Element,
            typeof(ImagingOptions20Extension4),
            typeof(ImagingOptions20Extension4),
            XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            3,
            true,
            static o => ((ImagingOptions20Extension3)o).Extension,
            static (o, v) => ((ImagingOptions20Extension3)o).Extension = (ImagingOptions20Extension4)v,
            null,
            null,
            static () => new ImagingOptions20Extension4(),
            static () => new ImagingOptions20Extension4(),
            null,
            null,
            null,
            null),
    ];
}
