/*
 * Maps a set of ONVIF schema types to and from XML by hand. Each class keeps its data in private
 * fields behind plain properties and overrides XmlContract hooks: two name its XML type and
 * namespace, others write its attributes and child elements, and others read them back one item at
 * a time. ReadXmlAttribute and ReadXmlElement each receive one item from the reader, match it by
 * local name and namespace URI, and store it. Repeated items are grown with reader.Append and
 * passed to reader.Trim in EndXmlRead. Unmatched items go to the Any or AnyAttr arrays where a
 * class has them, and those arrays are written back after the named members. The
 * System.Xml.Serialization attributes state the same names and order as the hand-written methods,
 * so a change on one side needs the same change on the other.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SecurityCapabilitiesExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Backs the "TLS1.0" element. A dot cannot appear in a C# identifier, so the property is
        /// TLS10, while the XmlElement attribute and the read and write code use the literal name
        /// with the dot.
        /// </summary>
        private bool tLS10Field;
        
        /// <summary>
        /// Optional nested extension that stays null until an Extension element in the ONVIF schema
        /// namespace is read or the property is set.
        /// </summary>
        private SecurityCapabilitiesExtension2 extensionField;

        [System.Xml.Serialization.XmlElement("TLS1.0", Order=0)]
        public bool TLS10 {
            get {
                return this.tLS10Field;
            }
            set {
                this.tLS10Field = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public SecurityCapabilitiesExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// XmlTypeName and XmlTypeNamespace together form the qualified schema type of this class.
        /// Parent classes pass the same pair as the last two WriteElement arguments when they write
        /// a member of this type.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "SecurityCapabilitiesExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes TLS1.0 before Extension, matching Order 0 and 1. The bool is a value type and is
        /// written on every call, so a document read without TLS1.0 is written back with the
        /// field's default false.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TLS1.0", writer.ToXml(this.tLS10Field));
            // The last two arguments name the child's schema type, the same pair that
            // SecurityCapabilitiesExtension2 returns from its XmlTypeName and XmlTypeNamespace
            // overrides.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SecurityCapabilitiesExtension2");
        }

        /// <summary>
        /// Handles one child element per call. A known name in a namespace other than the ONVIF
        /// schema one breaks out of the switch. This class has no Any array, so such elements and
        /// all unknown names are reported as not consumed by returning false, and nothing is stored
        /// for them.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "TLS1.0":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // ReadElementText gives the element text and ToBoolean converts it. A second
                    // TLS1.0 element overwrites the first value rather than adding to it.
                    this.tLS10Field = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The factory lambda gives ReadElementObject a new
                    // SecurityCapabilitiesExtension2 to build its result from. A repeated
                    // Extension element replaces the earlier object.
                    this.extensionField = reader.ReadElementObject<SecurityCapabilitiesExtension2>(() => {return new SecurityCapabilitiesExtension2();});
                    return true;
            }
            return false;
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SecurityCapabilitiesExtension2 : SharpOnvifCommon.Xml.XmlContract {
        
        private bool dot1XField;
        
        /// <summary>
        /// Holds one entry per SupportedEAPMethod element, in document order. It is null until an
        /// entry is appended or the property is set, and the write loop skips a null array.
        /// </summary>
        private int[] supportedEAPMethodField;
        
        private bool remoteUserHandlingField;
        
        /// <summary>
        /// Collects every child element that ReadXmlElement does not match by name and namespace,
        /// so unknown content survives a read and write round trip.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public bool Dot1X {
            get {
                return this.dot1XField;
            }
            set {
                this.dot1XField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("SupportedEAPMethod", Order=1)]
        public int[] SupportedEAPMethod {
            get {
                return this.supportedEAPMethodField;
            }
            set {
                this.supportedEAPMethodField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public bool RemoteUserHandling {
            get {
                return this.remoteUserHandlingField;
            }
            set {
                this.remoteUserHandlingField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=3)]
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
                return "SecurityCapabilitiesExtension2";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes Dot1X, each SupportedEAPMethod, RemoteUserHandling and then the Any elements, in
        /// the order of Order values 0 to 3. Both bools are written on every call, whether or not
        /// they were read.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot1X", writer.ToXml(this.dot1XField));
            // A null array and an empty array both produce no SupportedEAPMethod elements, so the
            // two cannot be told apart after a round trip.
            if ((this.supportedEAPMethodField != null)) {
                for (int i = 0; (i < this.supportedEAPMethodField.Length); i = (i + 1)) {
                    // Each int becomes its own sibling element. For the array {4, 13}, two
                    // SupportedEAPMethod elements are written, 4 first and then 13.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedEAPMethod", writer.ToXml(this.supportedEAPMethodField[i]));
                }
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RemoteUserHandling", writer.ToXml(this.remoteUserHandlingField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Unlike SecurityCapabilitiesExtension, every element is consumed. A known name in the
        /// right namespace fills its field. Anything else goes to the Any array, including a Dot1X
        /// element in another namespace, so this method returns true on every path.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Dot1X":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.dot1XField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "SupportedEAPMethod":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Each SupportedEAPMethod element appends one converted int. Three such
                    // elements leave three entries in the order they appeared, even if other
                    // elements sit between them.
                    reader.Append(ref this.supportedEAPMethodField, reader.ToInt32(reader.ReadElementText()));
                    return true;
                case "RemoteUserHandling":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.remoteUserHandlingField = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }
            // Reached both by unknown names and by known names whose namespace check broke out of
            // the switch.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the two arrays that Append grew during reading to Trim. The bool fields are set
        /// directly and need no end step.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.supportedEAPMethodField);
            reader.Trim(ref this.anyField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SensorData : SharpOnvifCommon.Xml.XmlContract {
        
        private string typeField;
        
        /// <summary>
        /// Read with ToSingle and written with ToXml. If Value is missing from the input, it keeps
        /// the float default 0 and is still written as a Value element.
        /// </summary>
        private float valueField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Mapped to an attribute rather than an element. If the attribute is absent, the field
        /// keeps default(DateTime), and WriteXmlAttributes still writes it on every call.
        /// </summary>
        private System.DateTime utcTimeField;
        
        private string sensorIDField;
        
        /// <summary>
        /// Receives every attribute except UtcTime and SensorID in no namespace, so an attribute
        /// with either name but a namespace prefix lands here.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElement(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public System.DateTime UtcTime {
            get {
                return this.utcTimeField;
            }
            set {
                this.utcTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string SensorID {
            get {
                return this.sensorIDField;
            }
            set {
                this.sensorIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttribute()]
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
                return "SensorData";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes UtcTime and SensorID with a null namespace, matching the read side, which accepts
        /// them only when their namespace URI is null or empty. The extra attributes follow.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAttributeString(null, "UtcTime", writer.ToXml(this.utcTimeField));
            writer.WriteAttributeString(null, "SensorID", this.sensorIDField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Value", writer.ToXml(this.valueField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is consumed. The two named ones fill their fields only when unqualified.
        /// A qualified attribute with the same local name breaks out and is kept in AnyAttr, as is
        /// any other attribute, so this method returns true on every path.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "UtcTime":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // ToDateTime converts the raw attribute text. A repeated or later UtcTime
                        // attribute overwrites the field.
                        this.utcTimeField = reader.ToDateTime(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "SensorID":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.sensorIDField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Type and Value in the ONVIF schema namespace fill their fields. Every other element,
        /// including Type or Value in another namespace, is appended to Any, so no element is
        /// rejected.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Type":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Type is kept as raw text with no conversion. Only Value goes through a
                    // numeric conversion.
                    this.typeField = reader.ReadElementText();
                    return true;
                case "Value":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.valueField = reader.ToSingle(reader.ReadElementText());
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the element and attribute wildcard arrays that Append grew. The scalar fields and
        /// the two named attributes are assigned directly.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SensorDataFilter : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// One entry per SensorID element. These are plain strings read with ReadElementText, so
        /// the order matches the input.
        /// </summary>
        private string[] sensorIDField;
        
        /// <summary>
        /// One entry per Type element, kept apart from sensorIDField even though both hold strings.
        /// </summary>
        private string[] typeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement("SensorID", Order=0)]
        public string[] SensorID {
            get {
                return this.sensorIDField;
            }
            set {
                this.sensorIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Type", Order=1)]
        public string[] Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElement(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttribute()]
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
                return "SensorDataFilter";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes all SensorID elements first, then all Type elements, then Any. Reading SensorID
        /// a, Type t, SensorID b gives sensorID {a, b} and type {t}. That is written back as a, b,
        /// t, so interleaved input is regrouped.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            if ((this.sensorIDField != null)) {
                for (int i = 0; (i < this.sensorIDField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SensorID", this.sensorIDField[i]);
                }
            }
            if ((this.typeField != null)) {
                for (int i = 0; (i < this.typeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField[i]);
                }
            }
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// The class has no named attributes, so every attribute is appended to AnyAttr and the
        /// method returns true on every call.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A SensorID or Type element in a foreign namespace is not added to the string arrays. It
        /// falls through to Any as a whole element, and WriteAny emits it after the named elements.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "SensorID":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.sensorIDField, reader.ReadElementText());
                    return true;
                case "Type":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.typeField, reader.ReadElementText());
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes all four arrays to Trim, since each can be grown by Append during reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.sensorIDField);
            reader.Trim(ref this.typeField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SensorDataFilterOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Both flags default to false and are written on every call, so a document that omitted
        /// either flag is written back with that flag set to false.
        /// </summary>
        private bool sensorIDFilterSupportedField;
        
        private bool typeFilterSupportedField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public bool SensorIDFilterSupported {
            get {
                return this.sensorIDFilterSupportedField;
            }
            set {
                this.sensorIDFilterSupportedField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public bool TypeFilterSupported {
            get {
                return this.typeFilterSupportedField;
            }
            set {
                this.typeFilterSupportedField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElement(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttribute()]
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
                return "SensorDataFilterOptions";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The two flags are written in Order 0 and 1, then Any. Unknown elements collected during
        /// reading are emitted after the flags, whatever their position in the input.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SensorIDFilterSupported", writer.ToXml(this.sensorIDFilterSupportedField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TypeFilterSupported", writer.ToXml(this.typeFilterSupportedField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches the two flag names in the ONVIF schema namespace and converts their text with
        /// ToBoolean. Everything else is appended to Any, so this method returns true on every
        /// path.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "SensorIDFilterSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.sensorIDFilterSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "TypeFilterSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.typeFilterSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ShapeDescriptor : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// A single nested Rectangle, replaced rather than accumulated if BoundingBox appears more
        /// than once.
        /// </summary>
        private Rectangle boundingBoxField;
        
        private Vector centerOfGravityField;
        
        /// <summary>
        /// One Polygon object per Polygon element, in read order. It is the only named repeated
        /// member of this class.
        /// </summary>
        private Polygon[] polygonField;
        
        private ShapeDescriptorExtension extensionField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public Rectangle BoundingBox {
            get {
                return this.boundingBoxField;
            }
            set {
                this.boundingBoxField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public Vector CenterOfGravity {
            get {
                return this.centerOfGravityField;
            }
            set {
                this.centerOfGravityField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Polygon", Order=2)]
        public Polygon[] Polygon {
            get {
                return this.polygonField;
            }
            set {
                this.polygonField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=3)]
        public ShapeDescriptorExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElement(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttribute()]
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
                return "ShapeDescriptor";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes BoundingBox, CenterOfGravity, each Polygon, Extension and then Any, following
        /// Order 0 to 4. Each nested object carries its own schema type pair, and the element name
        /// and type name coincide only for Polygon.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BoundingBox", this.boundingBoxField, "http://www.onvif.org/ver10/schema", "Rectangle");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "CenterOfGravity", this.centerOfGravityField, "http://www.onvif.org/ver10/schema", "Vector");
            // A null Polygon array writes no Polygon elements, and the loop then moves on to
            // Extension.
            if ((this.polygonField != null)) {
                for (int i = 0; (i < this.polygonField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Polygon", this.polygonField[i], "http://www.onvif.org/ver10/schema", "Polygon");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ShapeDescriptorExtension");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each nested element is built through ReadElementObject with a factory for its type. A
        /// known name in a foreign namespace breaks out and is stored whole in Any instead of being
        /// parsed as that type.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "BoundingBox":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.boundingBoxField = reader.ReadElementObject<Rectangle>(() => {return new Rectangle();});
                    return true;
                case "CenterOfGravity":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.centerOfGravityField = reader.ReadElementObject<Vector>(() => {return new Vector();});
                    return true;
                case "Polygon":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Each Polygon element yields one new Polygon, appended at the end. Two
                    // Polygon elements therefore give a two-entry array in document order.
                    reader.Append(ref this.polygonField, reader.ReadElementObject<Polygon>(() => {return new Polygon();}));
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.extensionField = reader.ReadElementObject<ShapeDescriptorExtension>(() => {return new ShapeDescriptorExtension();});
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the Polygon, Any and AnyAttr arrays to Trim. The single nested objects are
        /// assigned directly.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.polygonField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ShapeDescriptorExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds every child element, because the class has no named members.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElement(Order=0)]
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
                return "ShapeDescriptorExtension";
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
        /// Every child element in any namespace is appended, so this method returns true on every
        /// call. The content is kept for WriteAny to write back unchanged.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public partial class Shoes : SharpOnvifCommon.Xml.XmlContract {
        
        private string categoryField;
        
        /// <summary>
        /// Typed as ColorDescriptor, whose schema type lives in the ver10 schema namespace rather
        /// than this class's humanbody namespace.
        /// </summary>
        private ColorDescriptor colorField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElement(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttribute()]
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
                return "Shoes";
            }
        }

        /// <summary>
        /// The type belongs to the humanbody analytics namespace, unlike the schema-namespace
        /// classes around it. Its own child elements are read and written in that namespace.
        /// </summary>
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
            // The element name is qualified with the humanbody namespace, while the type pair
            // names ColorDescriptor in the ver10 schema namespace. The two pairs differ here and
            // must be edited separately.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Category and Color match only in the humanbody namespace. A Category or Color element in
        /// the ver10 schema namespace is therefore not parsed and goes to Any as a whole element.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Category":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")) {
                        break;
                    }
                    this.categoryField = reader.ReadElementText();
                    return true;
                case "Color":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")) {
                        break;
                    }
                    this.colorField = reader.ReadElementObject<ColorDescriptor>(() => {return new ColorDescriptor();});
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the wildcard arrays to Trim. Category and Color are single values assigned
        /// directly.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SourceIdentification : SharpOnvifCommon.Xml.XmlContract {
        
        private string nameField;
        
        /// <summary>
        /// One entry per Token element, appended in read order and written back as sibling Token
        /// elements between Name and Extension.
        /// </summary>
        private string[] tokenField;
        
        private SourceIdentificationExtension extensionField;
        
        /// <summary>
        /// Only attributes have a wildcard here. Unknown child elements have no field to be kept
        /// in.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Token", Order=1)]
        public string[] Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public SourceIdentificationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttribute()]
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
                return "SourceIdentification";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes Name, each Token and then Extension. There is no WriteAny call because the class
        /// has no element wildcard.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            if ((this.tokenField != null)) {
                for (int i = 0; (i < this.tokenField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField[i]);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SourceIdentificationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Unknown elements and known names in another namespace return false and store nothing, so
        /// they are not kept for writing back, unlike in the classes that have an Any array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Name":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.nameField = reader.ReadElementText();
                    return true;
                case "Token":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // A Token element adds one string. Reading three Token elements gives a
                    // three-entry array, even if Name or Extension appears between them.
                    reader.Append(ref this.tokenField, reader.ReadElementText());
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.extensionField = reader.ReadElementObject<SourceIdentificationExtension>(() => {return new SourceIdentificationExtension();});
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the Token and AnyAttr arrays to Trim, the only fields that Append grows here.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.tokenField);
            reader.Trim(ref this.anyAttrField);
        }
    }




    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SourceIdentificationExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Receives every child element, because the class has no named members.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElement(Order=0)]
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
                return "SourceIdentificationExtension";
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
        /// Appends each child element whatever its name or namespace, so this method returns true
        /// on every call.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes Any to Trim, the single array that Append grows while reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
