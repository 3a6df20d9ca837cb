/*
 * Maps the ONVIF schema item-list description types to and from XML by hand. Each class derives
 * from XmlContract and overrides hooks that write its attributes and child content, and that read
 * them back one attribute or element at a time. During reading, repeated children are gathered
 * with reader.Append into array fields passed by ref. EndXmlRead then hands those arrays to
 * reader.Trim. ItemListDescription owns arrays of simple and element item descriptions plus one
 * ItemListDescriptionExtension, while the extension classes and ItemListElementItem keep arbitrary
 * child elements as XmlElement values.
 */
namespace SharpOnvifCommon.Onvif {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Describes a list of items as two repeated child sequences, SimpleItemDescription and then
    /// ElementItemDescription, followed by an optional Extension, and it keeps every attribute it
    /// meets in AnyAttr. The Order values 0, 1 and 2 match the order in which WriteXmlContent
    /// writes the children.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ItemListDescription : XmlContract {
        
        /// <summary>
        /// Null until the first SimpleItemDescription child is read or a caller sets it; while it
        /// is null, WriteXmlContent skips the loop and writes no such element.
        /// </summary>
        private ItemListDescriptionSimpleItemDescription[] simpleItemDescriptionField;
        
        /// <summary>
        /// Same null handling as the simple items. These entries are always written after all
        /// simple items, whatever order the two kinds were read in.
        /// </summary>
        private ItemListDescriptionElementItemDescription[] elementItemDescriptionField;
        
        /// <summary>
        /// Single optional child. A second Extension element replaces the first, because
        /// ReadXmlElement assigns it rather than appending it.
        /// </summary>
        private ItemListDescriptionExtension extensionField;
        
        /// <summary>
        /// Receives every attribute on the element, because ReadXmlAttribute accepts them all
        /// without checking name or namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by all instances and filled once through GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute("SimpleItemDescription", Order=0)]
        public ItemListDescriptionSimpleItemDescription[] SimpleItemDescription {
            get {
                return this.simpleItemDescriptionField;
            }
            set {
                this.simpleItemDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ElementItemDescription", Order=1)]
        public ItemListDescriptionElementItemDescription[] ElementItemDescription {
            get {
                return this.elementItemDescriptionField;
            }
            set {
                this.elementItemDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ItemListDescriptionExtension Extension {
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
        
        /// <summary>
        /// Schema type name and namespace reported to the XmlContract base for this type.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "ItemListDescription";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Instance view of the static table, so code holding only an XmlContract reference reaches
        /// the same shared members.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }
        
        /// <summary>
        /// Writes back the collected wildcard attributes; this type declares no named attributes of
        /// its own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes children in schema order: each simple item, then each element item, then
        /// Extension. A null array writes nothing, and an array of two simple items yields two
        /// SimpleItemDescription elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.simpleItemDescriptionField != null) {
                foreach (ItemListDescriptionSimpleItemDescription item in this.simpleItemDescriptionField) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "SimpleItemDescription", item, null, null);
                }
            }
            if (this.elementItemDescriptionField != null) {
                foreach (ItemListDescriptionElementItemDescription item in this.elementItemDescriptionField) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ElementItemDescription", item, null, null);
                }
            }
            // Unlike the item loops, this call passes the schema type name and namespace of
            // ItemListDescriptionExtension. It is made even when extensionField is null, which
            // leaves that case to the writer.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ItemListDescriptionExtension");
        }
        
        /// <summary>
        /// Accepts any attribute: each one read is added to anyAttrField through Append, and true
        /// is returned for every call.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Matches a child first by local name and then by namespace. An element with a known name
        /// in another namespace falls through to false, as does any unknown name.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SimpleItemDescription":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // ReadElementObject receives a factory that creates the empty instance to
                        // fill. The result is appended, so repeated SimpleItemDescription elements
                        // build up the array in document order.
                        reader.Append<ItemListDescriptionSimpleItemDescription>(ref this.simpleItemDescriptionField, reader.ReadElementObject<ItemListDescriptionSimpleItemDescription>(() => new ItemListDescriptionSimpleItemDescription()));
                        return true;
                    }
                    break;
                case "ElementItemDescription":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Same pattern as the simple items, appending to the element item array.
                        reader.Append<ItemListDescriptionElementItemDescription>(ref this.elementItemDescriptionField, reader.ReadElementObject<ItemListDescriptionElementItemDescription>(() => new ItemListDescriptionElementItemDescription()));
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Assigned rather than appended, so if Extension appears twice, the last
                        // one read is kept.
                        this.extensionField = reader.ReadElementObject<ItemListDescriptionExtension>(() => new ItemListDescriptionExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Runs after the attributes and children have been read, and passes each array filled
        /// through Append to Trim. extensionField is single-valued and is left as read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim<ItemListDescriptionSimpleItemDescription>(ref this.simpleItemDescriptionField);
            reader.Trim<ItemListDescriptionElementItemDescription>(ref this.elementItemDescriptionField);
            reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
        }
        
        /// <summary>
        /// Once the table is built, it is returned without locking. Otherwise
        /// LazyInitializer.EnsureInitialized calls BuildXmlMembers; if threads race, more than one
        /// table may be built, but only one is stored and returned to all of them.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }
        
        /// <summary>
        /// Gives callers a fresh empty instance of this exact type without their needing to know
        /// the type statically.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new ItemListDescription();
        }
        
        /// <summary>
        /// Builds one XmlMember per serialized property, each with a getter and setter cast to this
        /// type and factories for an empty value, a single item and a sized array. The flag after
        /// the value kind is true for the three array-typed members and false for Extension. The
        /// number after the namespace repeats each element's Order.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            XmlMember simpleItems = new XmlMember("SimpleItemDescription", XmlMemberKind.Element,
                typeof(ItemListDescriptionSimpleItemDescription[]), typeof(ItemListDescriptionSimpleItemDescription),
                XmlValueKind.Contract, true, "SimpleItemDescription", "http://www.onvif.org/ver10/schema", 0, true,
                o => ((ItemListDescription)o).SimpleItemDescription,
                (o, v) => ((ItemListDescription)o).SimpleItemDescription = (ItemListDescriptionSimpleItemDescription[])v,
                null, null,
                () => new ItemListDescriptionSimpleItemDescription[0],
                () => new ItemListDescriptionSimpleItemDescription(),
                n => new ItemListDescriptionSimpleItemDescription[n],
                null, null, null);
            XmlMember elementItems = new XmlMember("ElementItemDescription", XmlMemberKind.Element,
                typeof(ItemListDescriptionElementItemDescription[]), typeof(ItemListDescriptionElementItemDescription),
                XmlValueKind.Contract, true, "ElementItemDescription", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((ItemListDescription)o).ElementItemDescription,
                (o, v) => ((ItemListDescription)o).ElementItemDescription = (ItemListDescriptionElementItemDescription[])v,
                null, null,
                () => new ItemListDescriptionElementItemDescription[0],
                () => new ItemListDescriptionElementItemDescription(),
                n => new ItemListDescriptionElementItemDescription[n],
                null, null, null);
            // Extension is not an array, so both of its creation slots build an
            // ItemListDescriptionExtension and the sized-array factory is null.
            XmlMember extension = new XmlMember("Extension", XmlMemberKind.Element,
                typeof(ItemListDescriptionExtension), typeof(ItemListDescriptionExtension),
                XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((ItemListDescription)o).Extension,
                (o, v) => ((ItemListDescription)o).Extension = (ItemListDescriptionExtension)v,
                null, null,
                () => new ItemListDescriptionExtension(),
                () => new ItemListDescriptionExtension(),
                null,
                null, null, null);
            // The attribute wildcard has an empty XML name, no namespace and no single-item
            // factory, since its entries are XmlAttribute objects returned by ReadAnyAttribute.
            XmlMember anyAttr = new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute,
                typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute),
                XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((ItemListDescription)o).AnyAttr,
                (o, v) => ((ItemListDescription)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                null, null,
                () => new System.Xml.XmlAttribute[0],
                null,
                n => new System.Xml.XmlAttribute[n],
                null, null, null);
            // Table order is simple items, element items, Extension and then AnyAttr, which
            // follows the element Order values with the wildcard last.
            return new XmlMember[] { simpleItems, elementItems, extension, anyAttr };
        }
    }
    
    /// <summary>
    /// One entry of the simple list, carried wholly in two unqualified attributes, Name and Type,
    /// with no child content written or read.
    /// </summary>
    public class ItemListDescriptionSimpleItemDescription : XmlContract {
        
        private string nameField;
        
        /// <summary>
        /// Stored as an XmlQualifiedName and converted from and to text by the reader and writer,
        /// rather than kept as the raw attribute string.
        /// </summary>
        private System.Xml.XmlQualifiedName typeField;
        
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }
        
        /// <summary>
        /// Both attributes are written with no namespace. Type first passes through the writer's
        /// QualifiedNameToString, so its written text depends on that conversion.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Name", this.nameField);
            writer.WriteAttributeString(null, "Type", writer.QualifiedNameToString(this.typeField));
        }
        
        /// <summary>
        /// Only attributes with no namespace (null or empty) are taken. Name is stored as read and
        /// Type is parsed by ToQualifiedName; a namespaced Name, or any other attribute, returns
        /// false.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Name":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.nameField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Type":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.typeField = reader.ToQualifiedName(reader.AttributeValue);
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Same lazily built, shared table scheme as ItemListDescription.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override XmlContract CreateXmlInstance() {
            return new ItemListDescriptionSimpleItemDescription();
        }
        
        /// <summary>
        /// Attribute members carry no XML namespace and no factories, so every slot after the
        /// setter is null, and both use order 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            XmlMember name = new XmlMember("Name", XmlMemberKind.Attribute,
                typeof(string), typeof(string),
                XmlValueKind.Primitive, false, "Name", null, 0, false,
                o => ((ItemListDescriptionSimpleItemDescription)o).Name,
                (o, v) => ((ItemListDescriptionSimpleItemDescription)o).Name = (string)v,
                null, null, null, null, null, null, null, null);
            XmlMember type = new XmlMember("Type", XmlMemberKind.Attribute,
                typeof(System.Xml.XmlQualifiedName), typeof(System.Xml.XmlQualifiedName),
                XmlValueKind.Primitive, false, "Type", null, 0, false,
                o => ((ItemListDescriptionSimpleItemDescription)o).Type,
                (o, v) => ((ItemListDescriptionSimpleItemDescription)o).Type = (System.Xml.XmlQualifiedName)v,
                null, null, null, null, null, null, null, null);
            return new XmlMember[] { name, type };
        }
    }
    
    /// <summary>
    /// Same shape and reading rules as ItemListDescriptionSimpleItemDescription: a Name and a
    /// qualified Type as unqualified attributes, used for the ElementItemDescription children.
    /// </summary>
    public class ItemListDescriptionElementItemDescription : XmlContract {
        
        private string nameField;
        
        private System.Xml.XmlQualifiedName typeField;
        
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }
        
        /// <summary>
        /// Writes both attributes without namespace, converting Type through the writer before
        /// output.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Name", this.nameField);
            writer.WriteAttributeString(null, "Type", writer.QualifiedNameToString(this.typeField));
        }
        
        /// <summary>
        /// Same namespace rule: a Name or Type attribute in any namespace is rejected with false,
        /// as is any other attribute name.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Name":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.nameField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Type":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.typeField = reader.ToQualifiedName(reader.AttributeValue);
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override XmlContract CreateXmlInstance() {
            return new ItemListDescriptionElementItemDescription();
        }
        
        /// <summary>
        /// Mirrors the simple description's table: two attribute members of order 0 with null
        /// factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            XmlMember name = new XmlMember("Name", XmlMemberKind.Attribute,
                typeof(string), typeof(string),
                XmlValueKind.Primitive, false, "Name", null, 0, false,
                o => ((ItemListDescriptionElementItemDescription)o).Name,
                (o, v) => ((ItemListDescriptionElementItemDescription)o).Name = (string)v,
                null, null, null, null, null, null, null, null);
            XmlMember type = new XmlMember("Type", XmlMemberKind.Attribute,
                typeof(System.Xml.XmlQualifiedName), typeof(System.Xml.XmlQualifiedName),
                XmlValueKind.Primitive, false, "Type", null, 0, false,
                o => ((ItemListDescriptionElementItemDescription)o).Type,
                (o, v) => ((ItemListDescriptionElementItemDescription)o).Type = (System.Xml.XmlQualifiedName)v,
                null, null, null, null, null, null, null, null);
            return new XmlMember[] { name, type };
        }
    }
    
    /// <summary>
    /// Holds whatever child elements appear inside an ItemListDescription's Extension, as
    /// XmlElement objects, and writes them out through WriteAny.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ItemListDescriptionExtension : XmlContract {
        
        /// <summary>
        /// Null until the first child is read or a caller sets it.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private static XmlMember[] s_xmlMembers;
        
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
                return "ItemListDescriptionExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Takes every child element regardless of name or namespace and always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// The only array in this type, passed to Trim after reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        }
        
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override XmlContract CreateXmlInstance() {
            return new ItemListDescriptionExtension();
        }
        
        /// <summary>
        /// A single wildcard member with an empty XML name, no namespace and order 0, plus an
        /// empty-array and a sized-array factory but no single-item factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            XmlMember any = new XmlMember("Any", XmlMemberKind.AnyElement,
                typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement),
                XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((ItemListDescriptionExtension)o).Any,
                (o, v) => ((ItemListDescriptionExtension)o).Any = (System.Xml.XmlElement[])v,
                null, null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null, null, null);
            return new XmlMember[] { any };
        }
    }
    
    /// <summary>
    /// Pairs an unqualified Name attribute with arbitrary child elements and declares no schema
    /// type name or namespace of its own.
    /// </summary>
    public class ItemListElementItem : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private string nameField;
        
        private static XmlMember[] s_xmlMembers;
        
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
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }
        
        /// <summary>
        /// Name is written without a namespace; child content goes out separately through
        /// WriteXmlContent.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Name", this.nameField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Only an unnamespaced Name attribute is accepted. Any other attribute returns false, so
        /// unlike ItemListDescription, this type keeps no unknown attributes.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (reader.LocalName == "Name" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.nameField = reader.AttributeValue;
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Every child element is added to anyField in the order read, and the method never returns
        /// false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Passes the element array filled through Append to Trim after reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        }
        
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override XmlContract CreateXmlInstance() {
            return new ItemListElementItem();
        }
        
        /// <summary>
        /// The table lists Any first, as an AnyElement member with array factories, and then Name,
        /// as an attribute member with null factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            XmlMember any = new XmlMember("Any", XmlMemberKind.AnyElement,
                typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement),
                XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((ItemListElementItem)o).Any,
                (o, v) => ((ItemListElementItem)o).Any = (System.Xml.XmlElement[])v,
                null, null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null, null, null);
            XmlMember name = new XmlMember("Name", XmlMemberKind.Attribute,
                typeof(string), typeof(string),
                XmlValueKind.Primitive, false, "Name", null, 0, false,
                o => ((ItemListElementItem)o).Name,
                (o, v) => ((ItemListElementItem)o).Name = (string)v,
                null, null, null, null, null, null, null, null);
            return new XmlMember[] { any, name };
        }
    }
    
    /// <summary>
    /// Same wildcard-only shape as ItemListDescriptionExtension, under its own schema type name
    /// ItemListExtension; all child elements are collected in Any.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ItemListExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private static XmlMember[] s_xmlMembers;
        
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
                return "ItemListExtension";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Accepts every child element, so nothing inside this extension is reported as unhandled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Passes the collected element array to Trim once all children have been read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        }
        
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override XmlContract CreateXmlInstance() {
            return new ItemListExtension();
        }
        
        /// <summary>
        /// One AnyElement member with an empty-array and a sized-array factory and no single-item
        /// factory, since its entries are XmlElement objects from ReadAnyElement.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            XmlMember any = new XmlMember("Any", XmlMemberKind.AnyElement,
                typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement),
                XmlValueKind.XmlElement, true, "", null, 0, false,
                o => ((ItemListExtension)o).Any,
                (o, v) => ((ItemListExtension)o).Any = (System.Xml.XmlElement[])v,
                null, null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null, null, null);
            return new XmlMember[] { any };
        }
    }
}
