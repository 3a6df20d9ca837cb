/*
 * Maps the ONVIF schema type VideoEncoder2Configuration to and from XML on top of
 * ConfigurationEntity. Writing is split into WriteXmlAttributes and WriteXmlContent, and each one
 * calls the base version before adding this type's own members. Reading sends each attribute or
 * child element to ReadXmlAttribute or ReadXmlElement, which match it by local name and namespace
 * and fall back to the base class and then to catch-all arrays; EndXmlRead then finishes those
 * arrays. The four optional int and bool attributes each pair a value field with a Specified flag,
 * and both the reader and the writer keep the two in step. A static XmlMember table, built lazily,
 * describes the same members through XmlMembers.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2Configuration : ConfigurationEntity {
        
        private string encodingField;
        
        private VideoResolution2 resolutionField;
        
        private VideoRateControl2 rateControlField;
        
        private MulticastConfiguration multicastField;
        
        private float qualityField;
        
        /// <summary>
        /// Collects child elements that neither this class nor ConfigurationEntity recognises, so
        /// unknown content is written back out after Quality instead of being lost.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private int govLengthField;

        /// <summary>
        /// GovLength is emitted only while this flag is true; a value of 0 alone is
        /// indistinguishable from an absent attribute.
        /// </summary>
        private bool govLengthFieldSpecified;
        
        private int anchorFrameDistanceField;

        /// <summary>
        /// Same role as govLengthFieldSpecified, for AnchorFrameDistance.
        /// </summary>
        private bool anchorFrameDistanceFieldSpecified;
        
        private string profileField;
        
        private bool guaranteedFrameRateField;

        /// <summary>
        /// Gates GuaranteedFrameRate, so that a written false can be told apart from an attribute
        /// that was never set.
        /// </summary>
        private bool guaranteedFrameRateFieldSpecified;

        private bool signedField;

        /// <summary>
        /// Gates Signed in the same way as guaranteedFrameRateFieldSpecified.
        /// </summary>
        private bool signedFieldSpecified;
        
        private string secureStreamingProtocolAlgorithmField;
        
        /// <summary>
        /// Collects attributes that neither this class nor the base class claims; it is written
        /// back after SecureStreamingProtocolAlgorithm.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Element Order values 0 to 5 fix the child sequence, and WriteXmlContent writes the
        /// elements in that same sequence.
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
        public VideoResolution2 Resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VideoRateControl2 RateControl {
            get {
                return this.rateControlField;
            }
            set {
                this.rateControlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MulticastConfiguration Multicast {
            get {
                return this.multicastField;
            }
            set {
                this.multicastField = value;
            }
        }
        
        /// <summary>
        /// Written through writer.ToXml and read back with reader.ToSingle, so its text form
        /// depends on those conversions.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public float Quality {
            get {
                return this.qualityField;
            }
            set {
                this.qualityField = value;
            }
        }
        
        /// <summary>
        /// Order=5 places unrecognised elements after the five known children, matching the
        /// WriteAny call at the end of WriteXmlContent.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// A plain int has no null state, so whether this attribute appears depends on
        /// GovLengthSpecified rather than on the value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GovLength {
            get {
                return this.govLengthField;
            }
            set {
                this.govLengthField = value;
            }
        }

        /// <summary>
        /// Follows the System.Xml.Serialization convention in which a bool named XSpecified
        /// controls whether X is serialised; XmlIgnore keeps the flag itself out of the XML. A
        /// caller who sets GovLength = 30 but leaves this false gets no GovLength attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GovLengthSpecified {
            get {
                return this.govLengthFieldSpecified;
            }
            set {
                this.govLengthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnchorFrameDistance {
            get {
                return this.anchorFrameDistanceField;
            }
            set {
                this.anchorFrameDistanceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnchorFrameDistanceSpecified {
            get {
                return this.anchorFrameDistanceFieldSpecified;
            }
            set {
                this.anchorFrameDistanceFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Unlike the int and bool attributes, this string has no Specified flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GuaranteedFrameRate {
            get {
                return this.guaranteedFrameRateField;
            }
            set {
                this.guaranteedFrameRateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GuaranteedFrameRateSpecified {
            get {
                return this.guaranteedFrameRateFieldSpecified;
            }
            set {
                this.guaranteedFrameRateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Signed {
            get {
                return this.signedField;
            }
            set {
                this.signedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignedSpecified {
            get {
                return this.signedFieldSpecified;
            }
            set {
                this.signedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecureStreamingProtocolAlgorithm {
            get {
                return this.secureStreamingProtocolAlgorithmField;
            }
            set {
                this.secureStreamingProtocolAlgorithmField = value;
            }
        }
        
        /// <summary>
        /// Catches attributes from any namespace that no named property or the base class matched.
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
        /// The type name and namespace are supplied to the base class, which uses them from code
        /// not shown here.
        /// </summary>
        protected override string XmlTypeName => "VideoEncoder2Configuration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The base class's attributes come first. Each optional attribute is written only when its
        /// Specified flag is set. Profile and SecureStreamingProtocolAlgorithm have no flag and are
        /// passed to the writer as they are, including null; whether null produces an attribute
        /// depends on the writer.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            if (this.govLengthFieldSpecified) {
                writer.WriteAttributeString(null, "GovLength", writer.ToXml(this.govLengthField));
            }
            if (this.anchorFrameDistanceFieldSpecified) {
                writer.WriteAttributeString(null, "AnchorFrameDistance", writer.ToXml(this.anchorFrameDistanceField));
            }
            // There is no guard here: Profile reaches the writer on every call.
            writer.WriteAttributeString(null, "Profile", this.profileField);
            if (this.guaranteedFrameRateFieldSpecified) {
                writer.WriteAttributeString(null, "GuaranteedFrameRate", writer.ToXml(this.guaranteedFrameRateField));
            }
            if (this.signedFieldSpecified) {
                writer.WriteAttributeString(null, "Signed", writer.ToXml(this.signedField));
            }
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", this.secureStreamingProtocolAlgorithmField);
            // Extra attributes captured during reading are written last, after all the named ones.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The base class writes its content first, and then the five known elements follow in
        /// their Order sequence; changing this order changes the child sequence of the XML.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
            // Besides the element name, each nested object is given its schema type name and
            // namespace, so the writer knows the declared type of the value.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Resolution", this.resolutionField, "http://www.onvif.org/ver10/schema", "VideoResolution2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RateControl", this.rateControlField, "http://www.onvif.org/ver10/schema", "VideoRateControl2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Quality", writer.ToXml(this.qualityField));
            // Unrecognised elements kept from reading come out after Quality, matching Order=5 on
            // Any.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Named attributes are matched only when they have no namespace. Setting a value also sets
        /// its Specified flag, so a GovLength="30" that has been read is written back as 30. An
        /// attribute the base class does not claim is appended to anyAttrField, so this method
        /// returns true for every attribute it receives.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "GovLength" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.govLengthField = reader.ToInt32(reader.AttributeValue);
                    this.govLengthFieldSpecified = true;
                    return true;
                case "AnchorFrameDistance" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.anchorFrameDistanceField = reader.ToInt32(reader.AttributeValue);
                    this.anchorFrameDistanceFieldSpecified = true;
                    return true;
                // Profile is stored as raw text with no conversion and no Specified flag.
                case "Profile" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.profileField = reader.AttributeValue;
                    return true;
                case "GuaranteedFrameRate" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.guaranteedFrameRateField = reader.ToBoolean(reader.AttributeValue);
                    this.guaranteedFrameRateFieldSpecified = true;
                    return true;
                case "Signed" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.signedField = reader.ToBoolean(reader.AttributeValue);
                    this.signedFieldSpecified = true;
                    return true;
                case "SecureStreamingProtocolAlgorithm" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                    return true;
                default:
                    // An attribute such as a namespaced GovLength falls through to here: first the
                    // base class gets a chance, then the attribute is kept in anyAttrField.
                    if (base.ReadXmlAttribute(reader)) {
                        return true;
                    }
                    reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
                    return true;
            }
        }

        /// <summary>
        /// Known elements must be in the ONVIF schema namespace. An element with a matching local
        /// name in any other namespace goes to the default branch: the base class first, then
        /// anyField. Every element ends up consumed, so the method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Encoding" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.encodingField = reader.ReadElementText();
                    return true;
                case "Resolution" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each nested object is built through the factory lambda and filled in by the
                    // reader, which replaces any earlier value.
                    this.resolutionField = reader.ReadElementObject<VideoResolution2>(() => { return new VideoResolution2(); });
                    return true;
                case "RateControl" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.rateControlField = reader.ReadElementObject<VideoRateControl2>(() => { return new VideoRateControl2(); });
                    return true;
                case "Multicast" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.multicastField = reader.ReadElementObject<MulticastConfiguration>(() => { return new MulticastConfiguration(); });
                    return true;
                case "Quality" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The element text is read in full and then converted to float.
                    this.qualityField = reader.ToSingle(reader.ReadElementText());
                    return true;
                default:
                    if (base.ReadXmlElement(reader)) {
                        return true;
                    }
                    // Each unmatched element is appended in turn, so anyField grows by one for
                    // each unknown child while reading.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        /// <summary>
        /// Runs after reading is finished, once all Append calls have grown the two catch-all
        /// arrays, and passes both arrays to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Shared by all instances; it stays null until GetXmlMembers is first called.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        /// <summary>
        /// LazyInitializer.EnsureInitialized stores the result of BuildXmlMembers only if the field
        /// is still null. If threads race, BuildXmlMembers may run more than once, but every caller
        /// gets the same stored array. The ??= avoids that call once the field is set.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        /// <summary>
        /// Returns the shared static table rather than a list for each instance.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty instance of this type, so the base contract can create objects of
        /// the exact derived type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new VideoEncoder2Configuration();

        /// <summary>
        /// Builds this type's 13 entries and combines them with ConfigurationEntity's table,
        /// passing the base table first.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // The entries run in declaration order. Each one names the member, its kind (element,
            // attribute, any-element or any-attribute), its type and its XML name and namespace;
            // the elements carry Order values 0 to 5, matching their XmlElement attributes. Each
            // entry also holds getter and setter lambdas that cast to this class. Only the four
            // optional int and bool attributes supply accessors for their Specified flags. The Any
            // and AnyAttr entries add factories that create empty arrays and arrays of a given
            // length.
            SharpOnvifCommon.Xml.XmlMember[] local = [
                new SharpOnvifCommon.Xml.XmlMember("Encoding", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Encoding", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((VideoEncoder2Configuration)o).Encoding, (o, v) => { ((VideoEncoder2Configuration)o).Encoding = (string)v!; }, null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Resolution", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoResolution2), typeof(VideoResolution2), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Resolution", "http://www.onvif.org/ver10/schema", 1, false, (o) => ((VideoEncoder2Configuration)o).Resolution, (o, v) => { ((VideoEncoder2Configuration)o).Resolution = (VideoResolution2)v!; }, null, null, () => new VideoResolution2(), () => new VideoResolution2(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("RateControl", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoRateControl2), typeof(VideoRateControl2), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "RateControl", "http://www.onvif.org/ver10/schema", 2, true, (o) => ((VideoEncoder2Configuration)o).RateControl, (o, v) => { ((VideoEncoder2Configuration)o).RateControl = (VideoRateControl2)v!; }, null, null, () => new VideoRateControl2(), () => new VideoRateControl2(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Multicast", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(MulticastConfiguration), typeof(MulticastConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Multicast", "http://www.onvif.org/ver10/schema", 3, true, (o) => ((VideoEncoder2Configuration)o).Multicast, (o, v) => { ((VideoEncoder2Configuration)o).Multicast = (MulticastConfiguration)v!; }, null, null, () => new MulticastConfiguration(), () => new MulticastConfiguration(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Quality", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Quality", "http://www.onvif.org/ver10/schema", 4, false, (o) => ((VideoEncoder2Configuration)o).Quality, (o, v) => { ((VideoEncoder2Configuration)o).Quality = (float)v!; }, null, null, () => (object)0f, () => (object)0f, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", (string?)null, 5, false, (o) => ((VideoEncoder2Configuration)o).Any, (o, v) => { ((VideoEncoder2Configuration)o).Any = (System.Xml.XmlElement[])v!; }, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("GovLength", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "GovLength", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).GovLength, (o, v) => { ((VideoEncoder2Configuration)o).GovLength = (int)v!; }, (o) => ((VideoEncoder2Configuration)o).GovLengthSpecified, (o, v) => { ((VideoEncoder2Configuration)o).GovLengthSpecified = v; }, () => (object)0, () => (object)0, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnchorFrameDistance", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "AnchorFrameDistance", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).AnchorFrameDistance, (o, v) => { ((VideoEncoder2Configuration)o).AnchorFrameDistance = (int)v!; }, (o) => ((VideoEncoder2Configuration)o).AnchorFrameDistanceSpecified, (o, v) => { ((VideoEncoder2Configuration)o).AnchorFrameDistanceSpecified = v; }, () => (object)0, () => (object)0, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Profile", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Profile", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).Profile, (o, v) => { ((VideoEncoder2Configuration)o).Profile = (string)v!; }, null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("GuaranteedFrameRate", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "GuaranteedFrameRate", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).GuaranteedFrameRate, (o, v) => { ((VideoEncoder2Configuration)o).GuaranteedFrameRate = (bool)v!; }, (o) => ((VideoEncoder2Configuration)o).GuaranteedFrameRateSpecified, (o, v) => { ((VideoEncoder2Configuration)o).GuaranteedFrameRateSpecified = v; }, () => (object)false, () => (object)false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Signed", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Signed", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).Signed, (o, v) => { ((VideoEncoder2Configuration)o).Signed = (bool)v!; }, (o) => ((VideoEncoder2Configuration)o).SignedSpecified, (o, v) => { ((VideoEncoder2Configuration)o).SignedSpecified = v; }, () => (object)false, () => (object)false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("SecureStreamingProtocolAlgorithm", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithm", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).SecureStreamingProtocolAlgorithm, (o, v) => { ((VideoEncoder2Configuration)o).SecureStreamingProtocolAlgorithm = (string)v!; }, null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", (string?)null, 0, true, (o) => ((VideoEncoder2Configuration)o).AnyAttr, (o, v) => { ((VideoEncoder2Configuration)o).AnyAttr = (System.Xml.XmlAttribute[])v!; }, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null),
            ];
            // The base table is passed first, so its members come before this class's members in
            // the combined list.
            return SharpOnvifCommon.Xml.XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), local);
        }    }
}
