/*
 * Converts the ONVIF schema type VideoEncoder2Configuration between XML and objects by two routes:
 * XmlSerializer attributes on the public properties, and hand-written overrides of the
 * ConfigurationEntity base's XML hooks that use IXmlWriter and IXmlReader. Writing emits the
 * base's attributes and elements before this type's own, then writes back the unknown ones kept in
 * AnyAttr and Any. Reading offers each attribute or element first to this type's matchers, then to
 * the base, and stores anything still unclaimed in those arrays, which EndXmlRead passes to
 * reader.Trim at the end. Both directions share the *FieldSpecified flags: reading sets them and
 * writing checks them.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;
using System;

namespace SharpOnvifCommon.Onvif
{
    // VideoEncoder2Configuration
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2Configuration : ConfigurationEntity
    {
        /// <summary>
        /// Kept as a plain string rather than an enum, so any encoding name read from XML is
        /// written back unchanged.
        /// </summary>
        private string encodingField;
        private VideoResolution2 resolutionField;
        private VideoRateControl2 rateControlField;
        private MulticastConfiguration multicastField;
        /// <summary>
        /// A value type with no Specified flag, so the Quality element is always written, as 0 when
        /// never set.
        /// </summary>
        private float qualityField;
        /// <summary>
        /// Collects child elements that neither this type nor the base matched; WriteXmlContent
        /// writes them after Quality.
        /// </summary>
        private XmlElement[] anyField;
        private int govLengthField;
        /// <summary>
        /// Because GovLength is an int, 0 cannot mark it as absent, so this flag records presence
        /// instead. ReadXmlAttribute sets it when the attribute is read, and WriteXmlAttributes
        /// emits the attribute only while it is true; the other *FieldSpecified fields follow the
        /// same rule.
        /// </summary>
        private bool govLengthFieldSpecified;
        private int anchorFrameDistanceField;
        private bool anchorFrameDistanceFieldSpecified;
        /// <summary>
        /// Reference-typed attributes such as this one and the algorithm string carry no flag; null
        /// stands for not set.
        /// </summary>
        private string profileField;
        private bool guaranteedFrameRateField;
        private bool guaranteedFrameRateFieldSpecified;
        private bool signedField;
        private bool signedFieldSpecified;
        private string secureStreamingProtocolAlgorithmField;
        /// <summary>
        /// Collects attributes that no matcher claimed, so WriteXmlAttributes can write them back.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The Order values fix the element sequence for XmlSerializer. WriteXmlContent writes the
        /// same sequence by hand, so both must change together when an element is added or moved.
        /// </summary>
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
        public VideoResolution2 Resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }
        
        [XmlElement(Order=2)]
        public VideoRateControl2 RateControl {
            get {
                return this.rateControlField;
            }
            set {
                this.rateControlField = value;
            }
        }
        
        [XmlElement(Order=3)]
        public MulticastConfiguration Multicast {
            get {
                return this.multicastField;
            }
            set {
                this.multicastField = value;
            }
        }
        
        [XmlElement(Order=4)]
        public float Quality {
            get {
                return this.qualityField;
            }
            set {
                this.qualityField = value;
            }
        }

        [XmlAnyElement(Order=5)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAttribute]
        public int GovLength {
            get {
                return this.govLengthField;
            }
            set {
                this.govLengthField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer treats a bool property named after another property plus Specified as that
        /// property's presence flag. It writes GovLength only while the flag is true and sets the
        /// flag on deserialization; XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool GovLengthSpecified {
            get {
                return this.govLengthFieldSpecified;
            }
            set {
                this.govLengthFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
        public int AnchorFrameDistance {
            get {
                return this.anchorFrameDistanceField;
            }
            set {
                this.anchorFrameDistanceField = value;
            }
        }
        
        [XmlIgnore]
        public bool AnchorFrameDistanceSpecified {
            get {
                return this.anchorFrameDistanceFieldSpecified;
            }
            set {
                this.anchorFrameDistanceFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
        public string Profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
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
        
        [XmlIgnore]
        public bool GuaranteedFrameRateSpecified {
            get {
                return this.guaranteedFrameRateFieldSpecified;
            }
            set {
                this.guaranteedFrameRateFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
        public bool Signed {
            get {
                return this.signedField;
            }
            set {
                this.signedField = value;
            }
        }
        
        [XmlIgnore]
        public bool SignedSpecified {
            get {
                return this.signedFieldSpecified;
            }
            set {
                this.signedFieldSpecified = value;
            }
        }
        
        [XmlAttribute]
        public string SecureStreamingProtocolAlgorithm {
            get {
                return this.secureStreamingProtocolAlgorithmField;
            }
            set {
                this.secureStreamingProtocolAlgorithmField = value;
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
        /// Name and namespace reported to the base for this type; they match the class name and the
        /// XmlType namespace above.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "VideoEncoder2Configuration";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Base attributes go first, then this type's own. An optional number or bool is written
        /// only when its flag is set: with GovLength 30 but GovLengthSpecified false, no GovLength
        /// attribute appears.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            if (govLengthFieldSpecified) {
                writer.WriteAttributeString(default, "GovLength", writer.ToXml(govLengthField));
            }

            if (anchorFrameDistanceFieldSpecified) {
                writer.WriteAttributeString(default, "AnchorFrameDistance", writer.ToXml(anchorFrameDistanceField));
            }

            // Written without a flag check; what happens for a null value is left to
            // writer.WriteAttributeString.
            writer.WriteAttributeString(default, "Profile", profileField);

            if (guaranteedFrameRateFieldSpecified) {
                writer.WriteAttributeString(default, "GuaranteedFrameRate", writer.ToXml(guaranteedFrameRateField));
            }

            if (signedFieldSpecified) {
                writer.WriteAttributeString(default, "Signed", writer.ToXml(signedField));
            }

            writer.WriteAttributeString(default, "SecureStreamingProtocolAlgorithm", secureStreamingProtocolAlgorithmField);
            // Unknown attributes kept from reading are emitted last, so they survive a read-write
            // round trip.
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Base elements are written before this type's own, which follow in the same order as the
        /// Order values on the properties, with unmatched elements from Any last.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Resolution", resolutionField, "http://www.onvif.org/ver10/schema", "VideoResolution2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RateControl", rateControlField, "http://www.onvif.org/ver10/schema", "VideoRateControl2");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Quality", writer.ToXml(qualityField));
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Called for one attribute at a time. This type's attributes are matched by local name and
        /// only when unqualified (empty namespace), so a prefixed GovLength is not taken here. The
        /// method returns true on every path, because the last step stores whatever is left in
        /// AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (reader.LocalName == "GovLength") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // Example: GovLength="30" gives govLengthField 30 and sets the flag, so
                    // WriteXmlAttributes will write it again.
                    govLengthField = reader.ToInt32(reader.AttributeValue);
                    govLengthFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "AnchorFrameDistance") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    anchorFrameDistanceField = reader.ToInt32(reader.AttributeValue);
                    anchorFrameDistanceFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "Profile") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    profileField = reader.AttributeValue;
                    return true;
                }
            }

            if (reader.LocalName == "GuaranteedFrameRate") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    guaranteedFrameRateField = reader.ToBoolean(reader.AttributeValue);
                    guaranteedFrameRateFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "Signed") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    signedField = reader.ToBoolean(reader.AttributeValue);
                    signedFieldSpecified = true;
                    return true;
                }
            }

            if (reader.LocalName == "SecureStreamingProtocolAlgorithm") {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                    return true;
                }
            }

            // The base is asked before the catch-all, so attributes it owns reach its fields
            // instead of ending up in AnyAttr.
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }

            // The array is passed by ref because Append may replace it with a new one.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches child elements by local name and the ONVIF schema namespace. A same-named
        /// element in another namespace breaks out of the switch and goes to the base, then to Any.
        /// Element order is not checked, and a repeated element overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Encoding":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        encodingField = reader.ReadElementText();
                        return true;
                    }
                    break;

                case "Resolution":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory supplies the VideoResolution2 instance that
                        // ReadElementObject fills for this element.
                        resolutionField = reader.ReadElementObject<VideoResolution2>(() => new VideoResolution2());
                        return true;
                    }
                    break;

                case "RateControl":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        rateControlField = reader.ReadElementObject<VideoRateControl2>(() => new VideoRateControl2());
                        return true;
                    }
                    break;

                case "Multicast":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        multicastField = reader.ReadElementObject<MulticastConfiguration>(() => new MulticastConfiguration());
                        return true;
                    }
                    break;

                case "Quality":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Element text is parsed to float through reader.ToSingle, the counterpart
                        // of the writer.ToXml call used when writing.
                        qualityField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }

            // Same fallback order as for attributes: the base first, then Any.
            if (base.ReadXmlElement(reader)) {
                return true;
            }

            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all attributes and elements are read. The base finishes first, then the two
        /// arrays built by Append are passed to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
