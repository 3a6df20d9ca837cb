/*
 * Serializes three ONVIF schema types to and from XML: OSD image options, their open-ended
 * extension block, and an OSD position configuration. Each class overrides the XmlContract hooks.
 * It writes its attributes and child elements through an IXmlWriter, and it fills itself from an
 * IXmlReader one attribute or element at a time, with the reader's current LocalName and
 * NamespaceUri choosing which field is set. Repeated elements and unmatched attributes are
 * collected with reader.Append into arrays that EndXmlRead then passes to reader.Trim. Next to
 * this path, each class builds on first use a static list of XmlMember descriptors for the same
 * members, with getter, setter and factory delegates. Warning 1591 (missing XML doc comments) is
 * switched off for the whole file and restored at its end.
 */
#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif {
    /// <summary>
    /// OSDImgOptions carries ImagePath elements and an Extension child, plus FormatsSupported,
    /// MaxSize, MaxWidth and MaxHeight attributes, and it keeps any other attribute verbatim in
    /// AnyAttr.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDImgOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Filled through reader.Append, one call per ImagePath element read. WriteXmlContent emits
        /// nothing for it while it is null.
        /// </summary>
        private string[] imagePathField;
        
        private OSDImgOptionsExtension extensionField;
        
        /// <summary>
        /// Travels as a single attribute. JoinList turns the array into one value on write, and
        /// SplitList turns the attribute text back into an array on read.
        /// </summary>
        private string[] formatsSupportedField;
        
        /// <summary>
        /// Each int attribute has a matching bool flag. The value is written only while its flag is
        /// true, and reading the attribute sets both, so a stored 0 with a false flag means the
        /// attribute is absent, not zero.
        /// </summary>
        private int maxSizeField;

        private bool maxSizeFieldSpecified;

        private int maxWidthField;

        private bool maxWidthFieldSpecified;

        private int maxHeightField;

        private bool maxHeightFieldSpecified;
        
        /// <summary>
        /// Catch-all for attributes that ReadXmlAttribute does not match by name and empty
        /// namespace. This includes a FormatsSupported or Max* attribute that carries a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by every instance of this class and filled once by GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// DataType anyURI only tags the schema type. The hand-written read and write code handles
        /// each entry as plain element text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ImagePath", Order=0, DataType="anyURI")]
        public string[] ImagePath {
            get {
                return this.imagePathField;
            }
            set {
                this.imagePathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public OSDImgOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] FormatsSupported {
            get {
                return this.formatsSupportedField;
            }
            set {
                this.formatsSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxSize {
            get {
                return this.maxSizeField;
            }
            set {
                this.maxSizeField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; it only gates whether MaxSize is
        /// written. Setting MaxSize to 1024 without also setting this to true leaves MaxSize out of
        /// the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxSizeSpecified {
            get {
                return this.maxSizeFieldSpecified;
            }
            set {
                this.maxSizeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxWidth {
            get {
                return this.maxWidthField;
            }
            set {
                this.maxWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxWidthSpecified {
            get {
                return this.maxWidthFieldSpecified;
            }
            set {
                this.maxWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxHeight {
            get {
                return this.maxHeightField;
            }
            set {
                this.maxHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxHeightSpecified {
            get {
                return this.maxHeightFieldSpecified;
            }
            set {
                this.maxHeightFieldSpecified = value;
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

        protected override string XmlTypeName => "OSDImgOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Attributes go out in this order: FormatsSupported, then those Max* values whose flag is
        /// set, then the extra attributes captured in AnyAttr.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Unlike the integer attributes below, this write has no null or specified check. What
            // JoinList returns for a null array decides what appears.
            writer.WriteAttributeString(namespaceUri: default, localName: "FormatsSupported", value: writer.JoinList(this.formatsSupportedField));
            // The flag, not the value, decides whether the attribute is emitted, so a value of 0
            // is still written when MaxSizeSpecified is true.
            if (this.maxSizeFieldSpecified) writer.WriteAttributeString(namespaceUri: default, localName: "MaxSize", value: writer.ToXml(this.maxSizeField));
            if (this.maxWidthFieldSpecified) writer.WriteAttributeString(namespaceUri: default, localName: "MaxWidth", value: writer.ToXml(this.maxWidthField));
            if (this.maxHeightFieldSpecified) writer.WriteAttributeString(namespaceUri: default, localName: "MaxHeight", value: writer.ToXml(this.maxHeightField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Element order follows the schema Order values: every ImagePath entry first, then
        /// Extension.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null array writes nothing, and an empty array also writes nothing because the loop
            // body never runs. Each entry becomes its own element, so three paths produce three
            // sibling ImagePath elements.
            if (this.imagePathField != null) for (var i = 0; i < this.imagePathField.Length; i = i + 1) writer.WriteElementString(namespaceUri: "http://www.onvif.org/ver10/schema", localName: "ImagePath", value: this.imagePathField[i]);
            // Extension is passed on even when null, together with its schema type name. How a
            // null value is rendered is left to WriteElement.
            writer.WriteElement(namespaceUri: "http://www.onvif.org/ver10/schema", localName: "Extension", value: this.extensionField, typeNamespace: "http://www.onvif.org/ver10/schema", typeName: "OSDImgOptionsExtension");
        }

        /// <summary>
        /// Returns true for every attribute. A recognised name with no namespace sets its field.
        /// Anything else, including a recognised name in some namespace, is appended to AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "FormatsSupported":
                    // Only unqualified attributes match here, and string.IsNullOrEmpty treats a
                    // null and an empty namespace alike.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.formatsSupportedField = reader.SplitList(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "MaxSize":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.maxSizeField = reader.ToInt32(reader.AttributeValue);
                        // Reading the attribute marks it as specified, so after a read and a write
                        // the attribute appears again. ToInt32 decides what happens to text that
                        // is not an integer.
                        this.maxSizeFieldSpecified = true;
                        return true;
                    }
                    break;
                case "MaxWidth":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.maxWidthField = reader.ToInt32(reader.AttributeValue);
                        this.maxWidthFieldSpecified = true;
                        return true;
                    }
                    break;
                case "MaxHeight":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.maxHeightField = reader.ToInt32(reader.AttributeValue);
                        this.maxHeightFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Reached through a break when the name matched but the namespace did not, and also
            // for any unknown name.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Unlike attribute reading, this returns false for anything it does not know. An unknown
        /// name, or a known name outside the ONVIF schema namespace, is not stored in this class.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "ImagePath":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Each ImagePath element adds one entry, so repeated elements accumulate
                        // in document order instead of replacing each other.
                        reader.Append(ref this.imagePathField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory supplies the instance the reader fills. A second Extension
                        // element replaces the first one.
                        this.extensionField = reader.ReadElementObject(() => new OSDImgOptionsExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Trim is applied to the two arrays built through Append, ImagePath and AnyAttr. The
        /// scalar fields and Extension need no final step.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.imagePathField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer builds the array on the first call and stores it in s_xmlMembers. If
        /// threads race, BuildXmlMembers may run more than once, but every caller receives the one
        /// stored array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new empty instance, so code that holds only an XmlContract can create another
        /// of the same type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDImgOptions();

        /// <summary>
        /// One descriptor per public property, giving its XML kind, element name, namespace and
        /// delegates to get, set and create values. These names and namespaces repeat the ones in
        /// the read and write methods above, so a rename has to change both places. Only the three
        /// Max* members have getSpecified and setSpecified, tied to their XmlIgnore flags.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [new SharpOnvifCommon.Xml.XmlMember(name: "ImagePath", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Element, declaredType: typeof(string[]), itemType: typeof(string), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive, nillable: true, elementName: "ImagePath", elementNamespace: "http://www.onvif.org/ver10/schema", order: 0, hasOrder: false, getValue: o => ((OSDImgOptions)o).ImagePath, setValue: (o, v) => ((OSDImgOptions)o).ImagePath = (string[])v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new string[0], createInstance: default, createItemArrayLengthN: n => new string[n], createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "Extension", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Element, declaredType: typeof(OSDImgOptionsExtension), itemType: typeof(OSDImgOptionsExtension), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract, nillable: false, elementName: "Extension", elementNamespace: "http://www.onvif.org/ver10/schema", order: 1, hasOrder: true, getValue: o => ((OSDImgOptions)o).Extension, setValue: (o, v) => ((OSDImgOptions)o).Extension = (OSDImgOptionsExtension)v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new OSDImgOptionsExtension(), createInstance: () => new OSDImgOptionsExtension(), createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "FormatsSupported", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Attribute, declaredType: typeof(string[]), itemType: typeof(string[]), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive, nillable: false, elementName: "FormatsSupported", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDImgOptions)o).FormatsSupported, setValue: (o, v) => ((OSDImgOptions)o).FormatsSupported = (string[])v, getSpecified: default, setSpecified: default, createArrayLengthZero: default, createInstance: default, createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "MaxSize", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Attribute, declaredType: typeof(int), itemType: typeof(int), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive, nillable: false, elementName: "MaxSize", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDImgOptions)o).MaxSize, setValue: (o, v) => ((OSDImgOptions)o).MaxSize = (int)v, getSpecified: o => ((OSDImgOptions)o).MaxSizeSpecified, setSpecified: (o, v) => ((OSDImgOptions)o).MaxSizeSpecified = v, createArrayLengthZero: () => 0, createInstance: () => 0, createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "MaxWidth", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Attribute, declaredType: typeof(int), itemType: typeof(int), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive, nillable: false, elementName: "MaxWidth", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDImgOptions)o).MaxWidth, setValue: (o, v) => ((OSDImgOptions)o).MaxWidth = (int)v, getSpecified: o => ((OSDImgOptions)o).MaxWidthSpecified, setSpecified: (o, v) => ((OSDImgOptions)o).MaxWidthSpecified = v, createArrayLengthZero: () => 0, createInstance: () => 0, createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "MaxHeight", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Attribute, declaredType: typeof(int), itemType: typeof(int), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive, nillable: false, elementName: "MaxHeight", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDImgOptions)o).MaxHeight, setValue: (o, v) => ((OSDImgOptions)o).MaxHeight = (int)v, getSpecified: o => ((OSDImgOptions)o).MaxHeightSpecified, setSpecified: (o, v) => ((OSDImgOptions)o).MaxHeightSpecified = v, createArrayLengthZero: () => 0, createInstance: () => 0, createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "AnyAttr", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, declaredType: typeof(System.Xml.XmlAttribute[]), itemType: typeof(System.Xml.XmlAttribute), valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, nillable: true, elementName: "", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDImgOptions)o).AnyAttr, setValue: (o, v) => ((OSDImgOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new System.Xml.XmlAttribute[0], createInstance: default, createItemArrayLengthN: n => new System.Xml.XmlAttribute[n], createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default)];
    }

    /// <summary>
    /// OSDImgOptionsExtension has no fixed content. Every child element and every attribute is kept
    /// as a raw XmlElement or XmlAttribute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDImgOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds every child element in the order it was read, whatever its name or namespace.
        /// </summary>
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

        protected override string XmlTypeName => "OSDImgOptionsExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writing sends back the captured attributes here and the captured elements in
        /// WriteXmlContent, so what was read goes out again in the same two groups.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Returns true for every attribute, so all of them are appended to AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true. Every child element is accepted and appended, so no element is ever
        /// reported as unhandled.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays are built by Append, so both pass through Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Same lazy pattern as OSDImgOptions, using this class's own static field.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDImgOptionsExtension();

        /// <summary>
        /// Two descriptors, Any and AnyAttr. Each has an empty elementName because neither maps to
        /// a fixed XML name.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [new SharpOnvifCommon.Xml.XmlMember(name: "Any", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, declaredType: typeof(System.Xml.XmlElement[]), itemType: typeof(System.Xml.XmlElement), valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlElement, nillable: true, elementName: "", elementNamespace: default, order: 0, hasOrder: false, getValue: o => ((OSDImgOptionsExtension)o).Any, setValue: (o, v) => ((OSDImgOptionsExtension)o).Any = (System.Xml.XmlElement[])v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new System.Xml.XmlElement[0], createInstance: default, createItemArrayLengthN: n => new System.Xml.XmlElement[n], createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "AnyAttr", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, declaredType: typeof(System.Xml.XmlAttribute[]), itemType: typeof(System.Xml.XmlAttribute), valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, nillable: true, elementName: "", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDImgOptionsExtension)o).AnyAttr, setValue: (o, v) => ((OSDImgOptionsExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new System.Xml.XmlAttribute[0], createInstance: default, createItemArrayLengthN: n => new System.Xml.XmlAttribute[n], createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default)];
    }

    /// <summary>
    /// OSDPosConfiguration holds a Type string element, a Pos Vector element and an Extension
    /// element, in that order, plus any attributes in AnyAttr.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDPosConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private string typeField;
        
        private Vector posField;
        
        private OSDPosConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Vector Pos {
            get {
                return this.posField;
            }
            set {
                this.posField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public OSDPosConfigurationExtension Extension {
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

        protected override string XmlTypeName => "OSDPosConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// This class has no named attributes, so every attribute read is kept in AnyAttr and
        /// written back from there.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Type is written without a null check, so whether a null Type produces an element
            // depends on WriteElementString.
            writer.WriteElementString(namespaceUri: "http://www.onvif.org/ver10/schema", localName: "Type", value: this.typeField);
            writer.WriteElement(namespaceUri: "http://www.onvif.org/ver10/schema", localName: "Pos", value: this.posField, typeNamespace: "http://www.onvif.org/ver10/schema", typeName: "Vector");
            writer.WriteElement(namespaceUri: "http://www.onvif.org/ver10/schema", localName: "Extension", value: this.extensionField, typeNamespace: "http://www.onvif.org/ver10/schema", typeName: "OSDPosConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each of the three element names is accepted only in the ONVIF schema namespace. Anything
        /// else reaches the false return and is not stored here.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.typeField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Pos":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A new Vector is created for each Pos element read, and a later Pos
                        // element replaces the earlier one.
                        this.posField = reader.ReadElementObject(() => new Vector());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.extensionField = reader.ReadElementObject(() => new OSDPosConfigurationExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// AnyAttr is the only array built through Append here, so it is the only one trimmed.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Same lazy pattern as the classes above, using this class's own static field.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDPosConfiguration();

        /// <summary>
        /// Descriptors for Type, Pos, Extension and AnyAttr. The element orders 0, 1 and 2 match
        /// the Order values on the properties and the order in which WriteXmlContent emits the
        /// elements.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [new SharpOnvifCommon.Xml.XmlMember(name: "Type", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Element, declaredType: typeof(string), itemType: typeof(string), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive, nillable: false, elementName: "Type", elementNamespace: "http://www.onvif.org/ver10/schema", order: 0, hasOrder: false, getValue: o => ((OSDPosConfiguration)o).Type, setValue: (o, v) => ((OSDPosConfiguration)o).Type = (string)v, getSpecified: default, setSpecified: default, createArrayLengthZero: default, createInstance: default, createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "Pos", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Element, declaredType: typeof(Vector), itemType: typeof(Vector), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract, nillable: false, elementName: "Pos", elementNamespace: "http://www.onvif.org/ver10/schema", order: 1, hasOrder: true, getValue: o => ((OSDPosConfiguration)o).Pos, setValue: (o, v) => ((OSDPosConfiguration)o).Pos = (Vector)v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new Vector(), createInstance: () => new Vector(), createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "Extension", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.Element, declaredType: typeof(OSDPosConfigurationExtension), itemType: typeof(OSDPosConfigurationExtension), valueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract, nillable: false, elementName: "Extension", elementNamespace: "http://www.onvif.org/ver10/schema", order: 2, hasOrder: true, getValue: o => ((OSDPosConfiguration)o).Extension, setValue: (o, v) => ((OSDPosConfiguration)o).Extension = (OSDPosConfigurationExtension)v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new OSDPosConfigurationExtension(), createInstance: () => new OSDPosConfigurationExtension(), createItemArrayLengthN: default, createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default),
                new SharpOnvifCommon.Xml.XmlMember(name: "AnyAttr", memberKind: SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, declaredType: typeof(System.Xml.XmlAttribute[]), itemType: typeof(System.Xml.XmlAttribute), valueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, nillable: true, elementName: "", elementNamespace: default, order: 0, hasOrder: true, getValue: o => ((OSDPosConfiguration)o).AnyAttr, setValue: (o, v) => ((OSDPosConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, getSpecified: default, setSpecified: default, createArrayLengthZero: () => new System.Xml.XmlAttribute[0], createInstance: default, createItemArrayLengthN: n => new System.Xml.XmlAttribute[n], createNsObj: default, createAnyAttribute: default, createWriteAnyAttribute: default)];
    }
}

#pragma warning restore 1591
