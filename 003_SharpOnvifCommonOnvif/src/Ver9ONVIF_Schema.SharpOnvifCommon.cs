/*
 * Holds four XML contract classes for ONVIF on-screen-display data: the configuration options, an
 * image configuration, and an open extension for each. Each class writes itself through an
 * IXmlWriter and reads itself back through an IXmlReader. On read, repeatable elements and
 * attributes are appended to arrays one item at a time, and EndXmlRead passes those same arrays to
 * reader.Trim. Each class also builds, once per type, a static XmlMember table that mirrors its
 * properties with getter, setter and factory lambdas. Warnings for missing XML docs on public
 * members are turned off for the file.
 */
#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif {
    /// <summary>
    /// Option set for on-screen displays: a maximum-count object, lists of supported display types
    /// and position names, text and image option objects, an open extension, and any extra
    /// attributes. Serialization is hand-written in the overrides below rather than left to the
    /// System.Xml.Serialization attributes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Single value: if a document repeats MaximumNumberOfOSDs, ReadXmlElement overwrites this
        /// field each time, so the last occurrence is kept.
        /// </summary>
        private MaximumNumberOfOSDs maximumNumberOfOSDsField;
        
        /// <summary>
        /// Null and empty both produce no Type elements on write. On read, each Type element adds
        /// one entry through reader.Append.
        /// </summary>
        private OSDType[] typeField;
        
        /// <summary>
        /// Position names are kept as the raw element text; nothing in this class checks them
        /// against a fixed list.
        /// </summary>
        private string[] positionOptionField;
        
        private OSDTextOptions textOptionField;
        
        private OSDImgOptions imageOptionField;
        
        private OSDConfigurationOptionsExtension extensionField;
        
        /// <summary>
        /// Receives every attribute on the element, because ReadXmlAttribute stores each one here
        /// and never rejects any.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MaximumNumberOfOSDs MaximumNumberOfOSDs {
            get {
                return this.maximumNumberOfOSDsField;
            }
            set {
                this.maximumNumberOfOSDsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Type", Order=1)]
        public OSDType[] Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PositionOption", Order=2)]
        public string[] PositionOption {
            get {
                return this.positionOptionField;
            }
            set {
                this.positionOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public OSDTextOptions TextOption {
            get {
                return this.textOptionField;
            }
            set {
                this.textOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public OSDImgOptions ImageOption {
            get {
                return this.imageOptionField;
            }
            set {
                this.imageOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public OSDConfigurationOptionsExtension Extension {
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
        /// The type name and namespace here use the same literals as the XmlTypeAttribute on the
        /// class. A change to one needs the same change to the other and to the namespace strings
        /// in the read and write methods.
        /// </summary>
        protected override string XmlTypeName {
            get { return "OSDConfigurationOptions"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Only the collected extra attributes are written; the class has no attributes of its own.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Children are written in the schema order given by the Order values 0 to 5. The writer is
        /// passed both the element name and the schema type name where they differ, as with
        /// TextOption and OSDTextOptions.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MaximumNumberOfOSDs", maximumNumberOfOSDsField, "http://www.onvif.org/ver10/schema", "MaximumNumberOfOSDs");
            // The guard skips a null array. An empty array passes the guard, but its loop runs
            // zero times, so both cases write nothing.
            if ((typeField != null)) {
                for (int i0 = 0; (i0 < typeField.Length); i0 = (i0 + 1)) {
                    // Each enum value is turned into its schema text through EnumXml.ToXml. For
                    // example, an array of two OSDType values produces two sibling Type elements
                    // in array order.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", SharpOnvifCommon.Onvif.EnumXml.ToXml(typeField[i0]));
                }
            }
            // Same pattern as Type, but the strings are written unchanged; a three-entry array
            // gives three PositionOption elements.
            if ((positionOptionField != null)) {
                for (int i1 = 0; (i1 < positionOptionField.Length); i1 = (i1 + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "PositionOption", positionOptionField[i1]);
                }
            }
            // The three object-valued children go through WriteElement with their field values as
            // they stand; this method does no null check of its own for them.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TextOption", textOptionField, "http://www.onvif.org/ver10/schema", "OSDTextOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ImageOption", imageOptionField, "http://www.onvif.org/ver10/schema", "OSDImgOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "OSDConfigurationOptionsExtension");
        }

        /// <summary>
        /// Always returns true, so every attribute is accepted, whatever its name or namespace, and
        /// is appended to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Elements are matched by local name, then by namespace. Order is not enforced on read:
        /// children in any order are accepted, and single-valued fields keep the last one seen.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if ((reader.LocalName == "MaximumNumberOfOSDs")) {
                // A known local name in the wrong namespace returns false before anything is read,
                // so this method leaves the element unconsumed.
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                // The factory lambda gives ReadElementObject a fresh MaximumNumberOfOSDs to fill,
                // and it replaces any earlier value.
                maximumNumberOfOSDsField = reader.ReadElementObject<MaximumNumberOfOSDs>(() => new MaximumNumberOfOSDs());
                return true;
            }
            if ((reader.LocalName == "Type")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                // The element text is parsed by EnumXml.ParseOSDType and appended. Reading two
                // Type elements grows typeField from null to one and then to two entries.
                reader.Append(ref typeField, SharpOnvifCommon.Onvif.EnumXml.ParseOSDType(reader.ReadElementText()));
                return true;
            }
            if ((reader.LocalName == "PositionOption")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                // The text is stored exactly as read, with no parsing.
                reader.Append(ref positionOptionField, reader.ReadElementText());
                return true;
            }
            if ((reader.LocalName == "TextOption")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                textOptionField = reader.ReadElementObject<OSDTextOptions>(() => new OSDTextOptions());
                return true;
            }
            if ((reader.LocalName == "ImageOption")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                imageOptionField = reader.ReadElementObject<OSDImgOptions>(() => new OSDImgOptions());
                return true;
            }
            if ((reader.LocalName == "Extension")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                extensionField = reader.ReadElementObject<OSDConfigurationOptionsExtension>(() => new OSDConfigurationOptionsExtension());
                return true;
            }
            // Any other local name falls through to false. This class has no any-element slot, so
            // unknown children are not stored here.
            return false;
        }

        /// <summary>
        /// Trims the three arrays that Append grows during reading. The single-valued fields are
        /// not touched here.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref typeField);
            reader.Trim(ref positionOptionField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Static and shared by all instances of this type. It stays null until GetXmlMembers first
        /// runs.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Once the cache is set, ??= returns it without another call. On first use,
        /// LazyInitializer.EnsureInitialized runs BuildXmlMembers and publishes one array. If
        /// threads race, they can each build a table, but all of them end up returning the one
        /// stored array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// The instance property forwards to the static table, so every instance reports the same
        /// member list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty instance of this same type; none of the current object's values are
        /// copied.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDConfigurationOptions();

        /// <summary>
        /// One entry per property, in declaration order. Each entry carries the name, member kind,
        /// declared type and item type, value kind, an array flag, the element name and namespace,
        /// the Order value, and lambdas that cast the contract to get and set it. Array entries
        /// such as Type also supply factories for an empty array, a single item and an n-length
        /// array. Type's single-item default is OSDType.Text, and its values are listed through
        /// EnumXml.ValuesOfOSDType. AnyAttr has an empty name and a null namespace.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("MaximumNumberOfOSDs", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.MaximumNumberOfOSDs), typeof(SharpOnvifCommon.Onvif.MaximumNumberOfOSDs), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "MaximumNumberOfOSDs", "http://www.onvif.org/ver10/schema", 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).MaximumNumberOfOSDs, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).MaximumNumberOfOSDs = (SharpOnvifCommon.Onvif.MaximumNumberOfOSDs)v; }, null, null, () => new SharpOnvifCommon.Onvif.MaximumNumberOfOSDs(), () => new SharpOnvifCommon.Onvif.MaximumNumberOfOSDs(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("Type", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(OSDType[]), typeof(OSDType), SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "Type", "http://www.onvif.org/ver10/schema", 1, false, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).Type, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).Type = (OSDType[])v; }, null, null, () => new OSDType[0], () => OSDType.Text, n => new OSDType[n], () => SharpOnvifCommon.Onvif.EnumXml.ValuesOfOSDType(), null, null), new SharpOnvifCommon.Xml.XmlMember("PositionOption", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string[]), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, "PositionOption", "http://www.onvif.org/ver10/schema", 2, false, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).PositionOption, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).PositionOption = (string[])v; }, null, null, () => new string[0], null, n => new string[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("TextOption", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.OSDTextOptions), typeof(SharpOnvifCommon.Onvif.OSDTextOptions), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "TextOption", "http://www.onvif.org/ver10/schema", 3, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).TextOption, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).TextOption = (SharpOnvifCommon.Onvif.OSDTextOptions)v; }, null, null, () => new SharpOnvifCommon.Onvif.OSDTextOptions(), () => new SharpOnvifCommon.Onvif.OSDTextOptions(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("ImageOption", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.OSDImgOptions), typeof(SharpOnvifCommon.Onvif.OSDImgOptions), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "ImageOption", "http://www.onvif.org/ver10/schema", 4, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).ImageOption, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).ImageOption = (SharpOnvifCommon.Onvif.OSDImgOptions)v; }, null, null, () => new SharpOnvifCommon.Onvif.OSDImgOptions(), () => new SharpOnvifCommon.Onvif.OSDImgOptions(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension), typeof(SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).Extension, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).Extension = (SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension)v; }, null, null, () => new SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension(), () => new SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v; }, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
    
    /// <summary>
    /// Open container for content the schema does not fix. It keeps every child element and every
    /// attribute, unchanged, in two arrays.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
        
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

        protected override string XmlTypeName {
            get { return "OSDConfigurationOptionsExtension"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // All captured child elements are written back through WriteAny. Nothing is filtered
            // or reordered by this class.
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every attribute is accepted and appended, as in the options class.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true without checking the name or namespace, so any child element is
        /// taken and appended to anyField. A document with five unknown children gives a five-entry
        /// array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both arrays grow through Append while reading, so both are trimmed.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDConfigurationOptionsExtension();

        /// <summary>
        /// Two entries: Any, of AnyElement kind with an empty name and null namespace, and AnyAttr.
        /// Each supplies an empty-array factory and an n-length factory, and neither has an item
        /// default.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension)o).Any = (System.Xml.XmlElement[])v; }, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDConfigurationOptionsExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v; }, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
    
    /// <summary>
    /// Image display settings: a path string, an open extension, and extra attributes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDImgConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private string imgPathField;
        
        private OSDImgConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Declared with the anyURI data type, but kept as a plain string. Nothing in this class
        /// parses it or checks that it is a valid URI.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=0)]
        public string ImgPath {
            get {
                return this.imgPathField;
            }
            set {
                this.imgPathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public OSDImgConfigurationExtension Extension {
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

        protected override string XmlTypeName {
            get { return "OSDImgConfiguration"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // ImgPath is written before Extension, matching Order 0 and 1. The path string goes
            // through WriteElementString as it stands.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ImgPath", imgPathField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "OSDImgConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Same name-then-namespace matching as the options class. A repeated ImgPath
            // overwrites the earlier value.
            if ((reader.LocalName == "ImgPath")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                imgPathField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "Extension")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }

                extensionField = reader.ReadElementObject<OSDImgConfigurationExtension>(() => new OSDImgConfigurationExtension());
                return true;
            }
            // Unknown children return false and are not stored.
            return false;
        }

        /// <summary>
        /// anyAttrField is the only array this class grows during reading, so it is the only one
        /// trimmed.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref anyAttrField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDImgConfiguration();

        /// <summary>
        /// ImgPath's entry supplies null for every factory, because it is a single primitive
        /// string. Extension's entry supplies factories that create a new
        /// OSDImgConfigurationExtension.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("ImgPath", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "ImgPath", "http://www.onvif.org/ver10/schema", 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDImgConfiguration)o).ImgPath, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDImgConfiguration)o).ImgPath = (string)v; }, null, null, null, null, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.OSDImgConfigurationExtension), typeof(SharpOnvifCommon.Onvif.OSDImgConfigurationExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDImgConfiguration)o).Extension, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDImgConfiguration)o).Extension = (SharpOnvifCommon.Onvif.OSDImgConfigurationExtension)v; }, null, null, () => new SharpOnvifCommon.Onvif.OSDImgConfigurationExtension(), () => new SharpOnvifCommon.Onvif.OSDImgConfigurationExtension(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDImgConfiguration)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDImgConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v; }, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
    
    /// <summary>
    /// Same open-container shape as OSDConfigurationOptionsExtension: any child element and any
    /// attribute are captured and written back unchanged.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDImgConfigurationExtension : SharpOnvifCommon.Xml.XmlContract {
        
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

        protected override string XmlTypeName {
            get { return "OSDImgConfigurationExtension"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Accepts any element in any namespace, so reading never returns false here.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both captured arrays are trimmed once reading ends.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new OSDImgConfigurationExtension();

        /// <summary>
        /// Same two-entry table as the other extension class, with the casts bound to
        /// OSDImgConfigurationExtension instead.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDImgConfigurationExtension)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDImgConfigurationExtension)o).Any = (System.Xml.XmlElement[])v; }, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((SharpOnvifCommon.Onvif.OSDImgConfigurationExtension)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => { ((SharpOnvifCommon.Onvif.OSDImgConfigurationExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v; }, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
}
