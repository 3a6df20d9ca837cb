/*
 * Maps an ONVIF schema complex type to and from XML through the XmlContract hooks. It holds
 * optional image stabilization options, a nested ImagingOptions20Extension2, and any other child
 * elements. While reading, ReadXmlElement is called for each child: the two known names in the
 * ONVIF schema namespace fill their fields, and every other element is appended to anyField, which
 * EndXmlRead then trims. WriteXmlContent emits the collected extra elements first and then the two
 * known ones. A lazily built static XmlMember table describes the same three members in the same
 * order.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImagingOptions20Extension : XmlContract {

    /// <summary>
    /// Collects every child element the reader does not recognize. Because these are written first,
    /// reading a vendor element followed by ImageStabilization and writing it back puts the vendor
    /// element before ImageStabilization, so child order is not kept across a round trip.
    /// </summary>
    private global::System.Xml.XmlElement[] anyField;

    private ImageStabilizationOptions imageStabilizationField;

    private ImagingOptions20Extension2 extensionField;

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ImageStabilizationOptions ImageStabilization {
        get {
            return this.imageStabilizationField;
        }
        set {
            this.imageStabilizationField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ImagingOptions20Extension2 Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    protected override string XmlTypeName => "ImagingOptions20Extension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "ImageStabilization", this.imageStabilizationField, "http://www.onvif.org/ver10/schema", "ImageStabilizationOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension2");
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            // The when guard checks the namespace as well as the local name, so an element named
            // Extension in any other namespace falls to the default case and lands in anyField.
            case "ImageStabilization" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // The field is assigned, not appended to, so a repeated ImageStabilization element
                // replaces the one read before it.
                this.imageStabilizationField = reader.ReadElementObject(() => new ImageStabilizationOptions());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension2());
                return true;
            default:
                // The default branch also returns true, so this type claims every child element
                // instead of reporting unknown ones as unhandled.
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
        }
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // Trim is applied once, after the last child has been read and after all the Append calls
        // made by ReadXmlElement.
        reader.Trim(ref this.anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ImagingOptions20Extension();

    /// <summary>
    /// The ??= gives a lock-free fast path once the table exists. Under a race, LazyInitializer may
    /// run BuildXmlMembers more than once but publishes only one array, so every caller gets the
    /// same instance.
    /// </summary>
    public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>
    /// Entry order 0, 1, 2 matches the Order values on the properties. The Any entry has an empty
    /// name and a null namespace because it stands for arbitrary elements, and it supplies array
    /// factories where the element entries supply object factories.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(global::System.Xml.XmlElement[]),
            typeof(global::System.Xml.XmlElement),
            XmlValueKind.XmlElement,
            true,
            "",
            null,
            0,
            false,
            static o => ((ImagingOptions20Extension)o).Any,
            static (o, v) => ((ImagingOptions20Extension)o).Any = (global::System.Xml.XmlElement[])v,
            null,
            null,
            static () => new global::System.Xml.XmlElement[0],
            null,
            static n => new global::System.Xml.XmlElement[n],
            null,
            null,
            null),
        new(
            "ImageStabilization",
            XmlMemberKind.Element,
            typeof(ImageStabilizationOptions),
            typeof(ImageStabilizationOptions),
            XmlValueKind.Contract,
            false,
            "ImageStabilization",
            "http://www.onvif.org/ver10/schema",
            1,
            true,
            static o => ((ImagingOptions20Extension)o).ImageStabilization,
            static (o, v) => ((ImagingOptions20Extension)o).ImageStabilization = (ImageStabilizationOptions)v,
            null,
            null,
            static () => new ImageStabilizationOptions(),
            static () => new ImageStabilizationOptions(),
            null,
            null,
            null,
            null),
        new(
            "Extension",
            XmlMemberKind.Element,
            typeof(ImagingOptions20Extension2),
            typeof(ImagingOptions20Extension2),
            XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            2,
            true,
            static o => ((ImagingOptions20Extension)o).Extension,
            static (o, v) => ((ImagingOptions20Extension)o).Extension = (ImagingOptions20Extension2)v,
            null,
            null,
            static () => new ImagingOptions20Extension2(),
            static () => new ImagingOptions20Extension2(),
            null,
            null,
            null,
            null),
    ];
}
