/*
 * Converts the ONVIF schema type VideoEncoder2ConfigurationOptions between XML and objects. It
 * holds an encoding name, FloatRange and IntRange elements, a repeated ResolutionsAvailable
 * element, and attributes that are either optional values guarded by *FieldSpecified flags or
 * lists of values. It derives from XmlContract, and its overrides never call a base method, so
 * each attribute and element is either matched here or kept in AnyAttr or Any. List attributes are
 * joined into one value with writer.JoinList when writing and split with reader.SplitList when
 * reading, with numeric items converted one by one. Arrays grown by Append while reading are
 * passed to reader.Trim in EndXmlRead.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;
using System;

namespace SharpOnvifCommon.Onvif
{
    // VideoEncoder2ConfigurationOptions
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2ConfigurationOptions : XmlContract
    {
        /// <summary>
        /// A plain string, copied as element text in both directions.
        /// </summary>
        private string encodingField;
        private FloatRange qualityRangeField;
        /// <summary>
        /// Holds one entry per ResolutionsAvailable element. Reading grows it with Append, and
        /// writing emits one element per entry.
        /// </summary>
        private VideoResolution2[] resolutionsAvailableField;
        private IntRange bitrateRangeField;
        /// <summary>
        /// Child elements not matched by ReadXmlElement; WriteXmlContent writes them after
        /// BitrateRange.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Several integers carried in a single attribute as a list. When the array is null there
        /// is nothing to join, and null is handed to the writer as the value.
        /// </summary>
        private int[] govLengthRangeField;
        private int maxAnchorFrameDistanceField;
        /// <summary>
        /// Presence flag for MaxAnchorFrameDistance, since an int cannot be null. ReadXmlAttribute
        /// sets it and WriteXmlAttributes checks it, like the other *FieldSpecified fields here.
        /// </summary>
        private bool maxAnchorFrameDistanceFieldSpecified;
        /// <summary>
        /// Float list attribute; each item is converted with writer.ToXml on writing and
        /// reader.ToSingle on reading.
        /// </summary>
        private float[] frameRatesSupportedField;
        /// <summary>
        /// String list attributes such as this one and the algorithm list need no per-item
        /// conversion: they go straight to JoinList and come straight from SplitList.
        /// </summary>
        private string[] profilesSupportedField;
        private bool constantBitRateSupportedField;
        private bool constantBitRateSupportedFieldSpecified;
        private bool averageBitRateSupportedField;
        private bool averageBitRateSupportedFieldSpecified;
        private bool guaranteedFrameRateSupportedField;
        private bool guaranteedFrameRateSupportedFieldSpecified;
        private string[] secureStreamingProtocolAlgorithmsField;
        private bool signingSupportedField;
        private bool signingSupportedFieldSpecified;
        /// <summary>
        /// Unclaimed attributes, kept so they can be written back.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        
        [XmlElement(Order=0)]
        public string Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public FloatRange QualityRange {
            get {
                return this.qualityRangeField;
            }
            set {
                this.qualityRangeField = value;
            }
        }
        
        /// <summary>
        /// For an array, XmlSerializer writes each item as its own ResolutionsAvailable sibling
        /// with no wrapper element, which the loop in WriteXmlContent mirrors.
        /// </summary>
        [XmlElement("ResolutionsAvailable", Order=2)]
        public VideoResolution2[] ResolutionsAvailable {
            get {
                return this.resolutionsAvailableField;
            }
            set {
                this.resolutionsAvailableField = value;
            }
        }
        
        [XmlElement(Order=3)]
        public IntRange BitrateRange {
            get {
                return this.bitrateRangeField;
            }
            set {
                this.bitrateRangeField = value;
            }
        }

        [XmlAnyElement(Order=4)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <summary>
        /// XmlSerializer writes a primitive array marked XmlAttribute as one attribute holding a
        /// whitespace-separated list; the hand-written path builds that value with JoinList
        /// instead.
        /// </summary>
        [XmlAttribute]
        public int[] GovLengthRange {
            get {
                return this.govLengthRangeField;
            }
            set {
                this.govLengthRangeField = value;
            }
        }
        
        [XmlAttribute]
        public int MaxAnchorFrameDistance {
            get {
                return this.maxAnchorFrameDistanceField;
            }
            set {
                this.maxAnchorFrameDistanceField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag out of the XML; XmlSerializer uses the Specified suffix
        /// convention to decide whether to write MaxAnchorFrameDistance.
        /// </summary>
        [XmlIgnore]
        public bool MaxAnchorFrameDistanceSpecified {
            get {
                return this.maxAnchorFrameDistanceFieldSpecified;
            }
            set {
                this.maxAnchorFrameDistanceFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
        public float[] FrameRatesSupported {
            get {
                return this.frameRatesSupportedField;
            }
            set {
                this.frameRatesSupportedField = value;
            }
        }
        
        [XmlAttribute]
        public string[] ProfilesSupported {
            get {
                return this.profilesSupportedField;
            }
            set {
                this.profilesSupportedField = value;
            }
        }
        
        [XmlAttribute]
        public bool ConstantBitRateSupported {
            get {
                return this.constantBitRateSupportedField;
            }
            set {
                this.constantBitRateSupportedField = value;
            }
        }
        
        [XmlIgnore]
        public bool ConstantBitRateSupportedSpecified {
            get {
                return this.constantBitRateSupportedFieldSpecified;
            }
            set {
                this.constantBitRateSupportedFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
        public bool AverageBitRateSupported {
            get {
                return this.averageBitRateSupportedField;
            }
            set {
                this.averageBitRateSupportedField = value;
            }
        }
        
        [XmlIgnore]
        public bool AverageBitRateSupportedSpecified {
            get {
                return this.averageBitRateSupportedFieldSpecified;
            }
            set {
                this.averageBitRateSupportedFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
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
        
        [XmlAttribute]
        public string[] SecureStreamingProtocolAlgorithms {
            get {
                return this.secureStreamingProtocolAlgorithmsField;
            }
            set {
                this.secureStreamingProtocolAlgorithmsField = value;
            }
        }
        
        [XmlAttribute]
        public bool SigningSupported {
            get {
                return this.signingSupportedField;
            }
            set {
                this.signingSupportedField = value;
            }
        }
        
        [XmlIgnore]
        public bool SigningSupportedSpecified {
            get {
                return this.signingSupportedFieldSpecified;
            }
            set {
                this.signingSupportedFieldSpecified = value;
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
        /// Name and namespace given to the base for this type, matching the class name and the
        /// XmlType namespace.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "VideoEncoder2ConfigurationOptions";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Unlike VideoEncoder2Configuration, no base method is called. Example: for GovLengthRange
        /// {1, 60}, each item is converted by writer.ToXml and joined by writer.JoinList into one
        /// attribute value; a null array passes null instead.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(default, "GovLengthRange", govLengthRangeField != null ? writer.JoinList(Array.ConvertAll(govLengthRangeField, x => writer.ToXml(x))) : null);

            if (maxAnchorFrameDistanceFieldSpecified) {
                writer.WriteAttributeString(default, "MaxAnchorFrameDistance", writer.ToXml(maxAnchorFrameDistanceField));
            }

            writer.WriteAttributeString(default, "FrameRatesSupported", frameRatesSupportedField != null ? writer.JoinList(Array.ConvertAll(frameRatesSupportedField, x => writer.ToXml(x))) : null);
            // Strings need no conversion, so the array goes to JoinList as it is.
            writer.WriteAttributeString(default, "ProfilesSupported", writer.JoinList(profilesSupportedField));

            // Each optional bool is written only when its flag is set, whatever its value; a false
            // that was never marked specified is left out.
            if (constantBitRateSupportedFieldSpecified) {
                writer.WriteAttributeString(default, "ConstantBitRateSupported", writer.ToXml(constantBitRateSupportedField));
            }

            if (averageBitRateSupportedFieldSpecified) {
                writer.WriteAttributeString(default, "AverageBitRateSupported", writer.ToXml(averageBitRateSupportedField));
            }

            if (guaranteedFrameRateSupportedFieldSpecified) {
                writer.WriteAttributeString(default, "GuaranteedFrameRateSupported", writer.ToXml(guaranteedFrameRateSupportedField));
            }

            writer.WriteAttributeString(default, "SecureStreamingProtocolAlgorithms", writer.JoinList(secureStreamingProtocolAlgorithmsField));

            if (signingSupportedFieldSpecified) {
                writer.WriteAttributeString(default, "SigningSupported", writer.ToXml(signingSupportedField));
            }

            // Retained unknown attributes go last so they survive a round trip.
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes the elements in the order of the Order values on the properties: Encoding,
        /// QualityRange, every ResolutionsAvailable, BitrateRange, then Any. No base content is
        /// written.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "QualityRange", qualityRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");

            // A null array writes no elements, and neither does an empty one. Otherwise entries
            // are written in array order, one element each.
            if (resolutionsAvailableField != null) {
                for (int i = 0; i < resolutionsAvailableField.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution2");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Called once per attribute. This type's attributes match by local name only when
        /// unqualified. There is no base fallback, so everything else, including a prefixed
        /// attribute with a known name, lands in AnyAttr. Returns true on every path.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (reader.LocalName == "GovLengthRange") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // Example: if SplitList yields "1" and "60", each is converted by
                    // reader.ToInt32 and the field becomes {1, 60}.
                    govLengthRangeField = Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToInt32(x));
                    return true;
                }
            }

            if (reader.LocalName == "MaxAnchorFrameDistance") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    maxAnchorFrameDistanceField = reader.ToInt32(reader.AttributeValue);
                    maxAnchorFrameDistanceFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "FrameRatesSupported") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // Same split-then-convert step, with reader.ToSingle applied to each frame
                    // rate.
                    frameRatesSupportedField = Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToSingle(x));
                    return true;
                }
            }

            if (reader.LocalName == "ProfilesSupported") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // String items are kept exactly as SplitList returns them.
                    profilesSupportedField = reader.SplitList(reader.AttributeValue);
                    return true;
                }
            }

            if (reader.LocalName == "ConstantBitRateSupported") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    constantBitRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                    constantBitRateSupportedFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "AverageBitRateSupported") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    averageBitRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                    averageBitRateSupportedFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "GuaranteedFrameRateSupported") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    guaranteedFrameRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                    guaranteedFrameRateSupportedFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "SecureStreamingProtocolAlgorithms") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                    return true;
                }
            }

            if (reader.LocalName == "SigningSupported") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    signingSupportedField = reader.ToBoolean(reader.AttributeValue);
                    signingSupportedFieldSpecified = true;
                    return true;
                }
            }

            // The array is passed by ref because Append may replace it.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Elements match by local name and the ONVIF schema namespace. Anything else breaks out of
        /// the switch and is stored in Any, since no base method is consulted. Element order is not
        /// enforced.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Encoding":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        encodingField = reader.ReadElementText();
                        return true;
                    }
                    break;

                case "QualityRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory supplies the FloatRange that ReadElementObject fills; a
                        // second QualityRange element replaces the first.
                        qualityRangeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                        return true;
                    }
                    break;

                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Unlike the single-valued elements, each ResolutionsAvailable is
                        // appended, so sibling elements accumulate in the order they are read.
                        reader.Append(ref resolutionsAvailableField, reader.ReadElementObject<VideoResolution2>(() => new VideoResolution2()));
                        return true;
                    }
                    break;

                case "BitrateRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        bitrateRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
            }

            // Fallback for unmatched or wrong-namespace elements; the method returns true on every
            // path.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// No base call here. The three arrays grown by Append during reading, the resolutions
        /// included, are passed to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref resolutionsAvailableField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
