/*
 * Groups a JpegDecOptions, an H264DecOptions, a Mpeg4DecOptions and an Extension object under one
 * ONVIF schema element, and reads and writes each of them as a nested XmlContract through the
 * IXmlWriter and IXmlReader hooks. Writing emits any stored attributes, then the four children in
 * a fixed order. Reading matches each child by local name and ONVIF namespace and builds it with
 * reader.ReadElementObject from a factory for its concrete type. Unlike VideoAttributes, this
 * class has no Any array, so it does not store child elements it does not recognise. A lazily
 * cached XmlMember table mirrors the members with their order, types and accessors.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoDecoderConfigurationOptions : XmlContract
    {
        
        /// <summary>
        /// Each child field is set only when its element shows up while reading; a missing element
        /// leaves the field as it was, which is null on a new instance.
        /// </summary>
        private JpegDecOptions jpegDecOptionsField;
        private H264DecOptions h264DecOptionsField;
        private Mpeg4DecOptions mpeg4DecOptionsField;
        /// <summary>
        /// Holds the extension child, a VideoDecoderConfigurationOptionsExtension, whose content is
        /// a free-form list of elements.
        /// </summary>
        private VideoDecoderConfigurationOptionsExtension extensionField;
        /// <summary>
        /// Unnamed attributes of this element, appended one at a time while reading and passed to
        /// WriteAnyAttributes when writing.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        /// <summary>
        /// Member table shared across all instances, filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        /// <remarks/>
        [XmlElement(Order=0)]
        public JpegDecOptions JpegDecOptions {
            get {
                return this.jpegDecOptionsField;
            }
            set {
                this.jpegDecOptionsField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=1)]
        public H264DecOptions H264DecOptions {
            get {
                return this.h264DecOptionsField;
            }
            set {
                this.h264DecOptionsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=2)]
        public Mpeg4DecOptions Mpeg4DecOptions {
            get {
                return this.mpeg4DecOptionsField;
            }
            set {
                this.mpeg4DecOptionsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=3)]
        public VideoDecoderConfigurationOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "VideoDecoderConfigurationOptions";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Every attribute goes through AnyAttr, because none is declared by name.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes JpegDecOptions, H264DecOptions, Mpeg4DecOptions, then Extension, matching Order 0
        /// to 3 on the properties and in BuildXmlMembers. Each call gives the element name and then
        /// a type namespace and type name. For the first three, the type name equals the element
        /// name; Extension gives VideoDecoderConfigurationOptionsExtension, the same value that
        /// class returns from XmlTypeName.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "JpegDecOptions", jpegDecOptionsField, "http://www.onvif.org/ver10/schema", "JpegDecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "H264DecOptions", h264DecOptionsField, "http://www.onvif.org/ver10/schema", "H264DecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Mpeg4DecOptions", mpeg4DecOptionsField, "http://www.onvif.org/ver10/schema", "Mpeg4DecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "VideoDecoderConfigurationOptionsExtension");
        }

        /// <summary>
        /// Each attribute is appended to anyAttrField, and returning true marks it as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A child is accepted only when both its local name and its namespace match. Each
        /// ReadElementObject call gets a factory for the concrete type to build. The result is
        /// assigned to the field, so if an element repeats, only the last one is kept.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "JpegDecOptions":
                    // A JpegDecOptions element from another namespace breaks out of the switch and
                    // is handled like an unknown element below; the same holds for the other three
                    // cases.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    jpegDecOptionsField = reader.ReadElementObject(() => new JpegDecOptions());
                    return true;
                case "H264DecOptions":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    h264DecOptionsField = reader.ReadElementObject(() => new H264DecOptions());
                    return true;
                case "Mpeg4DecOptions":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    mpeg4DecOptionsField = reader.ReadElementObject(() => new Mpeg4DecOptions());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    extensionField = reader.ReadElementObject(() => new VideoDecoderConfigurationOptionsExtension());
                    return true;
            }

            // There is no Any member to hold an unmatched element, so it is reported as not
            // handled by returning false. VideoAttributes, by contrast, always returns true and
            // keeps such elements.
            return false;
        }

        /// <summary>
        /// Only anyAttrField is grown by Append in this class, so it is the only array handed to
        /// reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Volatile.Read returns the cached table once it exists. Otherwise
        /// LazyInitializer.EnsureInitialized publishes a single array, even if BuildXmlMembers runs
        /// on more than one racing thread.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return Volatile.Read(ref s_xmlMembers) ??
                   LazyInitializer.EnsureInitialized(ref s_xmlMembers, () => BuildXmlMembers());
        }

        /// <summary>
        /// Forwards to the static table, so every instance shares one member list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty object of this exact type for code that holds only an XmlContract.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new VideoDecoderConfigurationOptions();
        }

        /// <summary>
        /// Five members: the four child contracts, each with valueKind Contract and default
        /// factories that build empty instances, and AnyAttr as an array of XmlAttribute. All five
        /// have isSpecificationField true. The element orders 0 to 3 must stay aligned with
        /// WriteXmlContent. AnyAttr also has order 0, like JpegDecOptions, but its kind is
        /// AnyAttribute.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return
            [
                new XmlMember(
                    memberName: "JpegDecOptions",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(JpegDecOptions),
                    valueType: typeof(JpegDecOptions),
                    valueKind: XmlValueKind.Contract,
                    allowMultiple: false,
                    xmlName: "JpegDecOptions",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isSpecificationField: true,
                    getter: o => ((VideoDecoderConfigurationOptions)o).JpegDecOptions,
                    setter: (o, v) => ((VideoDecoderConfigurationOptions)o).JpegDecOptions = (JpegDecOptions)v,
                    defaultFactory: () => new JpegDecOptions(),
                    itemDefaultFactory: () => new JpegDecOptions()),
                new XmlMember(
                    memberName: "H264DecOptions",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(H264DecOptions),
                    valueType: typeof(H264DecOptions),
                    valueKind: XmlValueKind.Contract,
                    allowMultiple: false,
                    xmlName: "H264DecOptions",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isSpecificationField: true,
                    getter: o => ((VideoDecoderConfigurationOptions)o).H264DecOptions,
                    setter: (o, v) => ((VideoDecoderConfigurationOptions)o).H264DecOptions = (H264DecOptions)v,
                    defaultFactory: () => new H264DecOptions(),
                    itemDefaultFactory: () => new H264DecOptions()),
                new XmlMember(
                    memberName: "Mpeg4DecOptions",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(Mpeg4DecOptions),
                    valueType: typeof(Mpeg4DecOptions),
                    valueKind: XmlValueKind.Contract,
                    allowMultiple: false,
                    xmlName: "Mpeg4DecOptions",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    isSpecificationField: true,
                    getter: o => ((VideoDecoderConfigurationOptions)o).Mpeg4DecOptions,
                    setter: (o, v) => ((VideoDecoderConfigurationOptions)o).Mpeg4DecOptions = (Mpeg4DecOptions)v,
                    defaultFactory: () => new Mpeg4DecOptions(),
                    itemDefaultFactory: () => new Mpeg4DecOptions()),
                new XmlMember(
                    memberName: "Extension",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(VideoDecoderConfigurationOptionsExtension),
                    valueType: typeof(VideoDecoderConfigurationOptionsExtension),
                    valueKind: XmlValueKind.Contract,
                    allowMultiple: false,
                    xmlName: "Extension",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    isSpecificationField: true,
                    getter: o => ((VideoDecoderConfigurationOptions)o).Extension,
                    setter: (o, v) => ((VideoDecoderConfigurationOptions)o).Extension = (VideoDecoderConfigurationOptionsExtension)v,
                    defaultFactory: () => new VideoDecoderConfigurationOptionsExtension(),
                    itemDefaultFactory: () => new VideoDecoderConfigurationOptionsExtension()),
                new XmlMember(
                    memberName: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    clrType: typeof(XmlAttribute[]),
                    valueType: typeof(XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    allowMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 0,
                    isSpecificationField: true,
                    getter: o => ((VideoDecoderConfigurationOptions)o).AnyAttr,
                    setter: (o, v) => ((VideoDecoderConfigurationOptions)o).AnyAttr = (XmlAttribute[])v,
                    defaultFactory: () => new XmlAttribute[0],
                    arrayFactory: n => new XmlAttribute[n])
            ];
        }
    }
}
