/*
 * Maps a set of ONVIF schema, SOAP 1.2 envelope and WS-BaseNotification types to and from XML
 * through the XmlContract base class. Each class names its XML type and namespace, writes its
 * attributes and child content in schema order, and takes attributes, elements or text one at a
 * time as the reader presents them. Where a class has Any or AnyAttr arrays, unmatched elements
 * and attributes are appended to them and passed through Trim in EndXmlRead. Each class also
 * publishes a lazily built, cached table of XmlMember descriptors (getters, setters, defaults,
 * order) through a static GetXmlMembers and the XmlMembers property, plus a CreateXmlInstance
 * factory.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class StreamSetup : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Enum carried as the Stream element's text. On read it is parsed by
        /// EnumXml.ParseStreamType, and the member table gives RTPUnicast as both its default and
        /// fixed value.
        /// </summary>
        private StreamType streamField;
        
        private Transport transportField;
        
        /// <summary>
        /// Holds child elements that are not a Stream or Transport in the ONVIF schema namespace.
        /// Reading fills it one element at a time through Append, and writing puts it after the
        /// known elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Every attribute on the element ends up here, because StreamSetup declares no named
        /// attributes of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Orders 0 and 1 match the sequence WriteXmlContent emits and the order numbers in
        /// BuildXmlMembers. Keep all three in step when adding an element.
        /// </summary>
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

        /// <summary>
        /// Type name and namespace that the base class uses for this contract; they repeat the
        /// XmlType attribute's namespace as plain strings.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "StreamSetup";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Re-emits only the attributes captured into anyAttrField during reading, since there are
        /// no named attributes to write.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // EnumXml.ToXml turns the enum into its XML text and is the counterpart of the
            // ParseStreamType call used when reading.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Stream", SharpOnvifCommon.Onvif.EnumXml.ToXml(this.streamField));
            // Passes both the element name and the schema type name, which are both Transport
            // here. In SupportInformation they differ: the element Binary has the type
            // AttachmentData.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transport", this.transportField, "http://www.onvif.org/ver10/schema", "Transport");
            // Extension elements are written last, after the schema-ordered ones, matching Any's
            // order 2 in the member table.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Nothing is rejected here: each attribute is appended to anyAttrField and reported as
            // handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Dispatch goes by local name first and namespace second. A Stream or Transport in
            // another namespace leaves the switch through break and is kept as an extension
            // element rather than dropped.
            switch (reader.LocalName) {
                case "Stream":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // ReadElementText consumes the whole element. The parsed value replaces
                        // any earlier Stream, so with a duplicate element the last one wins.
                        this.streamField = SharpOnvifCommon.Onvif.EnumXml.ParseStreamType(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Transport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory lambda gives the reader a fresh Transport to fill. Like
                        // Stream, a second Transport element overwrites the first.
                        this.transportField = reader.ReadElementObject<Transport>(() => new Transport());
                        return true;
                    }
                    break;
            }
            // Reached for any unrecognised element. Returning true means StreamSetup never reports
            // an element as unhandled, unlike Subcode and SupportInformation, which return false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after the last attribute and element, so both arrays grown by Append pass through
        /// Trim once, including when nothing was appended.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Cache for this class only. Each contract declares its own field, so the tables of
        /// different classes never share storage.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The ??= skips the call once the cache is set. On first use,
        /// LazyInitializer.EnsureInitialized publishes one table with a compare-exchange, so racing
        /// threads may each run BuildXmlMembers but all get the same array. The new modifier hides
        /// the base class's static method of the same name.
        /// </summary>
        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// Instance access to the static table, so code holding only an XmlContract reference
        /// reaches this class's member list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers =>
            GetXmlMembers();

        /// <summary>
        /// Returns a new, unfilled StreamSetup. No field is set, so Any and AnyAttr stay null until
        /// reading appends to them.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new StreamSetup();

        /// <summary>
        /// Builds one descriptor per serialized member in schema order. After the type and value
        /// kind come a flag, then the XML name, namespace (null for the wildcard members) and order
        /// number, then a second flag. The Any and AnyAttr entries add an array factory and an
        /// empty-array default.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Stream",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(StreamType),
                        typeof(StreamType),
                        SharpOnvifCommon.Xml.XmlValueKind.Enum,
                        false,
                        "Stream",
                        "http://www.onvif.org/ver10/schema",
                        0,
                        false,
                        getter: o => ((StreamSetup)o).Stream,
                        setter: (o, v) => ((StreamSetup)o).Stream = (StreamType)v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => StreamType.RTPUnicast,
                        fixedGetter: () => StreamType.RTPUnicast,
                        arrayFactory: null,
                        enumValuesFactory: () => EnumXml.ValuesOfStreamType()),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Transport",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(Transport),
                        typeof(Transport),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "Transport",
                        "http://www.onvif.org/ver10/schema",
                        1,
                        false,
                        getter: o => ((StreamSetup)o).Transport,
                        setter: (o, v) => ((StreamSetup)o).Transport = (Transport)v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new Transport(),
                        fixedGetter: () => new Transport()),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Any",
                        SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                        typeof(System.Xml.XmlElement[]),
                        typeof(System.Xml.XmlElement),
                        SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                        true,
                        "",
                        null,
                        2,
                        false,
                        getter: o => ((StreamSetup)o).Any,
                        setter: (o, v) => ((StreamSetup)o).Any = (System.Xml.XmlElement[])v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new System.Xml.XmlElement[] { },
                        fixedGetter: null,
                        arrayFactory: n => new System.Xml.XmlElement[n],
                        enumValuesFactory: null),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "AnyAttr",
                        SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                        typeof(System.Xml.XmlAttribute[]),
                        typeof(System.Xml.XmlAttribute),
                        SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                        true,
                        "",
                        null,
                        0,
                        true,
                        getter: o => ((StreamSetup)o).AnyAttr,
                        setter: (o, v) => ((StreamSetup)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new System.Xml.XmlAttribute[] { },
                        fixedGetter: null,
                        arrayFactory: n => new System.Xml.XmlAttribute[n],
                        enumValuesFactory: null),
                    };
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class StringLikelihood : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Text content of the element. ReadXmlText sets it, and WriteXmlContent writes it as the
        /// only content.
        /// </summary>
        private string valueField;
        
        /// <summary>
        /// Paired with likelihoodFieldSpecified because a float cannot be null. Since 0 could be a
        /// real value, only the flag tells whether the attribute was present.
        /// </summary>
        private float likelihoodField;
        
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
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML; it only decides whether Likelihood is written.
        /// Setting Likelihood does not set the flag, so callers must set both.
        /// </summary>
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

        protected override string XmlTypeName {
            get {
                return "StringLikelihood";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Example: with Likelihood 0.75 and the flag false, no Likelihood attribute is written
            // at all. With the flag true, the attribute carries the value formatted by
            // writer.ToXml.
            if (this.likelihoodFieldSpecified) {
                // A null namespace writes the attribute unqualified, matching the empty-namespace
                // check in ReadXmlAttribute.
                writer.WriteAttributeString(null, "Likelihood", writer.ToXml(this.likelihoodField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteText(this.valueField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only an unqualified Likelihood counts as the named attribute. A Likelihood in any
            // namespace, and every other attribute, goes to anyAttrField.
            if (reader.LocalName == "Likelihood" &&
                string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.likelihoodField = reader.ToSingle(reader.AttributeValue);
                // Example: <x Likelihood="0.9">door</x> reads to Value "door", Likelihood 0.9 and
                // the flag true. Without the attribute, the flag stays false and Likelihood stays
                // 0.
                this.likelihoodFieldSpecified = true;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Stores the text as given. Each call assigns rather than joins, so only the last text
        /// passed in is kept.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            this.valueField = text;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only the attribute array needs Trim here, since the text and Likelihood are plain
            // assignments.
            reader.Trim(ref this.anyAttrField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers =>
            GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new StringLikelihood();

        /// <summary>
        /// Value is the element's text member, with an empty name and null namespace. Likelihood is
        /// the only member with specified accessors, which go through LikelihoodSpecified, and its
        /// default and fixed value are 0.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Value",
                        SharpOnvifCommon.Xml.XmlMemberKind.Text,
                        typeof(string),
                        typeof(string),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "",
                        null,
                        0,
                        false,
                        getter: o => ((StringLikelihood)o).Value,
                        setter: (o, v) => ((StringLikelihood)o).Value = (string)v),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Likelihood",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(float),
                        typeof(float),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "Likelihood",
                        null,
                        0,
                        true,
                        getter: o => ((StringLikelihood)o).Likelihood,
                        setter: (o, v) => ((StringLikelihood)o).Likelihood = (float)v,
                        specifiedGetter: o => ((StringLikelihood)o).LikelihoodSpecified,
                        specifiedSetter: (o, v) => ((StringLikelihood)o).LikelihoodSpecified = (bool)v,
                        defaultGetter: () => 0.0F,
                        fixedGetter: () => 0.0F),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "AnyAttr",
                        SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                        typeof(System.Xml.XmlAttribute[]),
                        typeof(System.Xml.XmlAttribute),
                        SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                        true,
                        "",
                        null,
                        0,
                        true,
                        getter: o => ((StringLikelihood)o).AnyAttr,
                        setter: (o, v) => ((StringLikelihood)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new System.Xml.XmlAttribute[] { },
                        fixedGetter: null,
                        arrayFactory: n => new System.Xml.XmlAttribute[n],
                        enumValuesFactory: null),
                    };
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public partial class Subcode : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Qualified name that is read and written as a QName element through the reader's and
        /// writer's qualified-name methods.
        /// </summary>
        private System.Xml.XmlQualifiedName valueField;
        
        /// <summary>
        /// Nested Subcode of the same type, so subcodes form a chain. Each level holds one Value
        /// and at most one deeper Subcode, and reading goes through ReadElementObject once per
        /// level.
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
        
        /// <summary>
        /// The property is named Subcode1 because C# forbids a member with the same name as its
        /// enclosing type. The XmlElement name puts Subcode back in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Subcode", Order=1)]
        public Subcode Subcode1 {
            get {
                return this.subcode1Field;
            }
            set {
                this.subcode1Field = value;
            }
        }

        protected override string XmlTypeName {
            get {
                // The lowercase subcode is the schema type name, distinct from the element name
                // Subcode; WriteXmlContent passes the same pair to WriteElement.
                return "subcode";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.w3.org/2003/05/soap-envelope";
            }
        }

        /// <summary>
        /// Writes Value first, then the nested Subcode, in the order recorded as 0 and 1 in
        /// BuildXmlMembers.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementQualifiedName("http://www.w3.org/2003/05/soap-envelope", "Value", this.valueField);
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Subcode", this.subcode1Field, "http://www.w3.org/2003/05/soap-envelope", "subcode");
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Value":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.valueField = reader.ReadElementQualifiedName();
                        return true;
                    }
                    break;
                case "Subcode":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        // Each level creates its own Subcode. A chain of three subcodes becomes
                        // three nested objects, with the deepest Subcode1 left null.
                        this.subcode1Field = reader.ReadElementObject<Subcode>(() => new Subcode());
                        return true;
                    }
                    break;
            }
            // Unlike the wildcard classes, this method reports unknown elements as not handled by
            // returning false, since Subcode has no Any array to keep them in.
            return false;
        }

        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers =>
            GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Subcode();

        /// <summary>
        /// For the nested member, the default and fixed getters each build a new, empty Subcode.
        /// Asking for them creates one object and does not go deeper.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Value",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(System.Xml.XmlQualifiedName),
                        typeof(System.Xml.XmlQualifiedName),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "Value",
                        "http://www.w3.org/2003/05/soap-envelope",
                        0,
                        false,
                        getter: o => ((Subcode)o).Value,
                        setter: (o, v) => ((Subcode)o).Value = (System.Xml.XmlQualifiedName)v),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Subcode1",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(Subcode),
                        typeof(Subcode),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "Subcode",
                        "http://www.w3.org/2003/05/soap-envelope",
                        1,
                        true,
                        getter: o => ((Subcode)o).Subcode1,
                        setter: (o, v) => ((Subcode)o).Subcode1 = (Subcode)v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new Subcode(),
                        fixedGetter: () => new Subcode()),
                    };
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public partial class SubscribeCreationFailedFaultType : BaseFaultType {

        /// <summary>
        /// Only the XML name and namespace are overridden; all reading and writing of content is
        /// inherited from BaseFaultType.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "SubscribeCreationFailedFaultType";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers =>
            GetXmlMembers();

        /// <summary>
        /// Returns the derived type, so the created object reports this class's type name and
        /// namespace rather than the base fault's.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SubscribeCreationFailedFaultType();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // The extensions array is empty, so the combined table holds only the base fault
            // members. Members specific to this type would be listed here.
            var extensions = new SharpOnvifCommon.Xml.XmlMember[] {
                    };
            // BaseFaultType.GetXmlMembers returns the base class's own cached table. The result of
            // Combine is then cached again in this class's s_xmlMembers.
            return SharpOnvifCommon.Xml.XmlMember.Combine(BaseFaultType.GetXmlMembers(), extensions);
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public partial class SubscriptionPolicyType : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// The type has no fixed content: every child element, whatever its name or namespace, is
        /// stored here.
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
                return "SubscriptionPolicyType";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // There is no name or namespace check, so this method claims every child element and
            // never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Runs once reading ends, so the array built by Append passes through Trim even when
            // no child elements were present.
            reader.Trim(ref this.anyField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers =>
            GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SubscriptionPolicyType();

        /// <summary>
        /// A single wildcard member at order 0, with an empty-array default and a factory for
        /// XmlElement arrays of a given length.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Any",
                        SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                        typeof(System.Xml.XmlElement[]),
                        typeof(System.Xml.XmlElement),
                        SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                        true,
                        "",
                        null,
                        0,
                        false,
                        getter: o => ((SubscriptionPolicyType)o).Any,
                        setter: (o, v) => ((SubscriptionPolicyType)o).Any = (System.Xml.XmlElement[])v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new System.Xml.XmlElement[] { },
                        fixedGetter: null,
                        arrayFactory: n => new System.Xml.XmlElement[n],
                        enumValuesFactory: null),
                    };
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SupportInformation : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Binary form of the support information, an AttachmentData child read through its own
        /// contract.
        /// </summary>
        private AttachmentData binaryField;
        
        /// <summary>
        /// Plain-text form, written and read as element text.
        /// </summary>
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

        protected override string XmlTypeName {
            get {
                return "SupportInformation";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Passes Binary, then String, to the writer in every call, matching orders 0 and 1 in the
        /// member table.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Binary", this.binaryField, "http://www.onvif.org/ver10/schema", "AttachmentData");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "String", this.stringField);
        }

        /// <summary>
        /// Known names in the ONVIF schema namespace are consumed. Anything else, including Binary
        /// or String in another namespace, returns false because this class has no wildcard array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Binary":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory gives the reader a fresh AttachmentData to fill. A repeated
                        // Binary element replaces the earlier one.
                        this.binaryField = reader.ReadElementObject<AttachmentData>(() => new AttachmentData());
                        return true;
                    }
                    break;
                case "String":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.stringField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            return false;
        }

        private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

        public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers =>
            GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SupportInformation();

        /// <summary>
        /// Binary and String carry orders 0 and 1 to match WriteXmlContent. The default and fixed
        /// getters for Binary each return a new, empty AttachmentData.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                    new SharpOnvifCommon.Xml.XmlMember(
                        "Binary",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(AttachmentData),
                        typeof(AttachmentData),
                        SharpOnvifCommon.Xml.XmlValueKind.Contract,
                        false,
                        "Binary",
                        "http://www.onvif.org/ver10/schema",
                        0,
                        true,
                        getter: o => ((SupportInformation)o).Binary,
                        setter: (o, v) => ((SupportInformation)o).Binary = (AttachmentData)v,
                        specifiedGetter: null,
                        specifiedSetter: null,
                        defaultGetter: () => new AttachmentData(),
                        fixedGetter: () => new AttachmentData()),
                    new SharpOnvifCommon.Xml.XmlMember(
                        "String",
                        SharpOnvifCommon.Xml.XmlMemberKind.Element,
                        typeof(string),
                        typeof(string),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "String",
                        "http://www.onvif.org/ver10/schema",
                        1,
                        true,
                        getter: o => ((SupportInformation)o).String,
                        setter: (o, v) => ((SupportInformation)o).String = (string)v),
                    };
        }
    }
}
