/*
 * Maps a set of ONVIF schema types, covering message descriptions, metadata attributes and the
 * metadata configuration with its options, between objects and XML by hand. The
 * System.Xml.Serialization attributes describe the same layout. Each class overrides hooks
 * inherited from XmlContract: it names its XML type and namespace, writes its attributes and its
 * child elements, and on reading receives one attribute or element per call, claiming the names it
 * knows and keeping the rest in catch-all arrays. Optional value-type members are paired with a
 * Specified flag that gates writing and is set on reading. EndXmlRead passes each catch-all array
 * to reader.Trim once reading is over, and MetadataConfiguration chains every hook to its
 * ConfigurationEntity base.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    /// <summary>
    /// XmlInclude registers ConfigDescriptionMessages with XmlSerializer, so that type can be
    /// serialized wherever a MessageDescription is declared; the hand-written read path below
    /// always builds plain MessageDescription children through its own factories.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(ConfigDescriptionMessages))]
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MessageDescription : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds the Source item list; it is written as a Source element and filled from one when
        /// reading.
        /// </summary>
        private ItemListDescription sourceField;
        
        /// <summary>
        /// Holds the Key item list; it is handled like Source, with its own element name.
        /// </summary>
        private ItemListDescription keyField;
        
        /// <summary>
        /// Holds the Data item list, handled the same way as Source and Key.
        /// </summary>
        private ItemListDescription dataField;
        
        private MessageDescriptionExtension extensionField;
        
        /// <summary>
        /// This value only reaches the XML when isPropertyFieldSpecified is true, so a false here
        /// with the flag unset is different from an explicit IsProperty="false".
        /// </summary>
        private bool isPropertyField;
        
        /// <summary>
        /// Gates the IsProperty attribute on output and is set to true whenever the attribute is
        /// read; setting IsProperty alone does not set it.
        /// </summary>
        private bool isPropertyFieldSpecified;
        
        /// <summary>
        /// Collects every attribute that ReadXmlAttribute does not claim, so unknown attributes
        /// survive a read-then-write round trip.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Order 0 to 3 on these elements match the sequence WriteXmlContent emits, Source, Key,
        /// Data, Extension; keep the two in step when adding members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ItemListDescription Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ItemListDescription Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ItemListDescription Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MessageDescriptionExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// Example: IsProperty = true with IsPropertySpecified = false emits no attribute at all,
        /// because WriteXmlAttributes tests only the flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsProperty {
            get {
                return this.isPropertyField;
            }
            set {
                this.isPropertyField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML; it exists only to say whether IsProperty
        /// should be written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPropertySpecified {
            get {
                return this.isPropertyFieldSpecified;
            }
            set {
                this.isPropertyFieldSpecified = value;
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
        
        /// <summary>
        /// Reports the schema type name, which the XmlContract base uses together with
        /// XmlTypeNamespace.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "MessageDescription";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Writes IsProperty as an unqualified attribute (null namespace) and then writes back
        /// every attribute collected in AnyAttr.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Skipping on an unset flag is what makes IsProperty optional; without this test a
            // default false would be written for every description.
            if (this.isPropertyFieldSpecified) {
                // writer.ToXml converts the bool to its XML text form before it is written as the
                // attribute value.
                writer.WriteAttributeString(null, "IsProperty", writer.ToXml(this.isPropertyField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Emits the four child elements in schema order, passing each element's own name plus the
        /// ItemListDescription or MessageDescriptionExtension type name and namespace to
        /// WriteElement.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Key", this.keyField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Data", this.dataField, "http://www.onvif.org/ver10/schema", "ItemListDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MessageDescriptionExtension");
        }
        
        /// <summary>
        /// Receives one attribute per call; IsProperty counts only when it carries no namespace,
        /// and everything else, including a namespaced IsProperty, goes to anyAttrField, so the
        /// method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "IsProperty") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                // Parses the attribute text with reader.ToBoolean and marks the value as
                // specified, so a later write reproduces the attribute.
                this.isPropertyField = reader.ToBoolean(reader.AttributeValue);
                this.isPropertyFieldSpecified = true;
                return true;
            }
            // The array is passed by ref so Append can replace it with a longer one holding the
            // new attribute.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Matches child elements on both local name and the ONVIF schema namespace; a Source
        /// element from another namespace does not match.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "Source") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // ReadElementObject gets a factory rather than an instance, so an object is built
                // only when the element is actually present.
                this.sourceField = reader.ReadElementObject(() => {
                        return new ItemListDescription();
                    });
                return true;
            }
            if (((reader.LocalName == "Key") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.keyField = reader.ReadElementObject(() => {
                        return new ItemListDescription();
                    });
                return true;
            }
            if (((reader.LocalName == "Data") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.dataField = reader.ReadElementObject(() => {
                        return new ItemListDescription();
                    });
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.extensionField = reader.ReadElementObject(() => {
                        return new MessageDescriptionExtension();
                    });
                return true;
            }
            // Unlike the classes with an Any array, this type has no place to keep unknown
            // elements, so it reports false and leaves the element to the caller.
            return false;
        }
        
        /// <summary>
        /// Runs once after all attributes and elements have been handed over; it only touches the
        /// attribute array, the one collection this class grows.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Extension point of MessageDescription that carries no known members: every child element is
    /// kept raw in Any.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MessageDescriptionExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Grows by one per child element while reading and is written back unchanged by WriteAny.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "MessageDescriptionExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// The only content is the raw element list, so an empty or null Any leaves the element
        /// with whatever WriteAny produces for it.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Accepts every child element regardless of name or namespace and always returns true, so
        /// nothing inside an extension is ever rejected.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Hands the array built up by Append to reader.Trim after the last element.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// Same raw-element container as MessageDescriptionExtension, under the MessageExtension type
    /// name.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MessageExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "MessageExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Every child element is appended to anyField; this type never returns false.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// Describes what a metadata stream can carry: three required booleans as elements, a PtzSpaces
    /// list as an attribute and open arrays for extra elements and attributes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataAttributes : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// This and the next two flags have no Specified partner, so they are always written, and a
        /// default false appears in the XML as false.
        /// </summary>
        private bool canContainPTZField;
        
        private bool canContainAnalyticsField;

        private bool canContainNotificationsField;
        
        /// <summary>
        /// Catches every child element not matched by name, whatever its namespace; the Namespace
        /// on the XmlAnyElement attribute does not filter the hand-written read path.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Held as separate strings but carried in XML as one attribute; JoinList and SplitList
        /// convert between the two forms.
        /// </summary>
        private string[] ptzSpacesField;
        
        /// <summary>
        /// Keeps attributes other than an unqualified PtzSpaces.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanContainPTZ {
            get {
                return this.canContainPTZField;
            }
            set {
                this.canContainPTZField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool CanContainAnalytics {
            get {
                return this.canContainAnalyticsField;
            }
            set {
                this.canContainAnalyticsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool CanContainNotifications {
            get {
                return this.canContainNotificationsField;
            }
            set {
                this.canContainNotificationsField = value;
            }
        }
        
        /// <summary>
        /// Order 3 puts unknown elements after the three booleans, matching where WriteAny is
        /// called in WriteXmlContent.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] PtzSpaces {
            get {
                return this.ptzSpacesField;
            }
            set {
                this.ptzSpacesField = value;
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
        
        protected override string XmlTypeName {
            get {
                return "MetadataAttributes";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// PtzSpaces is written without a presence check, so how a null or empty list comes out
        /// depends on JoinList and WriteAttributeString.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Example: a PtzSpaces array of two space names becomes one attribute value produced
            // by JoinList, and reading it back goes through SplitList.
            writer.WriteAttributeString(null, "PtzSpaces", writer.JoinList(this.ptzSpacesField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The boolean elements are written in schema order before the raw extra elements, matching
        /// Order 0 to 3.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // WriteElementString is used here because these are simple text values; complex
            // members elsewhere go through WriteElement with a type name.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CanContainPTZ", writer.ToXml(this.canContainPTZField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CanContainAnalytics", writer.ToXml(this.canContainAnalyticsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CanContainNotifications", writer.ToXml(this.canContainNotificationsField));
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// A PtzSpaces attribute with any namespace is not matched and ends up in anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "PtzSpaces") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                // A repeated PtzSpaces attribute replaces the earlier list rather than merging
                // with it.
                this.ptzSpacesField = reader.SplitList(reader.AttributeValue);
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Each boolean element is parsed with reader.ToBoolean from its text; a repeated element
        /// overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "CanContainPTZ") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.canContainPTZField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "CanContainAnalytics") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.canContainAnalyticsField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "CanContainNotifications") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.canContainNotificationsField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            // Any element whose name or namespace did not match the three booleans lands here, so
            // the method never rejects an element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Both catch-all arrays are handed to Trim because both can grow during the read.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// The metadata stream configuration; it extends ConfigurationEntity and calls the base for
    /// every write and read hook, so base members are handled alongside the ones here.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfiguration : ConfigurationEntity {
        
        /// <summary>
        /// Complex child written as PTZStatus with XML type PTZFilter; null handling is left to
        /// WriteElement.
        /// </summary>
        private PTZFilter pTZStatusField;
        
        private EventSubscription eventsField;
        
        /// <summary>
        /// Optional element: written only when analyticsFieldSpecified is true, and that flag is
        /// set when the element is read.
        /// </summary>
        private bool analyticsField;
        
        private bool analyticsFieldSpecified;
        
        private MulticastConfiguration multicastField;
        
        /// <summary>
        /// Kept as the raw text of an xs:duration (DataType="duration"); it is read with
        /// ReadElementText and written back without parsing or checking.
        /// </summary>
        private string sessionTimeoutField;
        
        /// <summary>
        /// Unknown child elements sit between SessionTimeout and AnalyticsEngineConfiguration in
        /// the schema sequence (Order 5), and WriteXmlContent writes them at that same point.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private AnalyticsEngineConfiguration analyticsEngineConfigurationField;
        
        private SensorDataFilter sensorDataField;
        
        private MetadataConfigurationExtension extensionField;
        
        /// <summary>
        /// Free text attribute with no presence flag; it is written on every call whatever its
        /// value.
        /// </summary>
        private string compressionTypeField;
        
        /// <summary>
        /// This and ShapePolygon are optional attributes guarded by their own Specified flags, the
        /// same pattern as Analytics.
        /// </summary>
        private bool geoLocationField;
        
        private bool geoLocationFieldSpecified;
        
        private bool shapePolygonField;
        
        private bool shapePolygonFieldSpecified;
        
        /// <summary>
        /// Free text attribute written without a presence check, like CompressionType.
        /// </summary>
        private string secureStreamingProtocolAlgorithmField;
        
        /// <summary>
        /// Holds attributes that neither this class nor ConfigurationEntity claims.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PTZFilter PTZStatus {
            get {
                return this.pTZStatusField;
            }
            set {
                this.pTZStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EventSubscription Events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool Analytics {
            get {
                return this.analyticsField;
            }
            set {
                this.analyticsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnalyticsSpecified {
            get {
                return this.analyticsFieldSpecified;
            }
            set {
                this.analyticsFieldSpecified = value;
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
        /// The XmlSerializer attribute marks the type as xs:duration, but the hand-written path
        /// treats it as a plain string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4, DataType="duration")]
        public string SessionTimeout {
            get {
                return this.sessionTimeoutField;
            }
            set {
                this.sessionTimeoutField = value;
            }
        }
        
        /// <summary>
        /// Order 5 places these raw elements in the middle of the sequence; moving the WriteAny
        /// call would change where they appear.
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AnalyticsEngineConfiguration AnalyticsEngineConfiguration {
            get {
                return this.analyticsEngineConfigurationField;
            }
            set {
                this.analyticsEngineConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public SensorDataFilter SensorData {
            get {
                return this.sensorDataField;
            }
            set {
                this.sensorDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public MetadataConfigurationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// A string attribute; the class does not check its value against any set of compression
        /// names.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompressionType {
            get {
                return this.compressionTypeField;
            }
            set {
                this.compressionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GeoLocation {
            get {
                return this.geoLocationField;
            }
            set {
                this.geoLocationField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML; WriteXmlAttributes reads it to decide whether
        /// GeoLocation is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeoLocationSpecified {
            get {
                return this.geoLocationFieldSpecified;
            }
            set {
                this.geoLocationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShapePolygon {
            get {
                return this.shapePolygonField;
            }
            set {
                this.shapePolygonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapePolygonSpecified {
            get {
                return this.shapePolygonFieldSpecified;
            }
            set {
                this.shapePolygonFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "MetadataConfiguration";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Calls the base first so the ConfigurationEntity attributes are written before this
        /// class's own, and AnyAttr last.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            writer.WriteAttributeString(null, "CompressionType", this.compressionTypeField);
            // GeoLocation and ShapePolygon are written only when flagged, so a default false stays
            // out of the XML unless explicitly marked.
            if (this.geoLocationFieldSpecified) {
                writer.WriteAttributeString(null, "GeoLocation", writer.ToXml(this.geoLocationField));
            }
            if (this.shapePolygonFieldSpecified) {
                writer.WriteAttributeString(null, "ShapePolygon", writer.ToXml(this.shapePolygonField));
            }
            // Written with no presence check, as with CompressionType.
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", this.secureStreamingProtocolAlgorithmField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The base content goes first, then the members here in their Order 0 to 8 sequence; a
        /// reordering would break the schema sequence.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZStatus", this.pTZStatusField, "http://www.onvif.org/ver10/schema", "PTZFilter");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Events", this.eventsField, "http://www.onvif.org/ver10/schema", "EventSubscription");
            // Analytics follows the Specified pattern: a false with the flag unset writes nothing,
            // while a flagged false writes an Analytics element with false.
            if (this.analyticsFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Analytics", writer.ToXml(this.analyticsField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            // The stored duration text goes out as is, so whatever string was read or set is what
            // is written.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", this.sessionTimeoutField);
            // Unknown elements are written back at their schema position, after SessionTimeout and
            // before AnalyticsEngineConfiguration.
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration", this.analyticsEngineConfigurationField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SensorData", this.sensorDataField, "http://www.onvif.org/ver10/schema", "SensorDataFilter");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MetadataConfigurationExtension");
        }
        
        /// <summary>
        /// Tries this class's four attributes first, then the base, and only attributes the base
        /// also rejects go into anyAttrField; the method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only unqualified attributes match; a namespaced CompressionType falls through to the
            // base and then to anyAttrField.
            if (((reader.LocalName == "CompressionType") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.compressionTypeField = reader.AttributeValue;
                return true;
            }
            if (((reader.LocalName == "GeoLocation") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.geoLocationField = reader.ToBoolean(reader.AttributeValue);
                this.geoLocationFieldSpecified = true;
                return true;
            }
            if (((reader.LocalName == "ShapePolygon") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.shapePolygonField = reader.ToBoolean(reader.AttributeValue);
                this.shapePolygonFieldSpecified = true;
                return true;
            }
            if (((reader.LocalName == "SecureStreamingProtocolAlgorithm") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                return true;
            }
            // Names matched above are never offered to the base, so if the base knew one of them,
            // this class's handler would take it.
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            // Reached only when both this class and ConfigurationEntity decline the attribute.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Own elements are matched first on name and schema namespace, the base gets the rest, and
        /// whatever the base declines is appended to anyField, so this method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "PTZStatus") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.pTZStatusField = reader.ReadElementObject(() => {
                        return new PTZFilter();
                    });
                return true;
            }
            if (((reader.LocalName == "Events") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.eventsField = reader.ReadElementObject(() => {
                        return new EventSubscription();
                    });
                return true;
            }
            // Besides parsing the value, sets the Specified flag so a round trip writes the
            // element back.
            if (((reader.LocalName == "Analytics") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.analyticsField = reader.ToBoolean(reader.ReadElementText());
                this.analyticsFieldSpecified = true;
                return true;
            }
            if (((reader.LocalName == "Multicast") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.multicastField = reader.ReadElementObject(() => {
                        return new MulticastConfiguration();
                    });
                return true;
            }
            // Reads the text only; no duration parsing happens, so any text is accepted.
            if (((reader.LocalName == "SessionTimeout") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.sessionTimeoutField = reader.ReadElementText();
                return true;
            }
            if (((reader.LocalName == "AnalyticsEngineConfiguration") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.analyticsEngineConfigurationField = reader.ReadElementObject(() => {
                        return new AnalyticsEngineConfiguration();
                    });
                return true;
            }
            if (((reader.LocalName == "SensorData") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.sensorDataField = reader.ReadElementObject(() => {
                        return new SensorDataFilter();
                    });
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.extensionField = reader.ReadElementObject(() => {
                        return new MetadataConfigurationExtension();
                    });
                return true;
            }
            // The base is consulted after every local name has been tried, so local names take
            // precedence in the dispatch.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            // Elements no handler claimed are kept raw, which is why the method never returns
            // false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// The base finishes its own read first, then both local catch-all arrays are handed to
        /// Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Open extension holding only raw elements; every child element is kept and none is rejected.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// The Namespace on the attribute does not filter the hand-written ReadXmlElement below,
        /// which accepts any element.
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
        
        protected override string XmlTypeName {
            get {
                return "MetadataConfigurationExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Every child element is appended whatever its name, and the method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// Describes which metadata configuration options a device supports: two filter option
    /// elements, an open element list, an extension and four kinds of attributes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationOptions : SharpOnvifCommon.Xml.XmlContract {
        
        private PTZStatusFilterOptions pTZStatusFilterOptionsField;
        
        private SensorDataFilterOptions sensorDataFilterOptionsField;
        
        private System.Xml.XmlElement[] anyField;
        
        private MetadataConfigurationOptionsExtension extensionField;
        
        /// <summary>
        /// Optional attribute guarded by geoLocationFieldSpecified, following the same flag pattern
        /// as the other optional values here.
        /// </summary>
        private bool geoLocationField;
        
        private bool geoLocationFieldSpecified;
        
        /// <summary>
        /// Optional integer attribute; with maxContentFilterSizeFieldSpecified unset, a default 0
        /// is not written.
        /// </summary>
        private int maxContentFilterSizeField;
        
        private bool maxContentFilterSizeFieldSpecified;
        
        /// <summary>
        /// Held as separate strings and carried as one list-valued attribute through JoinList and
        /// SplitList.
        /// </summary>
        private string[] secureStreamingProtocolAlgorithmsField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PTZStatusFilterOptions PTZStatusFilterOptions {
            get {
                return this.pTZStatusFilterOptionsField;
            }
            set {
                this.pTZStatusFilterOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SensorDataFilterOptions SensorDataFilterOptions {
            get {
                return this.sensorDataFilterOptionsField;
            }
            set {
                this.sensorDataFilterOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MetadataConfigurationOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GeoLocation {
            get {
                return this.geoLocationField;
            }
            set {
                this.geoLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeoLocationSpecified {
            get {
                return this.geoLocationFieldSpecified;
            }
            set {
                this.geoLocationFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Example: MaxContentFilterSize = 4096 with MaxContentFilterSizeSpecified = true writes
        /// the attribute using writer.ToXml, while leaving the flag false omits it even though 4096
        /// is stored.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxContentFilterSize {
            get {
                return this.maxContentFilterSizeField;
            }
            set {
                this.maxContentFilterSizeField = value;
            }
        }
        
        /// <summary>
        /// Set to true by ReadXmlAttribute when the attribute is present, so a value read from XML
        /// is written back.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxContentFilterSizeSpecified {
            get {
                return this.maxContentFilterSizeFieldSpecified;
            }
            set {
                this.maxContentFilterSizeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// This class does not limit how many entries the list holds or what they contain.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] SecureStreamingProtocolAlgorithms {
            get {
                return this.secureStreamingProtocolAlgorithmsField;
            }
            set {
                this.secureStreamingProtocolAlgorithmsField = value;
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
        
        protected override string XmlTypeName {
            get {
                return "MetadataConfigurationOptions";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Both scalar attributes are guarded by their flags; the algorithm list and the collected
        /// attributes are written without a check.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            if (this.geoLocationFieldSpecified) {
                writer.WriteAttributeString(null, "GeoLocation", writer.ToXml(this.geoLocationField));
            }
            // writer.ToXml turns the int into its XML text form.
            if (this.maxContentFilterSizeFieldSpecified) {
                writer.WriteAttributeString(null, "MaxContentFilterSize", writer.ToXml(this.maxContentFilterSizeField));
            }
            // Whether an empty or null list produces an attribute depends on JoinList and
            // WriteAttributeString.
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithms", writer.JoinList(this.secureStreamingProtocolAlgorithmsField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes the two filter option elements, the raw elements and the extension in Order 0 to
        /// 3.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZStatusFilterOptions", this.pTZStatusFilterOptionsField, "http://www.onvif.org/ver10/schema", "PTZStatusFilterOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SensorDataFilterOptions", this.sensorDataFilterOptionsField, "http://www.onvif.org/ver10/schema", "SensorDataFilterOptions");
            // Raw elements come before Extension, matching Order 2 and 3.
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MetadataConfigurationOptionsExtension");
        }
        
        /// <summary>
        /// Claims three unqualified attributes and puts everything else into anyAttrField, so it
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "GeoLocation") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.geoLocationField = reader.ToBoolean(reader.AttributeValue);
                this.geoLocationFieldSpecified = true;
                return true;
            }
            // ToInt32 converts the text to an int; what happens on text that is not a valid Int32
            // is left to the reader.
            if (((reader.LocalName == "MaxContentFilterSize") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.maxContentFilterSizeField = reader.ToInt32(reader.AttributeValue);
                this.maxContentFilterSizeFieldSpecified = true;
                return true;
            }
            // A repeated attribute replaces the earlier list instead of merging with it.
            if (((reader.LocalName == "SecureStreamingProtocolAlgorithms") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                return true;
            }
            // Attributes with any other name, or a known name in a namespace, are kept here.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Matches the three known children by name and schema namespace; anything else is appended
        /// raw to anyField, so the method never rejects an element.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "PTZStatusFilterOptions") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.pTZStatusFilterOptionsField = reader.ReadElementObject(() => {
                        return new PTZStatusFilterOptions();
                    });
                return true;
            }
            if (((reader.LocalName == "SensorDataFilterOptions") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.sensorDataFilterOptionsField = reader.ReadElementObject(() => {
                        return new SensorDataFilterOptions();
                    });
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.extensionField = reader.ReadElementObject(() => {
                        return new MetadataConfigurationOptionsExtension();
                    });
                return true;
            }
            // Catches all unmatched elements regardless of namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Both arrays grown during the read are handed to Trim after the last attribute and
        /// element.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
