/*
 * Defines XML data contracts for an ONVIF schema configuration, the SOAP 1.2 envelope, event
 * capabilities and an event filter, each deriving from XmlContract with hand-written serialization
 * code. On write, WriteXmlAttributes emits the captured wildcard attributes and WriteXmlContent
 * emits the child elements in schema order. On read, ReadXmlAttribute and ReadXmlElement take the
 * reader's current attribute or element, match it by local name and namespace, and store it in a
 * typed field or a wildcard array; EndXmlRead then passes those arrays to Trim. Each class also
 * exposes a static, lazily built table of XmlMember descriptors with getter and setter lambdas,
 * and EventFilter chains every step to FilterType.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Pairs a video analytics configuration with analytics engine input info, and keeps
    /// unrecognized child elements and all attributes as raw DOM nodes, which WriteXmlContent and
    /// WriteXmlAttributes write back out.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EngineConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private VideoAnalyticsConfiguration videoAnalyticsConfigurationField;
        
        private AnalyticsEngineInputInfo analyticsEngineInputInfoField;
        
        /// <summary>
        /// Child elements that matched no known name and namespace pair; ReadXmlElement adds them
        /// through reader.Append, and WriteXmlContent writes them after the typed children.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Every attribute on this element ends up here, because the class declares no attributes
        /// of its own and ReadXmlAttribute captures each one.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Descriptor table for this class; null until GetXmlMembers first runs, then shared by
        /// every instance.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// The Order values 0, 1 and 2 on these properties match the sequence WriteXmlContent
        /// follows and the index passed to each XmlMember in BuildXmlMembers.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public VideoAnalyticsConfiguration VideoAnalyticsConfiguration {
            get {
                return this.videoAnalyticsConfigurationField;
            }
            set {
                this.videoAnalyticsConfigurationField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AnalyticsEngineInputInfo AnalyticsEngineInputInfo {
            get {
                return this.analyticsEngineInputInfoField;
            }
            set {
                this.analyticsEngineInputInfoField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "EngineConfiguration"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Writes the captured attributes back unchanged; with no declared attributes this is
            // the only attribute output.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Output follows the schema sequence: configuration, then input info, then wildcard
            // elements; reordering these lines changes the order of children in the written XML.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration", this.videoAnalyticsConfigurationField, "http://www.onvif.org/ver10/schema", "VideoAnalyticsConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineInputInfo", this.analyticsEngineInputInfoField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineInputInfo");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Captures the attribute unconditionally and returns true, so this class reports every
            // attribute as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // The switch checks the local name and the case then checks the namespace; a name that
            // matches in a foreign namespace breaks out and falls through to the wildcard. For
            // example, a VideoAnalyticsConfiguration element in another namespace lands in Any,
            // not in the typed property.
            switch (reader.LocalName) {
                case "VideoAnalyticsConfiguration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The lambda supplies the fresh object that the reader fills; if the
                        // element appears twice, the second read replaces the first because the
                        // field is simply reassigned.
                        this.videoAnalyticsConfigurationField = reader.ReadElementObject<VideoAnalyticsConfiguration>(() => new VideoAnalyticsConfiguration());
                        return true;
                    }
                    break;
                case "AnalyticsEngineInputInfo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.analyticsEngineInputInfoField = reader.ReadElementObject<AnalyticsEngineInputInfo>(() => new AnalyticsEngineInputInfo());
                        return true;
                    }
                    break;
            }
            // Fallback for anything unmatched: the element is kept as raw XML in Any and the
            // method returns true, so it counts as handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Runs once the attributes and children have been read; both arrays that Append grew
            // during the read are passed to Trim.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // The null check is the fast path after the first call. On first use EnsureInitialized
            // stores the result of BuildXmlMembers; if threads race, BuildXmlMembers may run more
            // than once, but only one array is published and every caller receives that one.
            return s_xmlMembers ?? (global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        /// <summary>
        /// Gives instance access to the same static table, so code holding an XmlContract reference
        /// reaches the descriptors of the runtime type.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns a new, empty object of this exact class, so code holding only a base reference
        /// can create a blank instance of the same type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new EngineConfiguration();
        }

        /// <summary>
        /// One descriptor per property, in declaration order, each with lambdas that cast the
        /// object to this class to get or set the value. The fourth argument is the item type,
        /// which differs from the member type only for the arrays (XmlElement for XmlElement[]);
        /// array entries also carry a lambda returning an empty array and one allocating an array
        /// of n items.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("VideoAnalyticsConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoAnalyticsConfiguration), typeof(VideoAnalyticsConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "VideoAnalyticsConfiguration", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((EngineConfiguration)o).VideoAnalyticsConfiguration, (o, v) => ((EngineConfiguration)o).VideoAnalyticsConfiguration = (VideoAnalyticsConfiguration)v, null, null, () => new VideoAnalyticsConfiguration(), () => new VideoAnalyticsConfiguration(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnalyticsEngineInputInfo", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AnalyticsEngineInputInfo), typeof(AnalyticsEngineInputInfo), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "AnalyticsEngineInputInfo", "http://www.onvif.org/ver10/schema", 1, false, (o) => ((EngineConfiguration)o).AnalyticsEngineInputInfo, (o, v) => ((EngineConfiguration)o).AnalyticsEngineInputInfo = (AnalyticsEngineInputInfo)v, null, null, () => new AnalyticsEngineInputInfo(), () => new AnalyticsEngineInputInfo(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 2, false, (o) => ((EngineConfiguration)o).Any, (o, v) => ((EngineConfiguration)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, (n) => new global::System.Xml.XmlElement[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((EngineConfiguration)o).AnyAttr, (o, v) => ((EngineConfiguration)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }

    /// <summary>
    /// SOAP 1.2 envelope holding a Header and a Body, both in the soap-envelope namespace; unlike
    /// the ONVIF types here it has no element wildcard.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Envelope : SharpOnvifCommon.Xml.XmlContract {
        
        private Header headerField;
        
        private Body bodyField;
        
        /// <summary>
        /// Every attribute read on the envelope element is captured here, because ReadXmlAttribute
        /// returns true for each one.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Header Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Body Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Envelope"; } }

        protected override string XmlTypeNamespace { get { return "http://www.w3.org/2003/05/soap-envelope"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Header is written before Body, the order the SOAP 1.2 envelope requires.
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Header", this.headerField, "http://www.w3.org/2003/05/soap-envelope", "Header");
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Body", this.bodyField, "http://www.w3.org/2003/05/soap-envelope", "Body");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Only Header and Body in the soap-envelope namespace are stored. With no Any field, any
        /// other child, including a Header or Body in a different namespace, makes the method
        /// return false and is not kept on this object.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Header":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.headerField = reader.ReadElementObject<Header>(() => new Header());
                        return true;
                    }
                    break;
                case "Body":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.bodyField = reader.ReadElementObject<Body>(() => new Body());
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only the attribute array is trimmed because the envelope keeps no wildcard elements.
            reader.Trim(ref this.anyAttrField);
        }

        public static global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? (global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new Envelope();
        }

        /// <summary>
        /// Three descriptors: Header and Body with indexes 0 and 1, and the wildcard attribute
        /// array with index 0 like the other AnyAttr entries in this file.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Header", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Header), typeof(Header), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Header", "http://www.w3.org/2003/05/soap-envelope", 0, true, (o) => ((Envelope)o).Header, (o, v) => ((Envelope)o).Header = (Header)v, null, null, () => new Header(), () => new Header(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Body", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Body), typeof(Body), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Body", "http://www.w3.org/2003/05/soap-envelope", 1, false, (o) => ((Envelope)o).Body, (o, v) => ((Envelope)o).Body = (Body)v, null, null, () => new Body(), () => new Body(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((Envelope)o).AnyAttr, (o, v) => ((Envelope)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }

    /// <summary>
    /// Event service capability block: a service address, three boolean feature flags, and wildcard
    /// elements and attributes.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Service address, declared anyURI in the schema but stored and read here as plain text
        /// with no URI parsing.
        /// </summary>
        private string xAddrField;
        
        /// <summary>
        /// The bool fields have no absent state: a missing element leaves the value false, and
        /// WriteXmlContent always writes all three flags. For example, reading a block with only
        /// XAddr and WSPullPointSupport set to true yields WSSubscriptionPolicySupport false, and
        /// writing it back emits all three flags.
        /// </summary>
        private bool wSSubscriptionPolicySupportField;
        
        private bool wSPullPointSupportField;
        
        private bool wSPausableSubscriptionManagerInterfaceSupportField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool WSSubscriptionPolicySupport {
            get {
                return this.wSSubscriptionPolicySupportField;
            }
            set {
                this.wSSubscriptionPolicySupportField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool WSPullPointSupport {
            get {
                return this.wSPullPointSupportField;
            }
            set {
                this.wSPullPointSupportField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool WSPausableSubscriptionManagerInterfaceSupport {
            get {
                return this.wSPausableSubscriptionManagerInterfaceSupportField;
            }
            set {
                this.wSPausableSubscriptionManagerInterfaceSupportField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "EventCapabilities"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // XAddr is passed as raw text, while the flags below go through writer.ToXml to
            // produce their text form.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // writer.ToXml converts the bool to text; reader.ToBoolean does the reverse in
            // ReadXmlElement.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "WSSubscriptionPolicySupport", writer.ToXml(this.wSSubscriptionPolicySupportField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "WSPullPointSupport", writer.ToXml(this.wSPullPointSupportField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "WSPausableSubscriptionManagerInterfaceSupport", writer.ToXml(this.wSPausableSubscriptionManagerInterfaceSupportField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "XAddr":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The element text is stored as read, without conversion.
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "WSSubscriptionPolicySupport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // reader.ToBoolean turns the element text into the flag; the same
                        // conversion is used for all three flags.
                        this.wSSubscriptionPolicySupportField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "WSPullPointSupport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.wSPullPointSupportField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "WSPausableSubscriptionManagerInterfaceSupport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.wSPausableSubscriptionManagerInterfaceSupportField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Unmatched children, including any of these four names in another namespace, are kept
            // in Any and reported as handled. For example, an XAddr element in a vendor namespace
            // leaves XAddr unchanged and adds one entry to Any.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Both wildcard arrays built by Append are passed to Trim after the last child and
            // attribute.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? (global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new EventCapabilities();
        }

        /// <summary>
        /// Six descriptors in declaration order; the bool entries pass two lambdas returning false
        /// where the XAddr entry passes null.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("XAddr", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((EventCapabilities)o).XAddr, (o, v) => ((EventCapabilities)o).XAddr = (string)v, null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("WSSubscriptionPolicySupport", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "WSSubscriptionPolicySupport", "http://www.onvif.org/ver10/schema", 1, false, (o) => ((EventCapabilities)o).WSSubscriptionPolicySupport, (o, v) => ((EventCapabilities)o).WSSubscriptionPolicySupport = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("WSPullPointSupport", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "WSPullPointSupport", "http://www.onvif.org/ver10/schema", 2, false, (o) => ((EventCapabilities)o).WSPullPointSupport, (o, v) => ((EventCapabilities)o).WSPullPointSupport = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("WSPausableSubscriptionManagerInterfaceSupport", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "WSPausableSubscriptionManagerInterfaceSupport", "http://www.onvif.org/ver10/schema", 3, false, (o) => ((EventCapabilities)o).WSPausableSubscriptionManagerInterfaceSupport, (o, v) => ((EventCapabilities)o).WSPausableSubscriptionManagerInterfaceSupport = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 4, false, (o) => ((EventCapabilities)o).Any, (o, v) => ((EventCapabilities)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, (n) => new global::System.Xml.XmlElement[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((EventCapabilities)o).AnyAttr, (o, v) => ((EventCapabilities)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }

    /// <summary>
    /// Extends FilterType by adding only wildcard-attribute capture; child content and any
    /// attributes FilterType reads stay with the base class.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class EventFilter : FilterType {
        
        /// <summary>
        /// Holds only the attributes that FilterType's ReadXmlAttribute does not claim.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "EventFilter"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Base attributes are written first, then the captured extras.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // FilterType sees each attribute first; only those it returns false for reach AnyAttr,
            // so an attribute the base recognizes is not stored twice.
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // The base finishes its own read before this class trims its attribute array.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The new modifier hides FilterType.GetXmlMembers, so a call made through the FilterType
        /// name returns the base list without AnyAttr. This class caches its combined list in its
        /// own s_xmlMembers.
        /// </summary>
        public static new global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? (global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        /// <summary>
        /// Because this is an override, XmlMembers on an EventFilter returns the combined list even
        /// when the reference is typed as FilterType.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns EventFilter rather than FilterType, so a blank instance keeps wildcard attribute
        /// capture.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new EventFilter();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            var members = new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((EventFilter)o).AnyAttr, (o, v) => ((EventFilter)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n], null, null, null),
            };
            // Combine merges the FilterType descriptors with this class's single AnyAttr entry
            // into the list that GetXmlMembers caches.
            return SharpOnvifCommon.Xml.XmlMember.Combine(FilterType.GetXmlMembers(), members);
        }
    }
}
