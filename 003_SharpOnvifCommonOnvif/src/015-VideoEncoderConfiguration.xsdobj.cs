/*
 * Describes the encoder options a device can report, across three linked types.
 * VideoEncoderConfigurationOptions holds a quality range and per-codec option objects. Its
 * Extension holds the second-generation codec options, and that type's own Extension holds only
 * open content. Each level writes its children in Order sequence and reads them by matching local
 * name plus the ONVIF schema namespace, creating each child object through the factory passed to
 * ReadElementObject. The top level rejects unknown elements by returning false and collects only
 * unknown attributes, while both extension levels collect unknown elements in Any.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderConfigurationOptions : XmlContract
    {

        /// <summary>
        /// None of the five child objects has a Specified flag; each is passed to WriteElement on
        /// every write, whether set or not.
        /// </summary>
        private IntRange qualityRangeField;

        private JpegOptions jPEGField;

        private Mpeg4Options mPEG4Field;

        private H264Options h264Field;

        private VideoEncoderOptionsExtension extensionField;

        /// <summary>
        /// The attribute value, written only when guaranteedFrameRateSupportedFieldSpecified is
        /// true.
        /// </summary>
        private bool guaranteedFrameRateSupportedField;

        /// <summary>
        /// Starts false. ReadXmlAttribute sets it true when the attribute is found, or a caller can
        /// set it through GuaranteedFrameRateSupportedSpecified.
        /// </summary>
        private bool guaranteedFrameRateSupportedFieldSpecified;

        /// <summary>
        /// Collects every attribute other than an unqualified GuaranteedFrameRateSupported.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public IntRange QualityRange {
            get {
                return this.qualityRangeField;
            }
            set {
                this.qualityRangeField = value;
            }
        }

        [XmlElement(Order=1)]
        public JpegOptions JPEG {
            get {
                return this.jPEGField;
            }
            set {
                this.jPEGField = value;
            }
        }

        [XmlElement(Order=2)]
        public Mpeg4Options MPEG4 {
            get {
                return this.mPEG4Field;
            }
            set {
                this.mPEG4Field = value;
            }
        }

        [XmlElement(Order=3)]
        public H264Options H264 {
            get {
                return this.h264Field;
            }
            set {
                this.h264Field = value;
            }
        }

        [XmlElement(Order=4)]
        public VideoEncoderOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [XmlAttribute()]
        public bool GuaranteedFrameRateSupported {
            get {
                return this.guaranteedFrameRateSupportedField;
            }
            set {
                this.guaranteedFrameRateSupportedField = value;
            }
        }

        [XmlIgnore]
        public bool GuaranteedFrameRateSupportedSpecified {
            get {
                return this.guaranteedFrameRateSupportedFieldSpecified;
            }
            set {
                this.guaranteedFrameRateSupportedFieldSpecified = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "VideoEncoderConfigurationOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.guaranteedFrameRateSupportedFieldSpecified) {
                // Written without a namespace, which is the only form ReadXmlAttribute recognises
                // for this attribute.
                writer.WriteAttributeString(null, @"GuaranteedFrameRateSupported", writer.ToXml(this.guaranteedFrameRateSupportedField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Besides the element name, each call passes the child's schema type name, such as
            // IntRange for QualityRange or H264Options for H264.
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"QualityRange", this.qualityRangeField, @"http://www.onvif.org/ver10/schema", @"IntRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"JPEG", this.jPEGField, @"http://www.onvif.org/ver10/schema", @"JpegOptions");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MPEG4", this.mPEG4Field, @"http://www.onvif.org/ver10/schema", @"Mpeg4Options");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"H264", this.h264Field, @"http://www.onvif.org/ver10/schema", @"H264Options");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", @"VideoEncoderOptionsExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Example: GuaranteedFrameRateSupported="false" with no prefix sets the field to false
            // and marks it specified, so a later write emits it as false instead of dropping it.
            if (string.IsNullOrEmpty(reader.NamespaceUri) 
                        && (reader.LocalName == @"GuaranteedFrameRateSupported")) {
                this.guaranteedFrameRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                this.guaranteedFrameRateSupportedFieldSpecified = true;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each branch builds a new child through the factory lambda and overwrites the field,
            // so if JPEG appears twice, only the last one read is kept.
            switch (reader.LocalName) {
                case "QualityRange":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.qualityRangeField = reader.ReadElementObject<IntRange>( () => new IntRange());
                        return true;
                    }
                    break;
                case "JPEG":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.jPEGField = reader.ReadElementObject<JpegOptions>( () => new JpegOptions());
                        return true;
                    }
                    break;
                case "MPEG4":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.mPEG4Field = reader.ReadElementObject<Mpeg4Options>( () => new Mpeg4Options());
                        return true;
                    }
                    break;
                case "H264":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.h264Field = reader.ReadElementObject<H264Options>( () => new H264Options());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject<VideoEncoderOptionsExtension>( () => new VideoEncoderOptionsExtension());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Unknown elements, and known names in a foreign namespace, are reported as unhandled;
            // this type has no Any array to hold them.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is trimmed because this type keeps no element array.
            reader.Trim(ref this.anyAttrField);
        }
    }

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderOptionsExtension : XmlContract
    {

        /// <summary>
        /// Extra elements read here are written before JPEG, matching Order 0, so after a round
        /// trip they come first wherever they appeared in the input.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Second-generation option types: the element names repeat those of
        /// VideoEncoderConfigurationOptions, but the objects are JpegOptions2, Mpeg4Options2 and
        /// H264Options2.
        /// </summary>
        private JpegOptions2 jPEGField;

        private Mpeg4Options2 mPEG4Field;

        private H264Options2 h264Field;

        private VideoEncoderOptionsExtension2 extensionField;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlElement(Order=1)]
        public JpegOptions2 JPEG {
            get {
                return this.jPEGField;
            }
            set {
                this.jPEGField = value;
            }
        }

        [XmlElement(Order=2)]
        public Mpeg4Options2 MPEG4 {
            get {
                return this.mPEG4Field;
            }
            set {
                this.mPEG4Field = value;
            }
        }

        [XmlElement(Order=3)]
        public H264Options2 H264 {
            get {
                return this.h264Field;
            }
            set {
                this.h264Field = value;
            }
        }

        [XmlElement(Order=4)]
        public VideoEncoderOptionsExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "VideoEncoderOptionsExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"JPEG", this.jPEGField, @"http://www.onvif.org/ver10/schema", @"JpegOptions2");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MPEG4", this.mPEG4Field, @"http://www.onvif.org/ver10/schema", @"Mpeg4Options2");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"H264", this.h264Field, @"http://www.onvif.org/ver10/schema", @"H264Options2");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", @"VideoEncoderOptionsExtension2");
        }

        /// <summary>
        /// Named elements in the schema namespace are parsed into typed fields. Every other element
        /// drops through to the Any catch-all, so this method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "JPEG":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.jPEGField = reader.ReadElementObject<JpegOptions2>( () => new JpegOptions2());
                        return true;
                    }
                    break;
                case "MPEG4":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.mPEG4Field = reader.ReadElementObject<Mpeg4Options2>( () => new Mpeg4Options2());
                        return true;
                    }
                    break;
                case "H264":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.h264Field = reader.ReadElementObject<H264Options2>( () => new H264Options2());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        // Nests the next extension level, whose reading is delegated to
                        // VideoEncoderOptionsExtension2.
                        this.extensionField = reader.ReadElementObject<VideoEncoderOptionsExtension2>( () => new VideoEncoderOptionsExtension2());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // This type overrides no attribute hooks, so only the element array is trimmed.
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Innermost extension level, holding open content only: every child element is kept in Any and
    /// handed back to WriteAny in read order.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderOptionsExtension2 : XmlContract
    {

        private XmlElement[] anyField;

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "VideoEncoderOptionsExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is appended, whatever its name or namespace, and reported as
            // handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}
