/*
 * Maps the ONVIF schema type VideoEncoder2ConfigurationOptions to and from XML through the
 * XmlContract base class, with hand-written read and write overrides. Writing calls
 * WriteXmlAttributes for the unqualified attributes and WriteXmlContent for the child elements in
 * schema order. Reading passes each attribute to ReadXmlAttribute and each child element to
 * ReadXmlElement, then calls EndXmlRead once. Anything that does not match a known local name and
 * namespace is kept in AnyAttr or Any, and is written back by the write methods. Optional scalar
 * attributes pair a value field with a Specified flag that reading sets and writing checks, and a
 * lazily built static XmlMember table describes the same members through getters, setters and
 * factories.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// The XmlType namespace here matches the string returned by XmlTypeNamespace and used
    /// throughout the read and write methods, so all of them must change together if the namespace
    /// changes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2ConfigurationOptions : XmlContract {
        
        /// <summary>
        /// Text of the Encoding child element, read only when that element is in the ONVIF schema
        /// namespace.
        /// </summary>
        private string encodingField;

        private FloatRange qualityRangeField;

        /// <summary>
        /// Grows by one item for each ResolutionsAvailable element read, through reader.Append, and
        /// is trimmed in EndXmlRead.
        /// </summary>
        private VideoResolution2[] resolutionsAvailableField;

        private IntRange bitrateRangeField;

        /// <summary>
        /// Child elements that matched no known name in the schema namespace, appended in the order
        /// read and written back after BitrateRange.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Parsed from a single attribute value that reader.SplitList breaks into items, each
        /// converted with reader.ToInt32.
        /// </summary>
        private int[] govLengthRangeField;

        /// <summary>
        /// An int has no null, so whether the attribute was present is tracked by the flag below,
        /// not by this value.
        /// </summary>
        private int maxAnchorFrameDistanceField;
        
        /// <summary>
        /// Set to true by ReadXmlAttribute when the attribute is read. WriteXmlAttributes omits the
        /// attribute unless the flag is true, so code that sets MaxAnchorFrameDistance must also
        /// set this flag for the value to be written.
        /// </summary>
        private bool maxAnchorFrameDistanceFieldSpecified;
        
        /// <summary>
        /// Read and written like GovLengthRange, except that each item is converted with ToSingle
        /// on read and ToXml on write.
        /// </summary>
        private float[] frameRatesSupportedField;

        /// <summary>
        /// Unlike the numeric lists, the string items are stored as SplitList returns them, with no
        /// per-item conversion.
        /// </summary>
        private string[] profilesSupportedField;

        /// <summary>
        /// A false value here is indistinguishable from an absent attribute unless the flag below
        /// is checked.
        /// </summary>
        private bool constantBitRateSupportedField;
        
        /// <summary>
        /// Write gate for ConstantBitRateSupported, and set to true when that attribute is read.
        /// </summary>
        private bool constantBitRateSupportedFieldSpecified;
        
        private bool averageBitRateSupportedField;
        
        /// <summary>
        /// Write gate for AverageBitRateSupported, and set to true when that attribute is read.
        /// </summary>
        private bool averageBitRateSupportedFieldSpecified;
        
        private bool guaranteedFrameRateSupportedField;
        
        /// <summary>
        /// Write gate for GuaranteedFrameRateSupported, and set to true when that attribute is
        /// read.
        /// </summary>
        private bool guaranteedFrameRateSupportedFieldSpecified;
        
        /// <summary>
        /// The whole array is joined into one attribute value on write and split back into items on
        /// read.
        /// </summary>
        private string[] secureStreamingProtocolAlgorithmsField;
        
        private bool signingSupportedField;
        
        /// <summary>
        /// Write gate for SigningSupported, and set to true when that attribute is read.
        /// </summary>
        private bool signingSupportedFieldSpecified;
        
        /// <summary>
        /// Attributes that ReadXmlAttribute did not claim, including attributes with a known local
        /// name that carry a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Order values 0 to 4 on the element properties fix the element sequence. WriteXmlContent
        /// writes the same sequence by hand, so the two must change together.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange QualityRange {
            get {
                return this.qualityRangeField;
            }
            set {
                this.qualityRangeField = value;
            }
        }
        
        /// <summary>
        /// Each array item maps to its own repeated ResolutionsAvailable element, with no wrapping
        /// element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=2)]
        public VideoResolution2[] ResolutionsAvailable {
            get {
                return this.resolutionsAvailableField;
            }
            set {
                this.resolutionsAvailableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IntRange BitrateRange {
            get {
                return this.bitrateRangeField;
            }
            set {
                this.bitrateRangeField = value;
            }
        }
        
        /// <summary>
        /// XmlAnyElement gives unmatched child elements a place in the object, placed after
        /// BitrateRange by its Order of 4.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// An array on an XmlAttribute property is carried as one list-valued attribute, not as
        /// repeated attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int[] GovLengthRange {
            get {
                return this.govLengthRangeField;
            }
            set {
                this.govLengthRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxAnchorFrameDistance {
            get {
                return this.maxAnchorFrameDistanceField;
            }
            set {
                this.maxAnchorFrameDistanceField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag out of the XML. The name follows the XmlSerializer pattern of a
        /// Specified companion that decides whether MaxAnchorFrameDistance is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxAnchorFrameDistanceSpecified {
            get {
                return this.maxAnchorFrameDistanceFieldSpecified;
            }
            set {
                this.maxAnchorFrameDistanceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float[] FrameRatesSupported {
            get {
                return this.frameRatesSupportedField;
            }
            set {
                this.frameRatesSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] ProfilesSupported {
            get {
                return this.profilesSupportedField;
            }
            set {
                this.profilesSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ConstantBitRateSupported {
            get {
                return this.constantBitRateSupportedField;
            }
            set {
                this.constantBitRateSupportedField = value;
            }
        }
        
        /// <summary>
        /// Companion flag for ConstantBitRateSupported, following the same Specified pattern, and
        /// never serialized itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConstantBitRateSupportedSpecified {
            get {
                return this.constantBitRateSupportedFieldSpecified;
            }
            set {
                this.constantBitRateSupportedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AverageBitRateSupported {
            get {
                return this.averageBitRateSupportedField;
            }
            set {
                this.averageBitRateSupportedField = value;
            }
        }
        
        /// <summary>
        /// Companion flag for AverageBitRateSupported, and never serialized itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AverageBitRateSupportedSpecified {
            get {
                return this.averageBitRateSupportedFieldSpecified;
            }
            set {
                this.averageBitRateSupportedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GuaranteedFrameRateSupported {
            get {
                return this.guaranteedFrameRateSupportedField;
            }
            set {
                this.guaranteedFrameRateSupportedField = value;
            }
        }
        
        /// <summary>
        /// Companion flag for GuaranteedFrameRateSupported, and never serialized itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GuaranteedFrameRateSupportedSpecified {
            get {
                return this.guaranteedFrameRateSupportedFieldSpecified;
            }
            set {
                this.guaranteedFrameRateSupportedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] SecureStreamingProtocolAlgorithms {
            get {
                return this.secureStreamingProtocolAlgorithmsField;
            }
            set {
                this.secureStreamingProtocolAlgorithmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SigningSupported {
            get {
                return this.signingSupportedField;
            }
            set {
                this.signingSupportedField = value;
            }
        }
        
        /// <summary>
        /// Companion flag for SigningSupported, and never serialized itself.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SigningSupportedSpecified {
            get {
                return this.signingSupportedFieldSpecified;
            }
            set {
                this.signingSupportedFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// XmlAnyAttribute collects attributes that no other property maps.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Reported to the XmlContract base as this type's XML name, and it must match the class's
        /// XmlType declaration.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "VideoEncoder2ConfigurationOptions";
            }
        }

        /// <summary>
        /// Reported as this type's namespace, and it matches the XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Emits the attributes in a fixed order: list attributes always reach
        /// WriteAttributeString, while optional scalars are written only when their Specified flag
        /// is true. Unmatched attributes captured on read go last.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // A null array passes a null value to WriteAttributeString without calling JoinList.
            // Otherwise each int goes through writer.ToXml, and the converted pieces are joined
            // into one value, so an array {1, 30} becomes two converted items joined by JoinList.
            writer.WriteAttributeString(null, "GovLengthRange", govLengthRangeField == null ? null : writer.JoinList(System.Array.ConvertAll(govLengthRangeField, x => writer.ToXml(x))));
            // This check is what makes the attribute optional on output, because the int field
            // holds 0 whether or not a value was ever read.
            if (maxAnchorFrameDistanceFieldSpecified) {
                writer.WriteAttributeString(null, "MaxAnchorFrameDistance", writer.ToXml(maxAnchorFrameDistanceField));
            }
            // Same null handling as GovLengthRange, with each float converted through writer.ToXml
            // before joining.
            writer.WriteAttributeString(null, "FrameRatesSupported", frameRatesSupportedField == null ? null : writer.JoinList(System.Array.ConvertAll(frameRatesSupportedField, x => writer.ToXml(x))));
            // String arrays need no per-item conversion, so the field is passed to JoinList as it
            // is, with no separate null check.
            writer.WriteAttributeString(null, "ProfilesSupported", writer.JoinList(profilesSupportedField));
            // The three bitrate and frame-rate booleans follow the same rule: the flag, not the
            // bool value, decides whether the attribute appears.
            if (constantBitRateSupportedFieldSpecified) {
                writer.WriteAttributeString(null, "ConstantBitRateSupported", writer.ToXml(constantBitRateSupportedField));
            }
            if (averageBitRateSupportedFieldSpecified) {
                writer.WriteAttributeString(null, "AverageBitRateSupported", writer.ToXml(averageBitRateSupportedField));
            }
            if (guaranteedFrameRateSupportedFieldSpecified) {
                writer.WriteAttributeString(null, "GuaranteedFrameRateSupported", writer.ToXml(guaranteedFrameRateSupportedField));
            }
            // Passed to JoinList as it is, like ProfilesSupported.
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithms", writer.JoinList(secureStreamingProtocolAlgorithmsField));
            // SigningSupported is emitted only when its flag is set, even when the value is true.
            if (signingSupportedFieldSpecified) {
                writer.WriteAttributeString(null, "SigningSupported", writer.ToXml(signingSupportedField));
            }
            // Extra attributes are written after every known one.
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes child elements in the same order as the Order values: Encoding, QualityRange,
        /// each ResolutionsAvailable item, BitrateRange, then the unmatched elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
            // WriteElement receives both the element name and its schema type name, FloatRange
            // here and IntRange for BitrateRange.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "QualityRange", qualityRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
            // A null array writes no ResolutionsAvailable elements. A three-item array writes
            // three sibling elements, in array order.
            if (resolutionsAvailableField != null) {
                for (int c = 0; c < resolutionsAvailableField.Length; c++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[c], "http://www.onvif.org/ver10/schema", "VideoResolution2");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            // Unknown elements captured on read are written last, after all schema-defined
            // children.
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Called once per attribute. Every path returns true, because an attribute that matches no
        /// case is captured in AnyAttr, not rejected.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "GovLengthRange":
                    // Known attributes are unqualified, so a matching local name counts only when
                    // the namespace is null or empty. A namespaced attribute with the same name
                    // breaks out of the switch and lands in AnyAttr.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // SplitList breaks the single attribute value into items, and each item is
                        // parsed with ToInt32, so an input of two numeric items yields a
                        // two-element int array.
                        govLengthRangeField = System.Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToInt32(x));
                        return true;
                    }
                    break;
                case "MaxAnchorFrameDistance":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        maxAnchorFrameDistanceField = reader.ToInt32(reader.AttributeValue);
                        // The flag is set together with the value so that a later write emits the
                        // attribute again.
                        maxAnchorFrameDistanceFieldSpecified = true;
                        return true;
                    }
                    break;
                case "FrameRatesSupported":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // Parsed like GovLengthRange, but each item goes through ToSingle into a
                        // float array.
                        frameRatesSupportedField = System.Array.ConvertAll(reader.SplitList(reader.AttributeValue), x => reader.ToSingle(x));
                        return true;
                    }
                    break;
                case "ProfilesSupported":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // Stored as the split strings, with no per-item parsing.
                        profilesSupportedField = reader.SplitList(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "ConstantBitRateSupported":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        constantBitRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                        // Reading any of these booleans marks it as specified, whether the parsed
                        // value is true or false.
                        constantBitRateSupportedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "AverageBitRateSupported":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        averageBitRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                        averageBitRateSupportedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "GuaranteedFrameRateSupported":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        guaranteedFrameRateSupportedField = reader.ToBoolean(reader.AttributeValue);
                        guaranteedFrameRateSupportedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "SecureStreamingProtocolAlgorithms":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // Stored as the split strings, like ProfilesSupported.
                        secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "SigningSupported":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        signingSupportedField = reader.ToBoolean(reader.AttributeValue);
                        // Marks SigningSupported as specified alongside the parsed value.
                        signingSupportedFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names with a namespace. Each such attribute
            // is appended, so repeated unknown attributes all survive.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Called once per child element. It matches on local name plus the exact ONVIF schema
        /// namespace, and every path returns true because unmatched elements go to Any.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Encoding":
                    // Elements use an exact namespace comparison, unlike the empty-namespace test
                    // used for attributes. An Encoding element in any other namespace is kept in
                    // Any.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A second Encoding element overwrites the first, because this is a plain
                        // assignment and not an append.
                        encodingField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "QualityRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // ReadElementObject is given a factory for the FloatRange object it fills,
                        // and the result replaces any earlier QualityRange.
                        qualityRangeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "ResolutionsAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Repeated elements accumulate: each occurrence appends one
                        // VideoResolution2 to the array.
                        reader.Append(ref resolutionsAvailableField, reader.ReadElementObject(() => new VideoResolution2()));
                        return true;
                    }
                    break;
                case "BitrateRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A second BitrateRange replaces the first, just as QualityRange does.
                        bitrateRangeField = reader.ReadElementObject(() => new IntRange());
                        return true;
                    }
                    break;
            }
            // Any child that is unknown or in a different namespace is appended to Any in the
            // order read.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all attributes and elements are consumed. The three fields Trim receives
        /// are exactly the ones Append grows during reading, so any new Append-based field needs a
        /// matching Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref resolutionsAvailableField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Member table shared by every instance, and null until it is first requested.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? check returns the cached array without a call once it is set. On first use,
        /// EnsureInitialized publishes exactly one array, although BuildXmlMembers can run more
        /// than once under a race and only one result is kept.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        /// <summary>
        /// Instance access to the same static table, so every instance returns one shared list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }


        /// <summary>
        /// Gives code that holds only an XmlContract a way to create a fresh, empty instance of
        /// this concrete type.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new VideoEncoder2ConfigurationOptions();
        }

        /// <summary>
        /// Builds one XmlMember per serialized property, fifteen in all: five elements followed by
        /// ten attributes. The five Specified flags get no entries of their own and appear instead
        /// as the getter and setter pair inside the entry of the value they gate.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            // Element entries carry the same order numbers, 0 to 4, as their XmlElement
            // attributes, and attribute entries all use 0. ResolutionsAvailable, Any and AnyAttr
            // are listed with their item type, a true flag and an n-sized array factory, because
            // they are repeated nodes. The list attributes keep the whole array type as both types
            // with a false flag, because each one is a single attribute value. Only
            // MaxAnchorFrameDistance and the four booleans supply default-value factories along
            // with their Specified accessors.
            return [
            new XmlMember(
                "Encoding",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                false,
                "Encoding",
                "http://www.onvif.org/ver10/schema",
                0,
                false,
                owner => ((VideoEncoder2ConfigurationOptions)owner).Encoding,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).Encoding = (string)value,
                null, null, null, null, null, null, null, null),
            new XmlMember(
                "QualityRange",
                XmlMemberKind.Element,
                typeof(FloatRange),
                typeof(FloatRange),
                XmlValueKind.Contract,
                false,
                "QualityRange",
                "http://www.onvif.org/ver10/schema",
                1,
                false,
                owner => ((VideoEncoder2ConfigurationOptions)owner).QualityRange,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).QualityRange = (FloatRange)value,
                null, null,
                () => new FloatRange(),
                () => new FloatRange(),
                null, null, null, null),
            new XmlMember(
                "ResolutionsAvailable",
                XmlMemberKind.Element,
                typeof(VideoResolution2[]),
                typeof(VideoResolution2),
                XmlValueKind.Contract,
                true,
                "ResolutionsAvailable",
                "http://www.onvif.org/ver10/schema",
                2,
                false,
                owner => ((VideoEncoder2ConfigurationOptions)owner).ResolutionsAvailable,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).ResolutionsAvailable = (VideoResolution2[])value,
                null, null,
                () => new VideoResolution2[0],
                () => new VideoResolution2(),
                n => new VideoResolution2[n],
                null, null, null),
            new XmlMember(
                "BitrateRange",
                XmlMemberKind.Element,
                typeof(IntRange),
                typeof(IntRange),
                XmlValueKind.Contract,
                false,
                "BitrateRange",
                "http://www.onvif.org/ver10/schema",
                3,
                false,
                owner => ((VideoEncoder2ConfigurationOptions)owner).BitrateRange,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).BitrateRange = (IntRange)value,
                null, null,
                () => new IntRange(),
                () => new IntRange(),
                null, null, null, null),
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(System.Xml.XmlElement[]),
                typeof(System.Xml.XmlElement),
                XmlValueKind.XmlElement,
                true,
                "",
                null,
                4,
                false,
                owner => ((VideoEncoder2ConfigurationOptions)owner).Any,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).Any = (System.Xml.XmlElement[])value,
                null, null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null, null, null),
            new XmlMember(
                "GovLengthRange",
                XmlMemberKind.Attribute,
                typeof(int[]),
                typeof(int[]),
                XmlValueKind.Primitive,
                false,
                "GovLengthRange",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).GovLengthRange,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).GovLengthRange = (int[])value,
                null, null, null, null, null, null, null, null),
            new XmlMember(
                "MaxAnchorFrameDistance",
                XmlMemberKind.Attribute,
                typeof(int),
                typeof(int),
                XmlValueKind.Primitive,
                false,
                "MaxAnchorFrameDistance",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).MaxAnchorFrameDistance,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).MaxAnchorFrameDistance = (int)value,
                owner => ((VideoEncoder2ConfigurationOptions)owner).MaxAnchorFrameDistanceSpecified,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).MaxAnchorFrameDistanceSpecified = value,
                () => default(int),
                () => default(int),
                null, null, null, null),
            new XmlMember(
                "FrameRatesSupported",
                XmlMemberKind.Attribute,
                typeof(float[]),
                typeof(float[]),
                XmlValueKind.Primitive,
                false,
                "FrameRatesSupported",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).FrameRatesSupported,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).FrameRatesSupported = (float[])value,
                null, null, null, null, null, null, null, null),
            new XmlMember(
                "ProfilesSupported",
                XmlMemberKind.Attribute,
                typeof(string[]),
                typeof(string[]),
                XmlValueKind.Primitive,
                false,
                "ProfilesSupported",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).ProfilesSupported,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).ProfilesSupported = (string[])value,
                null, null, null, null, null, null, null, null),
            new XmlMember(
                "ConstantBitRateSupported",
                XmlMemberKind.Attribute,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "ConstantBitRateSupported",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).ConstantBitRateSupported,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).ConstantBitRateSupported = (bool)value,
                owner => ((VideoEncoder2ConfigurationOptions)owner).ConstantBitRateSupportedSpecified,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).ConstantBitRateSupportedSpecified = value,
                () => default(bool),
                () => default(bool),
                null, null, null, null),
            new XmlMember(
                "AverageBitRateSupported",
                XmlMemberKind.Attribute,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "AverageBitRateSupported",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).AverageBitRateSupported,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).AverageBitRateSupported = (bool)value,
                owner => ((VideoEncoder2ConfigurationOptions)owner).AverageBitRateSupportedSpecified,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).AverageBitRateSupportedSpecified = value,
                () => default(bool),
                () => default(bool),
                null, null, null, null),
            new XmlMember(
                "GuaranteedFrameRateSupported",
                XmlMemberKind.Attribute,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "GuaranteedFrameRateSupported",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).GuaranteedFrameRateSupported,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).GuaranteedFrameRateSupported = (bool)value,
                owner => ((VideoEncoder2ConfigurationOptions)owner).GuaranteedFrameRateSupportedSpecified,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).GuaranteedFrameRateSupportedSpecified = value,
                () => default(bool),
                () => default(bool),
                null, null, null, null),
            new XmlMember(
                "SecureStreamingProtocolAlgorithms",
                XmlMemberKind.Attribute,
                typeof(string[]),
                typeof(string[]),
                XmlValueKind.Primitive,
                false,
                "SecureStreamingProtocolAlgorithms",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).SecureStreamingProtocolAlgorithms,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).SecureStreamingProtocolAlgorithms = (string[])value,
                null, null, null, null, null, null, null, null),
            new XmlMember(
                "SigningSupported",
                XmlMemberKind.Attribute,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "SigningSupported",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).SigningSupported,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).SigningSupported = (bool)value,
                owner => ((VideoEncoder2ConfigurationOptions)owner).SigningSupportedSpecified,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).SigningSupportedSpecified = value,
                () => default(bool),
                () => default(bool),
                null, null, null, null),
            new XmlMember(
                "AnyAttr",
                XmlMemberKind.AnyAttribute,
                typeof(System.Xml.XmlAttribute[]),
                typeof(System.Xml.XmlAttribute),
                XmlValueKind.XmlAttribute,
                true,
                "",
                null,
                0,
                true,
                owner => ((VideoEncoder2ConfigurationOptions)owner).AnyAttr,
                (owner, value) => ((VideoEncoder2ConfigurationOptions)owner).AnyAttr = (System.Xml.XmlAttribute[])value,
                null, null,
                () => new System.Xml.XmlAttribute[0],
                null,
                n => new System.Xml.XmlAttribute[n],
                null, null, null)];
        }
    }
}
