/*
 * Defines XML contract classes for several schema types: ONVIF ver10 types, the SOAP 1.2 fault
 * Subcode, and two wsn/b-2 notification types. Each class stores its data in private fields behind
 * plain properties. The System.Xml.Serialization attributes describe the same layout to the
 * standard XmlSerializer. Each class also overrides XmlContract hooks. Write hooks emit attributes
 * and child content through IXmlWriter. Read hooks get one attribute, child element or text at a
 * time from IXmlReader and return a bool saying whether they took it. Repeating or unknown content
 * is collected with reader.Append into arrays, and EndXmlRead passes those arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    /// <summary>
    /// Holds a Token element and an unqualified Type attribute. Other child elements go to Any and
    /// other attributes go to AnyAttr, and the write hooks emit both arrays again, so unrecognised
    /// content is written back out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SourceReference : SharpOnvifCommon.Xml.XmlContract {
        
        private string tokenField;
        
        /// <summary>
        /// Collects every child element except a Token in the schema namespace. ReadXmlElement
        /// appends to it, and WriteXmlContent writes it after Token, matching Order 1 on the Any
        /// property.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private string typeField;
        
        /// <summary>
        /// Collects every attribute except an unqualified Type. It is written after Type in
        /// WriteXmlAttributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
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
        
        /// <summary>
        /// Declared as anyURI for the serializer, but stored as a plain string. This class does no
        /// URI parsing or checking.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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

        protected override string XmlTypeName => "SourceReference";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Type is written with a null namespace, so it comes out unqualified. ReadXmlAttribute
        /// accepts Type only when the namespace is empty, so the written form reads back into
        /// typeField.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Type", this.typeField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Token goes first and the extra elements follow, which keeps the Order=0 then Order=1
            // sequence from the property attributes.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// An unqualified Type attribute fills typeField. Every other attribute goes to
        /// anyAttrField, including a Type attribute that has a namespace. Both branches return
        /// true, so no attribute is ever declined.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if ((reader.LocalName == "Type") && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.typeField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Token is matched on both local name and the schema namespace. A Token in any other
        /// namespace, and every other element, is appended to anyField. A second matching Token
        /// simply overwrites tokenField, so the last one read wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "Token") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                this.tokenField = reader.ReadElementText();
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays that Append may have grown during reading are passed to Trim here. Nothing
        /// else in this class touches them after reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// The Space1DDescription list all supported 1 dimensional spaces within a certain coordinate system
    ///                 and the corresponding ranges.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Space1DDescription : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Stored as a plain string, although the serializer attribute declares it as anyURI.
        /// </summary>
        private string uRIField;
        
        private FloatRange xRangeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange XRange {
            get {
                return this.xRangeField;
            }
            set {
                this.xRangeField = value;
            }
        }

        protected override string XmlTypeName => "Space1DDescription";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// URI is written as text and XRange as a nested element typed FloatRange. The range's own
        /// contract writes its contents.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "URI", this.uRIField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "XRange", this.xRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// Dispatch goes first by local name and then by namespace. A known name in another
        /// namespace breaks out of the switch and reaches return false, and so does any unknown
        /// name. This type has no Any array to keep such elements.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "URI":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.uRIField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "XRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The factory makes a new FloatRange for each XRange read, and that object
                        // fills itself from the element. A repeated XRange replaces the earlier
                        // one.
                        this.xRangeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// The Space2DDescription list all supported 2 dimensional spaces within a certain coordinate system and the corresponding ranges.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Space2DDescription : SharpOnvifCommon.Xml.XmlContract {
        
        private string uRIField;
        
        private FloatRange xRangeField;
        
        private FloatRange yRangeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange XRange {
            get {
                return this.xRangeField;
            }
            set {
                this.xRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange YRange {
            get {
                return this.yRangeField;
            }
            set {
                this.yRangeField = value;
            }
        }

        protected override string XmlTypeName => "Space2DDescription";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Elements are written in the order URI, XRange, YRange, which matches Order 0, 1 and 2.
        /// Both ranges are written as FloatRange-typed elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "URI", this.uRIField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "XRange", this.xRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YRange", this.yRangeField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// Same dispatch as the one-dimensional type, with one more YRange case. An unmatched name,
        /// or a matching name in a foreign namespace, returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "URI":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.uRIField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "XRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.xRangeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "YRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each YRange gets its own new FloatRange, independent of the XRange
                        // object. A repeated YRange overwrites the earlier one.
                        this.yRangeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// A point in an Spherical Coordinate System with an optional distance from the origin.
    ///                 The observer is assumed to be outside of the sphere facing towards the origin.
    ///             </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SphericalCoordinate : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Receives every child element, since this type declares no named child elements of its
        /// own.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private float distanceField;
        
        /// <summary>
        /// Distance is a float and cannot be null, so this flag records whether the attribute
        /// exists. Reading sets it, and writing checks it.
        /// </summary>
        private bool distanceFieldSpecified;
        
        private float elevationAngleField;
        
        private bool elevationAngleFieldSpecified;
        
        private float azimuthAngleField;
        
        private bool azimuthAngleFieldSpecified;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// Setting this property does not set DistanceSpecified. For example, Distance = 2.5f with
        /// the flag still false writes no Distance attribute. ElevationAngle and AzimuthAngle
        /// behave the same way with their own flags.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanceSpecified {
            get {
                return this.distanceFieldSpecified;
            }
            set {
                this.distanceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ElevationAngle {
            get {
                return this.elevationAngleField;
            }
            set {
                this.elevationAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElevationAngleSpecified {
            get {
                return this.elevationAngleFieldSpecified;
            }
            set {
                this.elevationAngleFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float AzimuthAngle {
            get {
                return this.azimuthAngleField;
            }
            set {
                this.azimuthAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AzimuthAngleSpecified {
            get {
                return this.azimuthAngleFieldSpecified;
            }
            set {
                this.azimuthAngleFieldSpecified = value;
            }
        }

        protected override string XmlTypeName => "SphericalCoordinate";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Each angle or distance is written only when its flag is true, and writer.ToXml turns the
        /// float into attribute text. A new instance with all flags false writes no attributes,
        /// even though all three fields hold 0.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.distanceFieldSpecified) {
                writer.WriteAttributeString(null, "Distance", writer.ToXml(this.distanceField));
            }
            if (this.elevationAngleFieldSpecified) {
                writer.WriteAttributeString(null, "ElevationAngle", writer.ToXml(this.elevationAngleField));
            }
            if (this.azimuthAngleFieldSpecified) {
                writer.WriteAttributeString(null, "AzimuthAngle", writer.ToXml(this.azimuthAngleField));
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Each known attribute counts only without a namespace. Its text is converted by
        /// reader.ToSingle, and its flag is set so the value is written again later. Unknown or
        /// namespaced attributes return false, because this type has no AnyAttr array.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Distance":
                    if ((string.IsNullOrEmpty(reader.NamespaceUri))) {
                        this.distanceField = reader.ToSingle(reader.AttributeValue);
                        this.distanceFieldSpecified = true;
                        return true;
                    }
                    break;
                case "ElevationAngle":
                    if ((string.IsNullOrEmpty(reader.NamespaceUri))) {
                        this.elevationAngleField = reader.ToSingle(reader.AttributeValue);
                        this.elevationAngleFieldSpecified = true;
                        return true;
                    }
                    break;
                case "AzimuthAngle":
                    if ((string.IsNullOrEmpty(reader.NamespaceUri))) {
                        this.azimuthAngleField = reader.ToSingle(reader.AttributeValue);
                        this.azimuthAngleFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Every child element is appended to anyField, so this method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// anyField is the only array grown by Append in this class, so it is the only one trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// Relation of dependant objects
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Split : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// A single source object. A repeated from element replaces the earlier value.
        /// </summary>
        private ObjectId fromField;
        
        /// <summary>
        /// Holds one entry for each to element read. It stays null when none have been read or
        /// assigned.
        /// </summary>
        private ObjectId[] toField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ObjectId from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        /// <summary>
        /// The explicit element name "to" on an array property makes each item a repeated sibling
        /// element, with no wrapper element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("to", Order=1)]
        public ObjectId[] to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }

        protected override string XmlTypeName => "Split";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// from is written first. Then the loop writes one to element per array entry, starting at
        /// index 0, so output order follows array order. For example, a two-entry array gives from,
        /// to, to. A null array writes no to elements, and the null check keeps Length from being
        /// read on null.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "from", this.fromField, "http://www.onvif.org/ver10/schema", "ObjectId");
            if ((this.toField != null)) {
                for (int i = 0; (i < this.toField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "to", this.toField[i], "http://www.onvif.org/ver10/schema", "ObjectId");
                }
            }
        }

        /// <summary>
        /// from and to must both be in the schema namespace. Each to element builds a new ObjectId
        /// and passes it to Append, so three to elements make three Append calls. Any other element
        /// returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "from":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.fromField = reader.ReadElementObject(() => new ObjectId());
                        return true;
                    }
                    break;
                case "to":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.toField, reader.ReadElementObject(() => new ObjectId()));
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only toField is grown by Append in this class, so only toField is trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.toField);
        }
    }
    
    /// <summary>
    /// The StorageReferencePath type is used to reference stored recordings in edge storage connected to an ONVIF recording server. The StorageToken must be a token of a configured physical disk or NFS storage defined in the Receiver, while the RelativePath points to a recording. The format of the RelativePath should be based on the ISO_8601-2000 according to the ONVIF Recording service.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class StorageReferencePath : SharpOnvifCommon.Xml.XmlContract {
        
        private string storageTokenField;
        
        private string relativePathField;
        
        /// <summary>
        /// Optional nested extension block. It is read through its own contract, which keeps
        /// arbitrary content.
        /// </summary>
        private StorageReferencePathExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string StorageToken {
            get {
                return this.storageTokenField;
            }
            set {
                this.storageTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RelativePath {
            get {
                return this.relativePathField;
            }
            set {
                this.relativePathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public StorageReferencePathExtension Extension {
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

        protected override string XmlTypeName => "StorageReferencePath";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// This type has no attributes of its own, so only the collected extra attributes are
        /// written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "StorageToken", this.storageTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RelativePath", this.relativePathField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "StorageReferencePathExtension");
        }

        /// <summary>
        /// Every attribute is kept in anyAttrField, and the method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Only the three schema elements are accepted. Unlike attributes, unknown elements return
        /// false, because this type has no Any array. Unknown content in this area belongs inside
        /// Extension, which StorageReferencePathExtension stores.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "StorageToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.storageTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "RelativePath":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.relativePathField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(() => new StorageReferencePathExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// anyAttrField is the only array that Append grows here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    ///                 This type contains any extension applied to the storage reference path returned from SS to Media service. The
    ///                 device can include any child element or attribute to the schema, as its type is xs:anyType.
    ///             </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class StorageReferencePathExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Every child element of the extension ends up here, since the type declares no named
        /// elements.
        /// </summary>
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

        protected override string XmlTypeName => "StorageReferencePathExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is accepted and appended, and the method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every child element is accepted and appended, and the method always returns true.
        /// Nothing in an extension is ever declined.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays are grown during reading, so both are trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Streaming and Transport setup to be used.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class StreamSetup : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// An enum value type with no Specified flag. It always holds some member, which is the
        /// enum's default until it is set or read.
        /// </summary>
        private StreamType streamField;
        
        private Transport transportField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public StreamType Stream {
            get {
                return this.streamField;
            }
            set {
                this.streamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transport Transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "StreamSetup";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Stream is always written, turned into text by EnumXml.ToXml. An instance that never
            // had Stream set still writes the default enum member. Transport follows as a nested
            // element, and then the extra elements.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Stream", EnumXml.ToXml(this.streamField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transport", this.transportField, "http://www.onvif.org/ver10/schema", "Transport");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// No attributes are declared on this type, so every attribute is stored as an extra and
        /// the method returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Stream text is parsed with EnumXml.ParseStreamType, and Transport is read into a new
        /// Transport object. A known name in another namespace breaks out of the switch. It then
        /// falls through to the Append below along with unknown names, so every child element is
        /// taken.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Stream":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.streamField = EnumXml.ParseStreamType(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Transport":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.transportField = reader.ReadElementObject(() => new Transport());
                        return true;
                    }
                    break;
            }
            // Reached for any element the switch did not return on. This is why this method,
            // unlike the Space description types, never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays grown by Append while reading are trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// A string together with a likelihood how likely it is that the actual text is represented by the string.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class StringLikelihood : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds the element's text content, not a child element. ReadXmlText fills it and
        /// WriteText emits it.
        /// </summary>
        private string valueField;
        
        private float likelihoodField;
        
        /// <summary>
        /// Likelihood is a float that cannot be null. This flag marks whether the attribute was
        /// read or should be written.
        /// </summary>
        private bool likelihoodFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Likelihood {
            get {
                return this.likelihoodField;
            }
            set {
                this.likelihoodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LikelihoodSpecified {
            get {
                return this.likelihoodFieldSpecified;
            }
            set {
                this.likelihoodFieldSpecified = value;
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

        protected override string XmlTypeName => "StringLikelihood";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Likelihood is written only when its flag is set, and before the extra attributes.
        /// Setting Likelihood alone to 0.8f, without the flag, writes nothing for it.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.likelihoodFieldSpecified) {
                writer.WriteAttributeString(null, "Likelihood", writer.ToXml(this.likelihoodField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The string is written as the element's own text. This type has no child elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteText(this.valueField);
        }

        /// <summary>
        /// Only an unqualified Likelihood is parsed into the float, and it sets the flag. Every
        /// other attribute goes to anyAttrField, including a namespaced Likelihood, so the method
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if ((reader.LocalName == "Likelihood") && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.likelihoodField = reader.ToSingle(reader.AttributeValue);
                this.likelihoodFieldSpecified = true;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The text the reader passes in is stored unchanged. If this is called more than once, the
        /// last text wins.
        /// </summary>
        protected override void ReadXmlText(IXmlReader reader, string text) {
            this.valueField = text;
        }

        /// <summary>
        /// anyAttrField is the only array this class grows while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// The SOAP 1.2 fault Subcode element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Subcode : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// A qualified name, meaning a namespace plus a local name, written and read through the
        /// dedicated qualified-name helpers rather than as plain text.
        /// </summary>
        private System.Xml.XmlQualifiedName valueField;
        
        /// <summary>
        /// A nested Subcode of this same type. Each level may hold another one, so the values form
        /// a chain.
        /// </summary>
        private Subcode subcode1Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Xml.XmlQualifiedName Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Subcode", Order=1)]
        public Subcode Subcode1 {
            get {
                return this.subcode1Field;
            }
            set {
                this.subcode1Field = value;
            }
        }

        /// <summary>
        /// The type name is lowercase "subcode". WriteXmlContent passes the same "subcode" as the
        /// type name of the nested element, so both places agree.
        /// </summary>
        protected override string XmlTypeName => "subcode";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Value is written before the nested Subcode, which matches Order 0 and then Order 1.
            writer.WriteElementQualifiedName("http://www.w3.org/2003/05/soap-envelope", "Value", this.valueField);
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Subcode", this.subcode1Field, "http://www.w3.org/2003/05/soap-envelope", "subcode");
        }

        /// <summary>
        /// Both elements must be in the SOAP envelope namespace, and anything else returns false. A
        /// nested Subcode is built with new Subcode(), so its own ReadXmlElement reads the next
        /// level. The depth of the chain follows the input document.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Value":
                    if ((reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope")) {
                        this.valueField = reader.ReadElementQualifiedName();
                        return true;
                    }
                    break;
                case "Subcode":
                    if ((reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope")) {
                        this.subcode1Field = reader.ReadElementObject(() => new Subcode());
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Wsnt-2.xsd: Tns Subscribe CreationFailed fault.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class SubscribeCreationFailedFaultType : BaseFaultType {

        /// <summary>
        /// Only the type name and namespace change here. Everything written or read comes from
        /// BaseFaultType.
        /// </summary>
        protected override string XmlTypeName => "SubscribeCreationFailedFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";
    }
    
    /// <summary>
    /// 
    ///                 xsd:any elements: Unspecified Subscription Policy Content
    ///             </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class SubscriptionPolicyType : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds every child element of the policy, since the type defines no named content.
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

        protected override string XmlTypeName => "SubscriptionPolicyType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every child element is appended, and the method always returns true. No attribute hooks
        /// are overridden here.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// anyField is the only array grown during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// A provider specific data block and/or character string that may be attached to a SOAP fault.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SupportInformation : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Nested attachment data, read and written through the AttachmentData contract as an
        /// element typed AttachmentData.
        /// </summary>
        private AttachmentData binaryField;
        
        private string stringField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AttachmentData Binary {
            get {
                return this.binaryField;
            }
            set {
                this.binaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string String {
            get {
                return this.stringField;
            }
            set {
                this.stringField = value;
            }
        }

        protected override string XmlTypeName => "SupportInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Binary is written before String, following Order 0 and Order 1.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Binary", this.binaryField, "http://www.onvif.org/ver10/schema", "AttachmentData");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "String", this.stringField);
        }

        /// <summary>
        /// Only Binary and String in the schema namespace are accepted. Anything else returns
        /// false, since this type keeps no extra elements. A repeated element replaces the earlier
        /// value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Binary":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.binaryField = reader.ReadElementObject(() => new AttachmentData());
                        return true;
                    }
                    break;
                case "String":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.stringField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
}
