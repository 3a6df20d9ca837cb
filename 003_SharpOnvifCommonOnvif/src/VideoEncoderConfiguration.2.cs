/*
 * Converts the ONVIF schema type VideoEncoderConfiguration between XML and objects. It holds an
 * enum Encoding translated through EnumXml; nested Resolution, RateControl, MPEG4, H264 and
 * Multicast objects; a SessionTimeout kept as text; and one optional GuaranteedFrameRate
 * attribute. Like VideoEncoder2Configuration, it builds on ConfigurationEntity. Writing emits the
 * base's attributes and elements first. Reading tries this type's matchers, then the base, then
 * stores leftovers in AnyAttr or Any, and EndXmlRead trims those arrays after the base finishes.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;
using System;

namespace SharpOnvifCommon.Onvif
{
    // VideoEncoderConfiguration
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// An enum, so its XML text comes from EnumXml.ToXml and EnumXml.ParseVideoEncoding rather
        /// than from the member names directly.
        /// </summary>
        private VideoEncoding encodingField;
        private VideoResolution resolutionField;
        /// <summary>
        /// No Specified flag: Quality is always written, as 0 when never set.
        /// </summary>
        private float qualityField;
        private VideoRateControl rateControlField;
        /// <summary>
        /// Nested codec settings; each is read into its own new instance and written as a typed
        /// child element.
        /// </summary>
        private Mpeg4Configuration mPEG4Field;
        private H264Configuration h264Field;
        private MulticastConfiguration multicastField;
        /// <summary>
        /// Holds the xs:duration text as read; neither direction parses or checks it.
        /// </summary>
        private string sessionTimeoutField;
        private XmlElement[] anyField;
        private bool guaranteedFrameRateField;
        /// <summary>
        /// Presence flag for the GuaranteedFrameRate attribute, since a bool has no null state;
        /// reading sets it and writing checks it.
        /// </summary>
        private bool guaranteedFrameRateFieldSpecified;
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public VideoEncoding Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public VideoResolution Resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }
        
        /// <summary>
        /// These Order values put Quality between Resolution and RateControl, unlike
        /// VideoEncoder2Configuration; WriteXmlContent must keep the same sequence.
        /// </summary>
        [XmlElement(Order=2)]
        public float Quality {
            get {
                return this.qualityField;
            }
            set {
                this.qualityField = value;
            }
        }
        
        [XmlElement(Order=3)]
        public VideoRateControl RateControl {
            get {
                return this.rateControlField;
            }
            set {
                this.rateControlField = value;
            }
        }
        
        [XmlElement(Order=4)]
        public Mpeg4Configuration MPEG4 {
            get {
                return this.mPEG4Field;
            }
            set {
                this.mPEG4Field = value;
            }
        }
        
        [XmlElement(Order=5)]
        public H264Configuration H264 {
            get {
                return this.h264Field;
            }
            set {
                this.h264Field = value;
            }
        }
        
        [XmlElement(Order=6)]
        public MulticastConfiguration Multicast {
            get {
                return this.multicastField;
            }
            set {
                this.multicastField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer's duration DataType maps xs:duration onto a string property, so no
        /// TimeSpan conversion takes place.
        /// </summary>
        [XmlElement(Order=7, DataType="duration")]
        public string SessionTimeout {
            get {
                return this.sessionTimeoutField;
            }
            set {
                this.sessionTimeoutField = value;
            }
        }

        [XmlAnyElement(Order=8)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAttribute]
        public bool GuaranteedFrameRate {
            get {
                return this.guaranteedFrameRateField;
            }
            set {
                this.guaranteedFrameRateField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag out of the XML; XmlSerializer reads it through the Specified
        /// suffix convention.
        /// </summary>
        [XmlIgnore]
        public bool GuaranteedFrameRateSpecified {
            get {
                return this.guaranteedFrameRateFieldSpecified;
            }
            set {
                this.guaranteedFrameRateFieldSpecified = value;
            }
        }
        
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Type name and namespace reported to the base, matching the class name and the XmlType
        /// namespace.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "VideoEncoderConfiguration";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Base attributes go first. GuaranteedFrameRate follows only when its flag is set, so a
        /// true value with the flag false is not written. Retained unknown attributes come last.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            if (guaranteedFrameRateFieldSpecified) {
                writer.WriteAttributeString(default, "GuaranteedFrameRate", writer.ToXml(guaranteedFrameRateField));
            }

            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Base elements first, then this type's own in Order sequence. Encoding is always written,
        /// even when it holds the enum's default value.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", EnumXml.ToXml(encodingField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Resolution", resolutionField, "http://www.onvif.org/ver10/schema", "VideoResolution");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Quality", writer.ToXml(qualityField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RateControl", rateControlField, "http://www.onvif.org/ver10/schema", "VideoRateControl");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MPEG4", mPEG4Field, "http://www.onvif.org/ver10/schema", "Mpeg4Configuration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "H264", h264Field, "http://www.onvif.org/ver10/schema", "H264Configuration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            // Written exactly as stored, with no duration formatting.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", sessionTimeoutField);
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// GuaranteedFrameRate is matched only when unqualified. Other attributes go to the base,
        /// and any the base declines are appended to AnyAttr. Returns true on every path.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (reader.LocalName == "GuaranteedFrameRate") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    guaranteedFrameRateField = reader.ToBoolean(reader.AttributeValue);
                    guaranteedFrameRateFieldSpecified = true;
                    return true;
                }
            }

            if (base.ReadXmlAttribute(reader)) {
                return true;
            }

            // The array is passed by ref so Append can replace it.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches by local name within the ONVIF schema namespace. No match, or a wrong namespace,
        /// falls through to the base and then to Any. Order isn't checked, and a repeated element
        /// replaces the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Encoding":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Text is mapped to the enum by EnumXml.ParseVideoEncoding, the inverse of
                        // the EnumXml.ToXml call in WriteXmlContent.
                        encodingField = EnumXml.ParseVideoEncoding(reader.ReadElementText());
                        return true;
                    }
                    break;

                case "Resolution":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        resolutionField = reader.ReadElementObject<VideoResolution>(() => new VideoResolution());
                        return true;
                    }
                    break;

                case "Quality":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Parsed with reader.ToSingle, the counterpart of writer.ToXml in
                        // WriteXmlContent.
                        qualityField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;

                case "RateControl":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        rateControlField = reader.ReadElementObject<VideoRateControl>(() => new VideoRateControl());
                        return true;
                    }
                    break;

                case "MPEG4":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        mPEG4Field = reader.ReadElementObject<Mpeg4Configuration>(() => new Mpeg4Configuration());
                        return true;
                    }
                    break;

                case "H264":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        h264Field = reader.ReadElementObject<H264Configuration>(() => new H264Configuration());
                        return true;
                    }
                    break;

                case "Multicast":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        multicastField = reader.ReadElementObject<MulticastConfiguration>(() => new MulticastConfiguration());
                        return true;
                    }
                    break;

                case "SessionTimeout":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Kept as raw text, so a later write reproduces it unchanged.
                        sessionTimeoutField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }

            // The base is asked before Any, so elements the base owns reach its fields.
            if (base.ReadXmlElement(reader)) {
                return true;
            }

            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// After the base finishes, both arrays grown by Append are passed to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
       }
    }
}
