/*
 * Four ONVIF schema types are made serializable here by hand-written overrides of the XmlContract
 * base, so that each class writes and reads its own XML without reflection. On writing,
 * WriteXmlAttributes emits the attributes and WriteXmlContent emits the child elements in schema
 * order through an IXmlWriter. On reading, the base hands each attribute to ReadXmlAttribute and
 * each child element to ReadXmlElement; a true result means the node was consumed. Array fields
 * grow through reader.Append and are passed to reader.Trim in EndXmlRead. Each class also
 * publishes a static, lazily built table of XmlMember descriptors with delegates that get, set and
 * create member values.
 */
namespace SharpOnvifCommon.Onvif {
    /// <summary>
    /// Point given by up to three optional float attributes plus any number of unknown child
    /// elements; each float has a companion Specified flag that decides whether it appears in the
    /// XML at all.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SphericalCoordinate : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds every child element of this type, in the order read; it stays null if none were
        /// read or assigned.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private float distanceField;
        
        /// <summary>
        /// Pairs with distanceField: the value is written only while this flag is true. Setting
        /// Distance alone changes nothing in the output, so callers must also set
        /// DistanceSpecified.
        /// </summary>
        private bool distanceFieldSpecified;
        
        private float elevationAngleField;
        
        private bool elevationAngleFieldSpecified;
        
        private float azimuthAngleField;
        
        private bool azimuthAngleFieldSpecified;

        /// <summary>
        /// Shared by all instances; it stays null until GetXmlMembers first runs, and then holds
        /// the descriptor table for good.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; it only controls whether Distance is
        /// emitted.
        /// </summary>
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

        /// <summary>
        /// These two names identify the contract's XML type, and they match the XmlType attribute
        /// on the class.
        /// </summary>
        protected override string XmlTypeName => "SphericalCoordinate";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Emits each float in the empty namespace, but only when its Specified flag is set. For
        /// example, Distance 2.5 with DistanceSpecified true and both other flags false writes only
        /// Distance="2.5", and the two angles are left out even if they hold values.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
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

        /// <summary>
        /// Writes the stored unknown child elements back out unchanged; a null array is passed on
        /// as is.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Matches an attribute by local name and requires an empty namespace; a same-named
        /// attribute in any other namespace falls through and returns false. Each match parses the
        /// text with reader.ToSingle and sets the Specified flag, so a read-then-write round trip
        /// keeps exactly the attributes that were present. Reading Distance="2.5" alone sets
        /// distanceField to 2.5 and DistanceSpecified to true, while both angles stay 0 with their
        /// flags false.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            string name = reader.LocalName;
            string ns = reader.NamespaceUri;
            // A repeated attribute cannot occur in well-formed XML, so each branch runs at most
            // once per element.
            if (name == "Distance" && string.IsNullOrEmpty(ns)) {
                this.distanceField = reader.ToSingle(reader.AttributeValue);
                this.distanceFieldSpecified = true;
                return true;
            }
            if (name == "ElevationAngle" && string.IsNullOrEmpty(ns)) {
                this.elevationAngleField = reader.ToSingle(reader.AttributeValue);
                this.elevationAngleFieldSpecified = true;
                return true;
            }
            if (name == "AzimuthAngle" && string.IsNullOrEmpty(ns)) {
                this.azimuthAngleField = reader.ToSingle(reader.AttributeValue);
                this.azimuthAngleFieldSpecified = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// No child name is checked: every child element is consumed into Any, so this method
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all children are read and passes the array that Append built up to
        /// reader.Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Copying the static field into a local first lets later calls skip LazyInitializer once
        /// the table exists.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> m = s_xmlMembers;
            if (m == null) {
                // EnsureInitialized stores only one result even if several threads run
                // BuildXmlMembers at once, so all callers get the same table instance.
                m = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return m;
        }

        /// <summary>
        /// Instance access simply forwards to the shared static table, so every SphericalCoordinate
        /// returns the same list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives a new empty instance of this exact type, which the base can use when it needs a
        /// fresh object.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new SphericalCoordinate();
        }

        /// <summary>
        /// Builds one descriptor per serialized member, in the same order as the properties. The
        /// delegates give typed access without reflection: the first pair gets and sets the value,
        /// and for the float attributes the second pair reads and writes the matching Specified
        /// flag. The array members also carry factories for an empty array and for an array of a
        /// given length.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false,
                (o) => {
                    return ((SphericalCoordinate)(o)).Any;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).Any = (System.Xml.XmlElement[])(v);
                },
                null,
                null,
                () => {
                    // Factory for an empty array of the element type, kept separate from the
                    // length-based factory below.
                    return new System.Xml.XmlElement[0];
                },
                null,
                (n) => {
                    // Allocates an array of length n, so the caller decides the size, for example
                    // n = 3 gives three null slots.
                    return new System.Xml.XmlElement[n];
                },
                null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Distance", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Distance", null, 0, true,
                (o) => {
                    return ((SphericalCoordinate)(o)).Distance;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).Distance = (float)(v);
                },
                (o) => {
                    // Exposes the Specified flag so descriptor-based code can tell an explicit 0
                    // apart from an absent attribute.
                    return ((SphericalCoordinate)(o)).DistanceSpecified;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).DistanceSpecified = v;
                },
                () => {
                    // Both factories for the float attributes return 0.0f, the same value an unset
                    // field holds.
                    return 0.0f;
                },
                () => {
                    return 0.0f;
                },
                null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("ElevationAngle", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "ElevationAngle", null, 0, true,
                (o) => {
                    return ((SphericalCoordinate)(o)).ElevationAngle;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).ElevationAngle = (float)(v);
                },
                (o) => {
                    return ((SphericalCoordinate)(o)).ElevationAngleSpecified;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).ElevationAngleSpecified = v;
                },
                () => {
                    return 0.0f;
                },
                () => {
                    return 0.0f;
                },
                null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AzimuthAngle", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "AzimuthAngle", null, 0, true,
                (o) => {
                    return ((SphericalCoordinate)(o)).AzimuthAngle;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).AzimuthAngle = (float)(v);
                },
                (o) => {
                    return ((SphericalCoordinate)(o)).AzimuthAngleSpecified;
                },
                (o, v) => {
                    ((SphericalCoordinate)(o)).AzimuthAngleSpecified = v;
                },
                () => {
                    return 0.0f;
                },
                () => {
                    return 0.0f;
                },
                null, null, null, null),
            };
        }
    }
    
    /// <summary>
    /// Pairs one ObjectId in "from" with a list of ObjectIds in "to"; both are child elements in
    /// the ONVIF schema namespace.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Split : SharpOnvifCommon.Xml.XmlContract {
        
        private ObjectId fromField;
        
        /// <summary>
        /// Each "to" child read is added here, so the element count equals the array length once
        /// reading ends.
        /// </summary>
        private ObjectId[] toField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ObjectId from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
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

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // "from" is always handed to the writer, even when it is null, and it always comes
            // before any "to" elements, as its Order=0 requires.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "from", this.fromField, "http://www.onvif.org/ver10/schema", "ObjectId");
            // A null array writes no "to" elements; otherwise each entry becomes its own repeated
            // "to" element in array order, so three entries give three elements.
            if (this.toField != null) {
                for (int m = 0; (m < this.toField.Length); m = (m + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "to", this.toField[m], "http://www.onvif.org/ver10/schema", "ObjectId");
                }
            }
        }

        /// <summary>
        /// Matches on both local name and namespace; a child with the right name in another
        /// namespace returns false and is left unconsumed. The reader does not check order, so "to"
        /// may appear before "from".
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            string name = reader.LocalName;
            string ns = reader.NamespaceUri;
            if ((name == "from")) {
                if ((ns == "http://www.onvif.org/ver10/schema")) {
                    // A second "from" element overwrites the first, since the field holds only one
                    // value.
                    this.fromField = reader.ReadElementObject(() => { return new ObjectId(); }
                    );
                    return true;
                }
            }
            if ((name == "to")) {
                if ((ns == "http://www.onvif.org/ver10/schema")) {
                    // Unlike "from", each "to" occurrence is added to the array rather than
                    // replacing it.
                    reader.Append(ref this.toField, reader.ReadElementObject(() => { return new ObjectId(); }
                    ));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only toField is built with Append in this class, so it is the only field passed to Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.toField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> m = s_xmlMembers;
            if (m == null) {
                m = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return m;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new Split();
        }

        /// <summary>
        /// The "to" descriptor is marked as an array, takes ObjectId as its item type and carries
        /// an array factory, while "from" has none.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("from", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ObjectId), typeof(ObjectId), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "from", "http://www.onvif.org/ver10/schema", 0, false,
                (o) => {
                    return ((Split)(o)).from;
                },
                (o, v) => {
                    ((Split)(o)).from = (ObjectId)(v);
                },
                null,
                null,
                () => {
                    return new ObjectId();
                },
                () => {
                    return new ObjectId();
                },
                null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("to", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ObjectId[]), typeof(ObjectId), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "to", "http://www.onvif.org/ver10/schema", 1, false,
                (o) => {
                    return ((Split)(o)).to;
                },
                (o, v) => {
                    ((Split)(o)).to = (ObjectId[])(v);
                },
                null,
                null,
                () => {
                    // Empty-array factory for "to"; the length-based factory below builds arrays
                    // of n null slots.
                    return new ObjectId[0];
                },
                () => {
                    // Creates a single item, not an array, so a caller can build one ObjectId
                    // entry at a time.
                    return new ObjectId();
                },
                (n) => {
                    return new ObjectId[n];
                },
                null, null, null),
            };
        }
    }
    
    /// <summary>
    /// Names a storage location by a token and a relative path, with an optional extension element
    /// and any number of foreign attributes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class StorageReferencePath : SharpOnvifCommon.Xml.XmlContract {
        
        private string storageTokenField;
        
        private string relativePathField;
        
        private StorageReferencePathExtension extensionField;
        
        /// <summary>
        /// Holds every attribute found on the element, because this type declares no named
        /// attributes of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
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
        /// Writes back all stored attributes as they are; no named attributes exist to write first.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the three children in schema order: StorageToken, then RelativePath, then
        /// Extension. Each writer call is made even when the field is null, so what happens to a
        /// null value depends on the writer.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "StorageToken", this.storageTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RelativePath", this.relativePathField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "StorageReferencePathExtension");
        }

        /// <summary>
        /// Every attribute, whatever its name or namespace, is stored in AnyAttr, so this always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each of the three names must also carry the ONVIF schema namespace to match; any other
        /// child returns false. Order is not checked while reading, and a repeated child overwrites
        /// the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            string name = reader.LocalName;
            string ns = reader.NamespaceUri;
            if ((name == "StorageToken")) {
                if ((ns == "http://www.onvif.org/ver10/schema")) {
                    // Both string children are read as plain element text.
                    this.storageTokenField = reader.ReadElementText();
                    return true;
                }
            }
            if ((name == "RelativePath")) {
                if ((ns == "http://www.onvif.org/ver10/schema")) {
                    this.relativePathField = reader.ReadElementText();
                    return true;
                }
            }
            if ((name == "Extension")) {
                if ((ns == "http://www.onvif.org/ver10/schema")) {
                    // The factory gives ReadElementObject a new extension instance to fill from
                    // the child's content.
                    this.extensionField = reader.ReadElementObject(() => { return new StorageReferencePathExtension(); }
                    );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the attribute array grows through Append in this class, so it is the only one
        /// trimmed.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Same lazy, shared descriptor table as in the other classes; it is built once and then
        /// reused.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> m = s_xmlMembers;
            if (m == null) {
                m = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return m;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new StorageReferencePath();
        }

        /// <summary>
        /// The two string members have no factories or flag delegates, and only the AnyAttr member
        /// has array factories. Member orders run 0, 1, 2 for the three elements in write order,
        /// and AnyAttr also uses 0.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("StorageToken", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "StorageToken", "http://www.onvif.org/ver10/schema", 0, false,
                (o) => {
                    // The typed getter returns the property value without reflection.
                    return ((StorageReferencePath)(o)).StorageToken;
                },
                (o, v) => {
                    ((StorageReferencePath)(o)).StorageToken = (string)(v);
                },
                null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("RelativePath", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "RelativePath", "http://www.onvif.org/ver10/schema", 1, true,
                (o) => {
                    return ((StorageReferencePath)(o)).RelativePath;
                },
                (o, v) => {
                    ((StorageReferencePath)(o)).RelativePath = (string)(v);
                },
                null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(StorageReferencePathExtension), typeof(StorageReferencePathExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true,
                (o) => {
                    return ((StorageReferencePath)(o)).Extension;
                },
                (o, v) => {
                    ((StorageReferencePath)(o)).Extension = (StorageReferencePathExtension)(v);
                },
                null,
                null,
                () => {
                    return new StorageReferencePathExtension();
                },
                () => {
                    return new StorageReferencePathExtension();
                },
                null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true,
                (o) => {
                    return ((StorageReferencePath)(o)).AnyAttr;
                },
                (o, v) => {
                    ((StorageReferencePath)(o)).AnyAttr = (System.Xml.XmlAttribute[])(v);
                },
                null,
                null,
                () => {
                    return new System.Xml.XmlAttribute[0];
                },
                null,
                (n) => {
                    return new System.Xml.XmlAttribute[n];
                },
                null, null, null),
            };
        }
    }
    
    /// <summary>
    /// Open container with no fixed content: it keeps every child element and every attribute, so
    /// unknown extension data survives a read and write round trip.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class StorageReferencePathExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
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

        /// <summary>
        /// The attributes come before the content, as an XML start tag requires.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts any attribute into AnyAttr and returns true, so no attribute on this element is
        /// left unread.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Accepts any child element into Any and returns true, so every child is consumed here.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays grow through Append during reading, so both are trimmed once reading ends.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Reads the static field once, and builds the table only when it is still null.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> m = s_xmlMembers;
            if (m == null) {
                m = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }
            return m;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new StorageReferencePathExtension();
        }

        /// <summary>
        /// Two array descriptors, one for elements and one for attributes. Each has an empty-array
        /// factory and a length-based factory, but no single-item factory, because the items are
        /// raw XmlElement and XmlAttribute nodes.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false,
                (o) => {
                    return ((StorageReferencePathExtension)(o)).Any;
                },
                (o, v) => {
                    ((StorageReferencePathExtension)(o)).Any = (System.Xml.XmlElement[])(v);
                },
                null,
                null,
                () => {
                    return new System.Xml.XmlElement[0];
                },
                null,
                (n) => {
                    return new System.Xml.XmlElement[n];
                },
                null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true,
                (o) => {
                    return ((StorageReferencePathExtension)(o)).AnyAttr;
                },
                (o, v) => {
                    ((StorageReferencePathExtension)(o)).AnyAttr = (System.Xml.XmlAttribute[])(v);
                },
                null,
                null,
                () => {
                    return new System.Xml.XmlAttribute[0];
                },
                null,
                (n) => {
                    return new System.Xml.XmlAttribute[n];
                },
                null, null, null),
            };
        }
    }
}
