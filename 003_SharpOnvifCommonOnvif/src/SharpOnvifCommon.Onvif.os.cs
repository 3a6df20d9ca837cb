/*
 * Maps three ONVIF schema types to and from XML through the XmlContract hooks: PTZ status filter
 * options, their extension, and a PTZ stream. Each class writes its child elements in a fixed
 * order in WriteXmlContent. ReadXmlElement receives one child at a time and picks a field by local
 * name and namespace. Children it does not recognise are kept as raw XmlElement values, so they
 * can be written back out. EndXmlRead passes the accumulated arrays to reader.Trim. A member
 * table, built once and cached in a static field, describes the same layout to code that works
 * through XmlMembers.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    /// <summary>
    /// Filter capabilities with two required flags and three optional ones. Each optional flag has
    /// a Specified companion that decides whether its element is written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZStatusFilterOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Always written, even when false, because WriteXmlContent emits it without any Specified
        /// check.
        /// </summary>
        private bool panTiltStatusSupportedField;
        
        private bool zoomStatusSupportedField;
        
        /// <summary>
        /// Holds unrecognised child elements, including known names in a foreign namespace. It is
        /// filled by ReadXmlElement and written back between ZoomStatusSupported and
        /// PanTiltPositionSupported.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Only reaches the output while panTiltPositionSupportedFieldSpecified is true. Setting
        /// this value alone does not make the element appear.
        /// </summary>
        private bool panTiltPositionSupportedField;

        /// <summary>
        /// Set to true by ReadXmlElement when the element is read. A value parsed from input
        /// therefore survives a read-then-write round trip.
        /// </summary>
        private bool panTiltPositionSupportedFieldSpecified;

        private bool zoomPositionSupportedField;

        private bool zoomPositionSupportedFieldSpecified;

        /// <summary>
        /// Written on every call to WriteXmlContent, with no Specified gate. It is replaced
        /// whenever an Extension element in the schema namespace is read.
        /// </summary>
        private PTZStatusFilterOptionsExtension extensionField;

        private bool fieldOfViewSupportedField;

        private bool fieldOfViewSupportedFieldSpecified;

        /// <summary>
        /// Collects every attribute seen on this element, because ReadXmlAttribute accepts all of
        /// them.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared by all instances and filled lazily by GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        
        /// <summary>
        /// The Order values here match the sequence that WriteXmlContent writes by hand. Keep both
        /// in step when a member is added.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool PanTiltStatusSupported {
            get {
                return this.panTiltStatusSupportedField;
            }
            set {
                this.panTiltStatusSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool ZoomStatusSupported {
            get {
                return this.zoomStatusSupportedField;
            }
            set {
                this.zoomStatusSupportedField = value;
            }
        }
        
        /// <summary>
        /// Sits at Order 2, so foreign elements are written after the two status flags and before
        /// the position flags.
        /// </summary>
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
        public bool PanTiltPositionSupported {
            get {
                return this.panTiltPositionSupportedField;
            }
            set {
                this.panTiltPositionSupportedField = value;
            }
        }
        
        /// <summary>
        /// Excluded from XML by XmlIgnore. It is only a switch that WriteXmlContent checks before
        /// writing PanTiltPositionSupported.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PanTiltPositionSupportedSpecified {
            get {
                return this.panTiltPositionSupportedFieldSpecified;
            }
            set {
                this.panTiltPositionSupportedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool ZoomPositionSupported {
            get {
                return this.zoomPositionSupportedField;
            }
            set {
                this.zoomPositionSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZoomPositionSupportedSpecified {
            get {
                return this.zoomPositionSupportedFieldSpecified;
            }
            set {
                this.zoomPositionSupportedFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// A nested contract, read by ReadXmlElement through ReadElementObject with a new
        /// PTZStatusFilterOptionsExtension as the target.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public PTZStatusFilterOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool FieldOfViewSupported {
            get {
                return this.fieldOfViewSupportedField;
            }
            set {
                this.fieldOfViewSupportedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldOfViewSupportedSpecified {
            get {
                return this.fieldOfViewSupportedFieldSpecified;
            }
            set {
                this.fieldOfViewSupportedFieldSpecified = value;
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
        /// The XML type name and namespace the base contract uses for this class.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "PTZStatusFilterOptions";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// The only attributes written are the ones captured in anyAttrField. The class defines no
        /// named attributes of its own.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits children in schema order: the two status flags, foreign elements, the gated
        /// position flags, Extension, then the gated field-of-view flag. For example,
        /// ZoomPositionSupported = true with ZoomPositionSupportedSpecified = false produces no
        /// ZoomPositionSupported element.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "PanTiltStatusSupported", writer.ToXml(this.panTiltStatusSupportedField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ZoomStatusSupported", writer.ToXml(this.zoomStatusSupportedField));
            // Placed here to keep the Order 2 slot between the required flags and the optional
            // ones.
            writer.WriteAny(this.anyField);
            // The three optional booleans follow the same pattern: write only when the matching
            // Specified flag is true.
            if ((this.panTiltPositionSupportedFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PanTiltPositionSupported", writer.ToXml(this.panTiltPositionSupportedField));
            }
            if ((this.zoomPositionSupportedFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ZoomPositionSupported", writer.ToXml(this.zoomPositionSupportedField));
            }
            // Passes the extension together with its own type name and namespace to WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZStatusFilterOptionsExtension");
            if ((this.fieldOfViewSupportedFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "FieldOfViewSupported", writer.ToXml(this.fieldOfViewSupportedField));
            }
        }

        /// <summary>
        /// Every attribute is appended and true is returned, so no attribute is reported as
        /// unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatches on the local name first and checks the namespace second. For example,
        /// ZoomStatusSupported in another namespace is appended to anyField and leaves
        /// zoomStatusSupportedField unchanged. Every branch returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "PanTiltStatusSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.anyField, reader.ReadAnyElement());
                        return true;
                    }
                    // Required flags have no Specified companion, so only the value is stored.
                    this.panTiltStatusSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "ZoomStatusSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.anyField, reader.ReadAnyElement());
                        return true;
                    }
                    this.zoomStatusSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "PanTiltPositionSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.anyField, reader.ReadAnyElement());
                        return true;
                    }
                    this.panTiltPositionSupportedField = reader.ToBoolean(reader.ReadElementText());
                    // Marks the optional value as present so WriteXmlContent emits it again later.
                    this.panTiltPositionSupportedFieldSpecified = true;
                    return true;
                case "ZoomPositionSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.anyField, reader.ReadAnyElement());
                        return true;
                    }
                    this.zoomPositionSupportedField = reader.ToBoolean(reader.ReadElementText());
                    this.zoomPositionSupportedFieldSpecified = true;
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.anyField, reader.ReadAnyElement());
                        return true;
                    }
                    // The factory supplies a fresh instance that reads the nested element's
                    // content.
                    this.extensionField = reader.ReadElementObject(() => {
                        return new PTZStatusFilterOptionsExtension();
                    });
                    return true;
                case "FieldOfViewSupported":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.anyField, reader.ReadAnyElement());
                        return true;
                    }
                    this.fieldOfViewSupportedField = reader.ToBoolean(reader.ReadElementText());
                    this.fieldOfViewSupportedFieldSpecified = true;
                    return true;
            }
            // Fallback for every name not listed above. The element is kept raw rather than
            // rejected.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Gives reader.Trim the element and attribute arrays that Append built up during the read.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized publishes one array into s_xmlMembers. If threads
        /// race, BuildXmlMembers can run more than once, but only one result is kept and returned
        /// to every caller.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Each instance returns the same static table, so the metadata is per type and not per
        /// object.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new, empty PTZStatusFilterOptions for code that holds only the base type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new PTZStatusFilterOptions();
        }

        /// <summary>
        /// Builds one XmlMember per serialized property, using the same indexes as the Order
        /// attributes. The three optional booleans also pass getters and setters for their
        /// Specified flags. Any and AnyAttr supply factories for empty arrays and for arrays of a
        /// given length.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("PanTiltStatusSupported", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "PanTiltStatusSupported", "http://www.onvif.org/ver10/schema", 0, false, o => (object)((PTZStatusFilterOptions)o).PanTiltStatusSupported, (o, v) => ((PTZStatusFilterOptions)o).PanTiltStatusSupported = (bool)v, null, null, () => (object)false, () => (object)false, null, null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("ZoomStatusSupported", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "ZoomStatusSupported", "http://www.onvif.org/ver10/schema", 1, false, o => (object)((PTZStatusFilterOptions)o).ZoomStatusSupported, (o, v) => ((PTZStatusFilterOptions)o).ZoomStatusSupported = (bool)v, null, null, () => (object)false, () => (object)false, null, null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 2, false, o => ((PTZStatusFilterOptions)o).Any, (o, v) => ((PTZStatusFilterOptions)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("PanTiltPositionSupported", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "PanTiltPositionSupported", "http://www.onvif.org/ver10/schema", 3, true, o => (object)((PTZStatusFilterOptions)o).PanTiltPositionSupported, (o, v) => ((PTZStatusFilterOptions)o).PanTiltPositionSupported = (bool)v, o => ((PTZStatusFilterOptions)o).PanTiltPositionSupportedSpecified, (o, v) => ((PTZStatusFilterOptions)o).PanTiltPositionSupportedSpecified = (bool)v, () => (object)false, () => (object)false, null, null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("ZoomPositionSupported", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "ZoomPositionSupported", "http://www.onvif.org/ver10/schema", 4, true, o => (object)((PTZStatusFilterOptions)o).ZoomPositionSupported, (o, v) => ((PTZStatusFilterOptions)o).ZoomPositionSupported = (bool)v, o => ((PTZStatusFilterOptions)o).ZoomPositionSupportedSpecified, (o, v) => ((PTZStatusFilterOptions)o).ZoomPositionSupportedSpecified = (bool)v, () => (object)false, () => (object)false, null, null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZStatusFilterOptionsExtension), typeof(PTZStatusFilterOptionsExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true, o => ((PTZStatusFilterOptions)o).Extension, (o, v) => ((PTZStatusFilterOptions)o).Extension = (PTZStatusFilterOptionsExtension)v, null, null, () => new PTZStatusFilterOptionsExtension(), () => new PTZStatusFilterOptionsExtension(), null, null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("FieldOfViewSupported", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "FieldOfViewSupported", "http://www.onvif.org/ver10/schema", 6, true, o => (object)((PTZStatusFilterOptions)o).FieldOfViewSupported, (o, v) => ((PTZStatusFilterOptions)o).FieldOfViewSupported = (bool)v, o => ((PTZStatusFilterOptions)o).FieldOfViewSupportedSpecified, (o, v) => ((PTZStatusFilterOptions)o).FieldOfViewSupportedSpecified = (bool)v, () => (object)false, () => (object)false, null, null, null, null), 
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PTZStatusFilterOptions)o).AnyAttr, (o, v) => ((PTZStatusFilterOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)};
        }
    }
    
    /// <summary>
    /// Extension point whose content is made up entirely of arbitrary child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZStatusFilterOptionsExtension : SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// The only data this type holds. Every child element read lands here.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        
        /// <summary>
        /// Although a Namespace is declared here, ReadXmlElement stores every child without
        /// checking its name or namespace.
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
                return "PTZStatusFilterOptionsExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes the captured elements back out unchanged, and nothing else.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every child element, whatever its name.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Hands the captured element array to reader.Trim once reading ends.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Caches the metadata lazily, in the same way as PTZStatusFilterOptions.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new PTZStatusFilterOptionsExtension();
        }

        /// <summary>
        /// A single AnyElement member at Order 0.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((PTZStatusFilterOptionsExtension)o).Any, (o, v) => ((PTZStatusFilterOptionsExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null)};
        }
    }
    
    /// <summary>
    /// A repeating choice: items can be PTZStatus, PTZStreamExtension or raw XmlElement values, in
    /// any order.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZStream : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Mixed content kept in document order. WriteXmlContent decides the element name from each
        /// entry's runtime type.
        /// </summary>
        private object[] itemsField;
        
        /// <summary>
        /// Parallel to itemsField: each read appends one item and one tag, so index i of both
        /// arrays describes the same child. For example, a PTZStatus element followed by an unknown
        /// one gives items [PTZStatus, XmlElement] and tags [PTZStatus, Item].
        /// </summary>
        private ItemsChoiceType2[] itemsElementNameField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// The choice identifier ties each entry of Items to the matching entry of
        /// ItemsElementName.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Extension", typeof(PTZStreamExtension), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PTZStatus", typeof(PTZStatus), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <summary>
        /// Never written as XML. It only records which choice each item came from.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType2[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "PTZStream";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// A null itemsField writes nothing. Otherwise items are written in array order based on
        /// their runtime type, and itemsElementNameField is not consulted. An entry that matches
        /// none of the three types produces no output.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            if ((this.itemsField != null)) {
                for (int c = 0; (c < this.itemsField.Length); c = (c + 1)) {
                    if ((this.itemsField[c] is PTZStatus)) {
                        // A PTZStatus item is written as a PTZStatus element in the schema
                        // namespace.
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZStatus", ((PTZStatus)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "PTZStatus");
                    }
                    else if ((this.itemsField[c] is PTZStreamExtension)) {
                        // A PTZStreamExtension item is written under the element name Extension,
                        // with PTZStreamExtension as its type name.
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", ((PTZStreamExtension)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "PTZStreamExtension");
                    }
                    else if ((this.itemsField[c] is System.Xml.XmlElement)) {
                        ((System.Xml.XmlElement)(this.itemsField[c])).WriteTo(writer.Xml);
                    }
                }
            }
        }

        /// <summary>
        /// Only PTZStatus and Extension in the schema namespace become typed items. Anything else,
        /// including those names in a foreign namespace, falls through to the raw-element path
        /// below.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "PTZStatus":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        // Leaving the switch sends the element to the generic path, where it is
                        // stored raw and tagged as Item.
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => {
                        return new PTZStatus();
                    }));
                    // The tag is appended right after the item to keep the two arrays aligned.
                    reader.Append(ref this.itemsElementNameField, ItemsChoiceType2.PTZStatus);
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => {
                        return new PTZStreamExtension();
                    }));
                    // Keeps the parallel arrays the same length after an Extension item.
                    reader.Append(ref this.itemsElementNameField, ItemsChoiceType2.Extension);
                    return true;
            }
            // Catch-all for every other child. The raw element is tagged Item so its tag index
            // still matches its item index.
            reader.Append(ref this.itemsField, reader.ReadAnyElement());
            reader.Append(ref this.itemsElementNameField, ItemsChoiceType2.Item);
            return true;
        }

        /// <summary>
        /// Both parallel arrays go to reader.Trim, so their lengths stay the same.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.itemsField);
            reader.Trim(ref this.itemsElementNameField);
        }

        /// <summary>
        /// Builds the member table once and shares it across instances, as the other classes do.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new, empty PTZStream.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new PTZStream();
        }

        /// <summary>
        /// Describes Items as a Choice member whose options are PTZStatus, Extension and a ##any
        /// wildcard with no type or factory. Its last argument names ItemsElementName as the
        /// identifier. The second entry declares that identifier as an enum array, with its values
        /// supplied by EnumXml.ValuesOfItemsChoiceType2.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Items", SharpOnvifCommon.Xml.XmlMemberKind.Choice, typeof(object[]), typeof(object), SharpOnvifCommon.Xml.XmlValueKind.Object, true, "", null, 0, false, o => ((PTZStream)o).Items, (o, v) => ((PTZStream)o).Items = (object[])v, null, null, () => new object[0], null, n => new object[n], null, () => new SharpOnvifCommon.Xml.XmlChoiceOption[] {
                            new SharpOnvifCommon.Xml.XmlChoiceOption("PTZStatus", "http://www.onvif.org/ver10/schema", typeof(PTZStatus), () => new PTZStatus()), 
                            new SharpOnvifCommon.Xml.XmlChoiceOption("Extension", "http://www.onvif.org/ver10/schema", typeof(PTZStreamExtension), () => new PTZStreamExtension()), 
                            new SharpOnvifCommon.Xml.XmlChoiceOption("##any:", "##any", null, null)}, "ItemsElementName"), 
                new SharpOnvifCommon.Xml.XmlMember("ItemsElementName", SharpOnvifCommon.Xml.XmlMemberKind.ChoiceIdentifier, typeof(ItemsChoiceType2[]), typeof(ItemsChoiceType2), SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "", null, 1, false, o => ((PTZStream)o).ItemsElementName, (o, v) => ((PTZStream)o).ItemsElementName = (ItemsChoiceType2[])v, null, null, () => new ItemsChoiceType2[0], () => ItemsChoiceType2.PTZStatus, n => new ItemsChoiceType2[n], () => EnumXml.ValuesOfItemsChoiceType2(), null, null)};
        }
    }
}
