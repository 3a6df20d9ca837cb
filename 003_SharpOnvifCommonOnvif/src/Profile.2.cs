/*
 * Maps ONVIF media profile data and WS-Notification query expressions to and from XML by
 * overriding the XmlContract hooks for type name, namespace, attribute and element writing, and
 * attribute, element and text reading. On read, each ReadXmlAttribute or ReadXmlElement call
 * checks the reader's current local name and namespace. A match fills a typed field. A miss either
 * goes into an "any" array, in types that have one, or is refused by returning false. Every array
 * built with reader.Append during reading is handed to reader.Trim in EndXmlRead. On write, child
 * elements are emitted in the same order as the XmlElement Order values on the properties.
 */
using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Xml;

namespace SharpOnvifCommon.Onvif {
    /// <summary>
    /// A media profile: a name, eight optional child configurations, a token attribute and an
    /// optional fixed attribute. Extra attributes are kept in AnyAttr and written back out.
    /// Unrecognised child elements are refused (ReadXmlElement returns false), because Profile has
    /// no Any element array, unlike ProfileCapabilities.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Profile : SharpOnvifCommon.Xml.XmlContract {
        
        private string nameField;
        
        private VideoSourceConfiguration videoSourceConfigurationField;
        
        private AudioSourceConfiguration audioSourceConfigurationField;
        
        private VideoEncoderConfiguration videoEncoderConfigurationField;
        
        private AudioEncoderConfiguration audioEncoderConfigurationField;
        
        private VideoAnalyticsConfiguration videoAnalyticsConfigurationField;
        
        private PTZConfiguration pTZConfigurationField;
        
        private MetadataConfiguration metadataConfigurationField;
        
        private ProfileExtension extensionField;
        
        private string tokenField;

        /// <summary>
        /// A bool alone cannot tell "fixed is false" apart from "fixed is absent".
        /// fixedFieldSpecified supplies that distinction, and writing and reading both consult it.
        /// </summary>
        private bool fixedField;

        private bool fixedFieldSpecified;

        /// <summary>
        /// Holds every attribute that ReadXmlAttribute does not claim as token or fixed.
        /// WriteXmlAttributes writes these back, so unknown attributes survive a read-then-write.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The Order values 0 to 8 on these properties match the sequence of calls in
        /// WriteXmlContent. Reordering one without the other would make the reflection-based and
        /// the hand-written serialisation disagree.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VideoSourceConfiguration VideoSourceConfiguration {
            get {
                return this.videoSourceConfigurationField;
            }
            set {
                this.videoSourceConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AudioSourceConfiguration AudioSourceConfiguration {
            get {
                return this.audioSourceConfigurationField;
            }
            set {
                this.audioSourceConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VideoEncoderConfiguration VideoEncoderConfiguration {
            get {
                return this.videoEncoderConfigurationField;
            }
            set {
                this.videoEncoderConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AudioEncoderConfiguration AudioEncoderConfiguration {
            get {
                return this.audioEncoderConfigurationField;
            }
            set {
                this.audioEncoderConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration {
            get {
                return this.videoAnalyticsConfigurationField;
            }
            set {
                this.videoAnalyticsConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public PTZConfiguration PTZConfiguration {
            get {
                return this.pTZConfigurationField;
            }
            set {
                this.pTZConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public MetadataConfiguration MetadataConfiguration {
            get {
                return this.metadataConfigurationField;
            }
            set {
                this.metadataConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public ProfileExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @fixed {
            get {
                return this.fixedField;
            }
            set {
                this.fixedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fixedSpecified {
            get {
                return this.fixedFieldSpecified;
            }
            set {
                this.fixedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Profile"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes token on every call, while fixed is written only when specified. For example,
        /// fixed=false with fixedSpecified=true emits fixed with the value of writer.ToXml(false).
        /// fixed=true with fixedSpecified=false emits no fixed attribute at all. Collected extra
        /// attributes are written last.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAttributeString(null, "token", this.tokenField);
            if (this.fixedFieldSpecified) {
                writer.WriteAttributeString(null, "fixed", writer.ToXml(this.fixedField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes one element per field, in schema order. The last two arguments of each
        /// WriteElement give the value's schema namespace and type name. These differ from the
        /// element name only for Extension, whose type is ProfileExtension.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoSourceConfiguration", this.videoSourceConfigurationField, "http://www.onvif.org/ver10/schema", "VideoSourceConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioSourceConfiguration", this.audioSourceConfigurationField, "http://www.onvif.org/ver10/schema", "AudioSourceConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoEncoderConfiguration", this.videoEncoderConfigurationField, "http://www.onvif.org/ver10/schema", "VideoEncoderConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioEncoderConfiguration", this.audioEncoderConfigurationField, "http://www.onvif.org/ver10/schema", "AudioEncoderConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration", this.videoAnalyticsConfigurationField, "http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZConfiguration", this.pTZConfigurationField, "http://www.onvif.org/ver10/schema", "PTZConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataConfiguration", this.metadataConfigurationField, "http://www.onvif.org/ver10/schema", "MetadataConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ProfileExtension");
        }

        /// <summary>
        /// token and fixed are claimed only when the attribute has no namespace. A namespaced
        /// token, for instance, leaves the switch through break and is stored in anyAttrField like
        /// any other unknown attribute. The method returns true on every path, so no attribute is
        /// refused.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "token": {
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.tokenField = reader.AttributeValue;
                        return true;
                    }
                    break;
                }
                case "fixed": {
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // Converts the text with the reader's boolean parser and marks the value
                        // as specified. A document that carried fixed therefore writes it again on
                        // output, even when the value is false.
                        this.fixedField = reader.ToBoolean(reader.AttributeValue);
                        this.fixedFieldSpecified = true;
                        return true;
                    }
                    break;
                }
            }
            // This is reached by every attribute not claimed above. reader.Append adds it to the
            // array through the ref parameter.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each known child element is accepted only in the ONVIF schema namespace. A matching name
        /// in another namespace falls through to return false. A repeated element is read again and
        /// replaces the earlier value, so the last occurrence wins.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Name": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.nameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                }
                case "VideoSourceConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory lambda gives ReadElementObject a fresh instance to fill.
                        // Each read therefore produces a new object rather than updating the one
                        // already held.
                        this.videoSourceConfigurationField = reader.ReadElementObject<VideoSourceConfiguration>(() => new VideoSourceConfiguration());
                        return true;
                    }
                    break;
                }
                case "AudioSourceConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.audioSourceConfigurationField = reader.ReadElementObject<AudioSourceConfiguration>(() => new AudioSourceConfiguration());
                        return true;
                    }
                    break;
                }
                case "VideoEncoderConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.videoEncoderConfigurationField = reader.ReadElementObject<VideoEncoderConfiguration>(() => new VideoEncoderConfiguration());
                        return true;
                    }
                    break;
                }
                case "AudioEncoderConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.audioEncoderConfigurationField = reader.ReadElementObject<AudioEncoderConfiguration>(() => new AudioEncoderConfiguration());
                        return true;
                    }
                    break;
                }
                case "VideoAnalyticsConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.videoAnalyticsConfigurationField = reader.ReadElementObject<VideoAnalyticsConfiguration>(() => new VideoAnalyticsConfiguration());
                        return true;
                    }
                    break;
                }
                case "PTZConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.pTZConfigurationField = reader.ReadElementObject<PTZConfiguration>(() => new PTZConfiguration());
                        return true;
                    }
                    break;
                }
                case "MetadataConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.metadataConfigurationField = reader.ReadElementObject<MetadataConfiguration>(() => new MetadataConfiguration());
                        return true;
                    }
                    break;
                }
                case "Extension": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.extensionField = reader.ReadElementObject<ProfileExtension>(() => new ProfileExtension());
                        return true;
                    }
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// anyAttrField is the only array Profile builds with Append, so it is the only one passed
        /// to Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Device limits for media profiles: one required integer plus open-ended extra elements and
    /// attributes. Every attribute and every unmatched element is kept, so ReadXmlAttribute and
    /// ReadXmlElement always return true.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ProfileCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// A plain int with no Specified flag. WriteXmlContent writes it on every call, so an
        /// instance whose value was never set emits 0.
        /// </summary>
        private int maximumNumberOfProfilesField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int MaximumNumberOfProfiles {
            get {
                return this.maximumNumberOfProfilesField;
            }
            set {
                this.maximumNumberOfProfilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "ProfileCapabilities"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The integer goes through writer.ToXml before being written as element text. The
            // collected extra elements follow it, matching Order=1 on Any.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumNumberOfProfiles", writer.ToXml(this.maximumNumberOfProfilesField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// MaximumNumberOfProfiles is parsed only when it is in the ONVIF schema namespace. Any
        /// other element, including one of that local name in a different namespace, is appended to
        /// anyField intact. An input holding both therefore keeps the foreign one as an extra
        /// element.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "MaximumNumberOfProfiles": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The element text is converted with the reader's Int32 parser. A later
                        // MaximumNumberOfProfiles element overwrites an earlier one.
                        this.maximumNumberOfProfilesField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                }
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both Append-built arrays are trimmed: the extra elements and the extra attributes.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// The first extension level of Profile. It carries audio output and decoder configurations, a
    /// further Extension, and extra elements and attributes. Unmatched elements are kept rather
    /// than refused.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ProfileExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private AudioOutputConfiguration audioOutputConfigurationField;
        
        private AudioDecoderConfiguration audioDecoderConfigurationField;
        
        private ProfileExtension2 extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AudioOutputConfiguration AudioOutputConfiguration {
            get {
                return this.audioOutputConfigurationField;
            }
            set {
                this.audioOutputConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AudioDecoderConfiguration AudioDecoderConfiguration {
            get {
                return this.audioDecoderConfigurationField;
            }
            set {
                this.audioDecoderConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ProfileExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "ProfileExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Extra elements are written first, matching Order=0 on Any. Reading collects
            // unmatched elements regardless of position. So an input with an unknown element after
            // AudioOutputConfiguration is written back with that element moved before it.
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioOutputConfiguration", this.audioOutputConfigurationField, "http://www.onvif.org/ver10/schema", "AudioOutputConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioDecoderConfiguration", this.audioDecoderConfigurationField, "http://www.onvif.org/ver10/schema", "AudioDecoderConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ProfileExtension2");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The three known elements are claimed only in the ONVIF schema namespace. Everything
        /// else, including a same-named element in another namespace, becomes an entry in anyField.
        /// The method returns true on every path.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "AudioOutputConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.audioOutputConfigurationField = reader.ReadElementObject<AudioOutputConfiguration>(() => new AudioOutputConfiguration());
                        return true;
                    }
                    break;
                }
                case "AudioDecoderConfiguration": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.audioDecoderConfigurationField = reader.ReadElementObject<AudioDecoderConfiguration>(() => new AudioDecoderConfiguration());
                        return true;
                    }
                    break;
                }
                case "Extension": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The nested Extension is read as ProfileExtension2, the next level of the
                        // chain.
                        this.extensionField = reader.ReadElementObject<ProfileExtension2>(() => new ProfileExtension2());
                        return true;
                    }
                    break;
                }
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both Append-built arrays, as in ProfileCapabilities.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// The innermost extension level. It is nothing but a list of child elements, and it overrides
    /// none of the attribute hooks.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ProfileExtension2 : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// The XmlAnyElement Namespace argument governs only reflection-based serialisation. The
        /// custom ReadXmlElement below appends every child element whatever its namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "ProfileExtension2"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes the collected elements back in the order they were read.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Runtime status of a profile: zero or more ActiveConnections entries plus an optional
    /// Extension. It has no Any fields, so unknown child elements are refused with false.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ProfileStatus : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Each repeated ActiveConnections element in the XML becomes one array entry. Passing the
        /// element name to XmlElement makes the serialiser treat the array as repeated sibling
        /// elements rather than a wrapper element.
        /// </summary>
        private ActiveConnection[] activeConnectionsField;
        
        private ProfileStatusExtension extensionField;
        
        [System.Xml.Serialization.XmlElementAttribute("ActiveConnections", Order=0)]
        public ActiveConnection[] ActiveConnections {
            get {
                return this.activeConnectionsField;
            }
            set {
                this.activeConnectionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ProfileStatusExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName { get { return "ProfileStatus"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null array writes nothing. Otherwise each entry is written as its own
            // ActiveConnections element with type ActiveConnection. For example, two entries
            // produce two sibling elements, followed by Extension.
            if (this.activeConnectionsField != null) {
                for (int c = 0; c < this.activeConnectionsField.Length; c++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ActiveConnections", this.activeConnectionsField[c], "http://www.onvif.org/ver10/schema", "ActiveConnection");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ProfileStatusExtension");
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "ActiveConnections": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Uses Append instead of assignment so that each occurrence adds an entry.
                        // By contrast, a repeated Extension below simply overwrites the earlier
                        // one.
                        reader.Append(ref this.activeConnectionsField, reader.ReadElementObject<ActiveConnection>(() => new ActiveConnection()));
                        return true;
                    }
                    break;
                }
                case "Extension": {
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.extensionField = reader.ReadElementObject<ProfileStatusExtension>(() => new ProfileStatusExtension());
                        return true;
                    }
                    break;
                }
            }
            // Reached for unknown names and for known names in another namespace. With no any
            // array, the element is refused.
            return false;
        }

        /// <summary>
        /// activeConnectionsField is the one Append-built array here, so it is trimmed after
        /// reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.activeConnectionsField);
        }
    }

    /// <summary>
    /// A pure pass-through container: every attribute and every child element is stored unchanged
    /// and written back. Reading therefore never refuses anything.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ProfileStatusExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "ProfileStatusExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Unconditionally collects the attribute, since this type defines none of its own.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// A WS-Topics query expression with mixed content: free text and child elements interleaved,
    /// tagged by a Dialect attribute. Text and elements are kept together in one node array so that
    /// their relative order survives.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public class QueryExpressionType : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Typed as XmlNode[] rather than XmlElement[] because it holds both text nodes and element
        /// nodes.
        /// </summary>
        private XmlNode[] anyField;
        
        private string dialectField;
        
        /// <summary>
        /// XmlText combined with XmlAnyElement on the same XmlNode[] lets reflection-based
        /// serialisation also gather text and elements into this single array.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public XmlNode[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect {
            get {
                return this.dialectField;
            }
            set {
                this.dialectField = value;
            }
        }

        protected override string XmlTypeName { get { return "QueryExpressionType"; } }
        protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/t-1"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Dialect is passed to the writer on every call. There is no Specified flag for it.
            writer.WriteAttributeString(null, "Dialect", this.dialectField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Only Dialect with no namespace is claimed. Every other attribute is refused with false,
        /// because this type has no array to keep extras.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (reader.LocalName == "Dialect" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.dialectField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// ReadAnyNode, unlike ReadAnyElement in the other types, returns an XmlNode. That fits the
        /// mixed array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyNode());
            return true;
        }

        /// <summary>
        /// Text is appended to the same array as elements, so arrival order is kept. For example,
        /// content "a&lt;x/&gt;b" yields text, element, text. WriteAny then writes them back in
        /// that sequence.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            reader.Append(ref this.anyField, reader.CreateTextNode(text));
        }

        /// <summary>
        /// Trims the single mixed array once reading is complete.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// The same structure and handling as QueryExpressionType, but in the WS-BaseNotification
    /// namespace. Both classes report the XML type name QueryExpressionType, so only
    /// XmlTypeNamespace tells them apart.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class QueryExpressionType1 : SharpOnvifCommon.Xml.XmlContract {
        
        private XmlNode[] anyField;
        
        private string dialectField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public XmlNode[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect {
            get {
                return this.dialectField;
            }
            set {
                this.dialectField = value;
            }
        }

        /// <summary>
        /// Returns QueryExpressionType rather than the class name. The "1" suffix exists only on
        /// the C# side.
        /// </summary>
        protected override string XmlTypeName { get { return "QueryExpressionType"; } }
        protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAttributeString(null, "Dialect", this.dialectField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts only the no-namespace Dialect attribute. Any other attribute is refused with
        /// false.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (reader.LocalName == "Dialect" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.dialectField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores each child element as a generic node in the mixed array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyNode());
            return true;
        }

        /// <summary>
        /// Keeps text in sequence with elements, as in QueryExpressionType. For example,
        /// "p&lt;q/&gt;" is stored as a text node followed by an element node.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            reader.Append(ref this.anyField, reader.CreateTextNode(text));
        }

        /// <summary>
        /// Trims the mixed node array built by Append.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
