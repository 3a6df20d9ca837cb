/*
 * Maps an analytics human-face description to and from XML in the humanface namespace. The
 * description has seventeen optional named children and two catch-all arrays, one for elements and
 * one for attributes that are not mapped. Writing goes through WriteXmlAttributes and
 * WriteXmlContent, which emit the children in the same sequence as the Order values on the
 * properties. Reading goes through ReadXmlAttribute and ReadXmlElement, which take one node at a
 * time from the reader; EndXmlRead then passes both catch-all arrays to the reader. Temperature is
 * the only value-type child, so a separate Specified flag records whether it is present. A lazily
 * built, shared XmlMember table describes the same members for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    using System.Threading;
    using System;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class HumanFace : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Age range, stored as an IntRange contract. It stays null until it is set or an Age
        /// element is read.
        /// </summary>
        private IntRange ageField;
        
        /// <summary>
        /// Gender text, copied from the element exactly as read. Nothing here checks it against a
        /// set of allowed values.
        /// </summary>
        private string genderField;
        
        /// <summary>
        /// Temperature value. A float cannot be null, so this defaults to 0. It only counts as
        /// present while temperatureFieldSpecified is true.
        /// </summary>
        private float temperatureField;
        
        /// <summary>
        /// Presence flag for Temperature. WriteXmlContent checks it before writing, and
        /// ReadXmlElement sets it when a Temperature element is parsed. The Temperature setter
        /// never changes it, so the two must be kept in step by the caller.
        /// </summary>
        private bool temperatureFieldSpecified;
        
        /// <summary>
        /// Free-text child. It is read with ReadElementText and written with WriteElementString,
        /// and no parsing or validation is done here.
        /// </summary>
        private string complexionField;
        
        private string facialShapeField;
        
        /// <summary>
        /// Nested contract, read through ReadElementObject using a fresh Hair instance. Eyebrow,
        /// Eye, Nose, FacialHair, PoseAngle, Accessory and AdditionalFeatures follow the same
        /// pattern, each with its own type.
        /// </summary>
        private Hair hairField;
        
        private Eyebrow eyebrowField;
        
        private Eye eyeField;
        
        /// <summary>
        /// Ear is plain text, unlike the neighbouring Eye and Nose, which are nested contracts.
        /// </summary>
        private string earField;
        
        private Nose noseField;
        
        private FacialHair facialHairField;
        
        /// <summary>
        /// Lip, Chin and Expression are plain strings, handled like Gender on both the read and
        /// write paths.
        /// </summary>
        private string lipField;
        
        private string chinField;
        
        private string expressionField;
        
        /// <summary>
        /// Nested PoseAngle contract. Its element name and its type name are both PoseAngle in the
        /// humanface namespace.
        /// </summary>
        private PoseAngle poseAngleField;
        
        private Accessory accessoryField;
        
        private AdditionalFeatures additionalFeaturesField;
        
        /// <summary>
        /// Collects child elements that ReadXmlElement does not map. This includes elements that
        /// have a known local name but a different namespace URI. WriteXmlContent writes these
        /// last.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute on the HumanFace element, because ReadXmlAttribute sends each
        /// one here without checking its name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntRange Age {
            // Returns the stored reference directly. Reads and writes go through the backing
            // field, not through this property.
            get {
                return this.ageField;
            }
            set {
                this.ageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float Temperature {
            // Setting Temperature alone does not get it serialized. For example, Temperature =
            // 36.5 with TemperatureSpecified still false makes WriteXmlContent skip the element
            // entirely.
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            // XmlIgnore keeps the flag itself out of the XML. Under the XmlSerializer convention,
            // a bool named after a member plus "Specified" controls whether that member is
            // emitted. The hand-written writer below applies the same rule.
            get {
                return this.temperatureFieldSpecified;
            }
            set {
                this.temperatureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Complexion {
            get {
                return this.complexionField;
            }
            set {
                this.complexionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string FacialShape {
            get {
                return this.facialShapeField;
            }
            set {
                this.facialShapeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Hair Hair {
            // Hair is the sixth child (Order 5). The Order values on these properties match the
            // write sequence in WriteXmlContent and the Order entries in BuildXmlMembers.
            get {
                return this.hairField;
            }
            set {
                this.hairField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Eyebrow Eyebrow {
            get {
                return this.eyebrowField;
            }
            set {
                this.eyebrowField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Eye Eye {
            get {
                return this.eyeField;
            }
            set {
                this.eyeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Ear {
            get {
                return this.earField;
            }
            set {
                this.earField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Nose Nose {
            get {
                return this.noseField;
            }
            set {
                this.noseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public FacialHair FacialHair {
            // FacialHair is a nested contract whose element name and type name are both
            // FacialHair.
            get {
                return this.facialHairField;
            }
            set {
                this.facialHairField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Lip {
            get {
                return this.lipField;
            }
            set {
                this.lipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Chin {
            get {
                return this.chinField;
            }
            set {
                this.chinField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string Expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public PoseAngle PoseAngle {
            get {
                return this.poseAngleField;
            }
            set {
                this.poseAngleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public Accessory Accessory {
            get {
                return this.accessoryField;
            }
            set {
                this.accessoryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public AdditionalFeatures AdditionalFeatures {
            // AdditionalFeatures is the last named child (Order 16). Only the Any wildcard follows
            // it.
            get {
                return this.additionalFeaturesField;
            }
            set {
                this.additionalFeaturesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=17)]
        public System.Xml.XmlElement[] Any {
            // Wildcard elements at Order 17. A null array means no extra elements were captured or
            // set.
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            // Wildcard attributes. WriteXmlAttributes writes them, and they are the only
            // attributes HumanFace emits.
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Local type name reported to the base contract. It matches the XmlType attribute on the
        /// class.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "HumanFace";
            }
        }

        /// <summary>
        /// Namespace reported to the base contract. It is the same URI that every named child
        /// element uses and that ReadXmlElement checks.
        /// </summary>
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanface";
            }
        }

        /// <summary>
        /// HumanFace has no named attributes, so only the captured or assigned AnyAttr entries are
        /// written.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits the children in Order 0 to 17. The sequence here, the XmlElementAttribute Order
        /// values and the BuildXmlMembers Order values must change together, or the metadata will
        /// disagree with the output.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The Age element name is in the humanface namespace, but its IntRange type comes from
            // the ver10 schema namespace. That is why the last two arguments differ from the
            // first.
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Age",
                this.ageField,
                @"http://www.onvif.org/ver10/schema",
                "IntRange");
            // String children are passed to WriteElementString as they are. What happens when the
            // value is null is decided by that method, not here.
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Gender",
                this.genderField);
            // Temperature is written only when the flag is set. A value of 0 with the flag false
            // produces nothing, while a value of 0 with the flag true produces an element.
            if (this.temperatureFieldSpecified) {
                // The float is converted through writer.ToXml, so its text format is set by the
                // writer rather than by float.ToString.
                writer.WriteElementString(
                    "http://www.onvif.org/ver20/analytics/humanface",
                    "Temperature",
                    writer.ToXml(this.temperatureField));
            }
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Complexion",
                this.complexionField);
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "FacialShape",
                this.facialShapeField);
            // Contract children pass their own type name and type namespace. For Hair, both match
            // the element's name and namespace.
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Hair",
                this.hairField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "Hair");
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Eyebrow",
                this.eyebrowField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "Eyebrow");
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Eye",
                this.eyeField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "Eye");
            // Ear sits between the Eye and Nose contracts in the sequence, so it must stay between
            // those two calls.
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Ear",
                this.earField);
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Nose",
                this.noseField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "Nose");
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "FacialHair",
                this.facialHairField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "FacialHair");
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Lip",
                this.lipField);
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Chin",
                this.chinField);
            writer.WriteElementString(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Expression",
                this.expressionField);
            // PoseAngle is written after Expression and before Accessory, following its Order of
            // 14.
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "PoseAngle",
                this.poseAngleField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "PoseAngle");
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "Accessory",
                this.accessoryField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "Accessory");
            writer.WriteElement(
                "http://www.onvif.org/ver20/analytics/humanface",
                "AdditionalFeatures",
                this.additionalFeaturesField,
                @"http://www.onvif.org/ver20/analytics/humanface",
                "AdditionalFeatures");
            // Wildcard elements are written after all named children. An unknown element that
            // appeared early in the input therefore moves to the end on a round trip.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is appended to the wildcard array whatever its name or namespace.
        /// Returning true reports it as handled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first, then on namespace. A known name in the wrong namespace
        /// breaks out of the switch and is captured as an unknown element, like any unlisted name.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Each case assigns its field, so a repeated element replaces the earlier value. For
            // example, two Gender elements leave only the second string.
            switch (reader.LocalName) {
                case "Age":
                {
                    // An Age element in a different namespace is not parsed as an IntRange. It
                    // falls through and ends up in anyField instead.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // ReadElementObject is given a factory for a new IntRange, so each read builds
                    // a fresh object rather than filling the old one.
                    this.ageField = reader.ReadElementObject<IntRange>(delegate { return new IntRange(); });
                    return true;
                }
                case "Gender":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // The element's text becomes the string value as it is.
                    this.genderField = reader.ReadElementText();
                    return true;
                }
                // Temperature is the one case that both converts its text and sets a presence
                // flag.
                case "Temperature":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // The text is converted by reader.ToSingle. If that call throws, neither the
                    // value nor the flag below is changed, because both assignments come after it
                    // returns.
                    this.temperatureField = reader.ToSingle(reader.ReadElementText());
                    // Marks Temperature as present so a later write emits it again. Without this
                    // line, a parsed temperature would be lost on the next write.
                    this.temperatureFieldSpecified = true;
                    return true;
                }
                case "Complexion":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.complexionField = reader.ReadElementText();
                    return true;
                }
                case "FacialShape":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.facialShapeField = reader.ReadElementText();
                    return true;
                }
                case "Hair":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // Each nested contract is read into a new instance made by the delegate.
                    this.hairField = reader.ReadElementObject<Hair>(delegate { return new Hair(); });
                    return true;
                }
                case "Eyebrow":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.eyebrowField = reader.ReadElementObject<Eyebrow>(delegate { return new Eyebrow(); });
                    return true;
                }
                case "Eye":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.eyeField = reader.ReadElementObject<Eye>(delegate { return new Eye(); });
                    return true;
                }
                // Ear is read as text, unlike the contract cases around it.
                case "Ear":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.earField = reader.ReadElementText();
                    return true;
                }
                case "Nose":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.noseField = reader.ReadElementObject<Nose>(delegate { return new Nose(); });
                    return true;
                }
                case "FacialHair":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.facialHairField = reader.ReadElementObject<FacialHair>(delegate { return new FacialHair(); });
                    return true;
                }
                case "Lip":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.lipField = reader.ReadElementText();
                    return true;
                }
                case "Chin":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.chinField = reader.ReadElementText();
                    return true;
                }
                case "Expression":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.expressionField = reader.ReadElementText();
                    return true;
                }
                case "PoseAngle":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // PoseAngle is read into a new instance, like the other nested contracts.
                    this.poseAngleField = reader.ReadElementObject<PoseAngle>(delegate { return new PoseAngle(); });
                    return true;
                }
                case "Accessory":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.accessoryField = reader.ReadElementObject<Accessory>(delegate { return new Accessory(); });
                    return true;
                }
                case "AdditionalFeatures":
                {
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.additionalFeaturesField = reader.ReadElementObject<AdditionalFeatures>(delegate { return new AdditionalFeatures(); });
                    return true;
                }
            }
            // Reached for unlisted names and for namespace mismatches. The element is read whole
            // and appended to anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            // Always reports the element as handled, so nothing is left for the caller to skip.
            return true;
        }

        /// <summary>
        /// Runs after reading. It passes both catch-all arrays by reference to reader.Trim, so any
        /// change Trim makes to the arrays Append filled is stored back in the fields.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Shared member table for all HumanFace instances. It stays null until GetXmlMembers is
        /// first called.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Metadata handling for HumanFace.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // LazyInitializer.EnsureInitialized builds the table on first use. If threads race,
            // BuildXmlMembers may run more than once, but only one array is stored and every
            // caller gets that same array.
            return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Metadata handling for HumanFace.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Create a blank instance of HumanFace.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            // Returns an empty HumanFace: all reference children are null, Temperature is 0 and
            // TemperatureSpecified is false, so writing it produces no Temperature element.
            return new HumanFace();
        }

        /// <summary>
        /// Describes each serialized member for metadata-driven code: its XML name, namespace,
        /// order, kind, and delegates that get and set it on a HumanFace passed as object.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Holds nineteen entries: the seventeen named children in Order 0 to 16, then Any at
            // Order 17 and AnyAttr. Contract children have object and item factories, strings have
            // none, and Temperature alone has HasValue delegates wired to TemperatureSpecified.
            // The wildcards use an empty Name, a null Namespace and array factories, and only Any
            // is marked not nillable.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(
                    "Age",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.IntRange),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.IntRange),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "Age",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 0,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Age,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Age = (global::SharpOnvifCommon.Onvif.IntRange)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.IntRange(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.IntRange()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Gender",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Gender",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 1,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Gender,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Gender = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Temperature",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(float),
                    ItemMemberType: typeof(float),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Temperature",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 2,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Temperature,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Temperature = (float)v,
                    HasValueGetter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).TemperatureSpecified,
                    HasValueSetter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).TemperatureSpecified = v,
                    ObjectFactory: () => (float)0f,
                    ItemFactory: () => (float)0f),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Complexion",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Complexion",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 3,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Complexion,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Complexion = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "FacialShape",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "FacialShape",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 4,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).FacialShape,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).FacialShape = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Hair",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.Hair),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.Hair),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "Hair",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 5,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Hair,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Hair = (global::SharpOnvifCommon.Onvif.Hair)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.Hair(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.Hair()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Eyebrow",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.Eyebrow),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.Eyebrow),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "Eyebrow",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 6,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Eyebrow,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Eyebrow = (global::SharpOnvifCommon.Onvif.Eyebrow)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.Eyebrow(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.Eyebrow()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Eye",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.Eye),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.Eye),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "Eye",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 7,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Eye,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Eye = (global::SharpOnvifCommon.Onvif.Eye)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.Eye(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.Eye()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Ear",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Ear",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 8,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Ear,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Ear = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Nose",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.Nose),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.Nose),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "Nose",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 9,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Nose,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Nose = (global::SharpOnvifCommon.Onvif.Nose)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.Nose(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.Nose()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "FacialHair",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.FacialHair),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.FacialHair),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "FacialHair",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 10,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).FacialHair,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).FacialHair = (global::SharpOnvifCommon.Onvif.FacialHair)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.FacialHair(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.FacialHair()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Lip",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Lip",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 11,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Lip,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Lip = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Chin",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Chin",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 12,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Chin,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Chin = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Expression",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(string),
                    ItemMemberType: typeof(string),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    IsArray: false,
                    Name: "Expression",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 13,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Expression,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Expression = (string)v),
                new SharpOnvifCommon.Xml.XmlMember(
                    "PoseAngle",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.PoseAngle),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.PoseAngle),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "PoseAngle",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 14,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).PoseAngle,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).PoseAngle = (global::SharpOnvifCommon.Onvif.PoseAngle)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.PoseAngle(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.PoseAngle()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Accessory",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.Accessory),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.Accessory),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "Accessory",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 15,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Accessory,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Accessory = (global::SharpOnvifCommon.Onvif.Accessory)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.Accessory(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.Accessory()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "AdditionalFeatures",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    XmlMemberType: typeof(global::SharpOnvifCommon.Onvif.AdditionalFeatures),
                    ItemMemberType: typeof(global::SharpOnvifCommon.Onvif.AdditionalFeatures),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    IsArray: false,
                    Name: "AdditionalFeatures",
                    Namespace: "http://www.onvif.org/ver20/analytics/humanface",
                    Order: 16,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).AdditionalFeatures,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).AdditionalFeatures = (global::SharpOnvifCommon.Onvif.AdditionalFeatures)v,
                    ObjectFactory: () => new global::SharpOnvifCommon.Onvif.AdditionalFeatures(),
                    ItemFactory: () => new global::SharpOnvifCommon.Onvif.AdditionalFeatures()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Any",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                    XmlMemberType: typeof(global::System.Xml.XmlElement[]),
                    ItemMemberType: typeof(global::System.Xml.XmlElement),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                    IsArray: true,
                    Name: "",
                    Namespace: null,
                    Order: 17,
                    IsNillable: false,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Any,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).Any = (global::System.Xml.XmlElement[])v,
                    ObjectFactory: () => new global::System.Xml.XmlElement[0],
                    ArrayFactory: n => new global::System.Xml.XmlElement[n]),
                new SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                    XmlMemberType: typeof(global::System.Xml.XmlAttribute[]),
                    ItemMemberType: typeof(global::System.Xml.XmlAttribute),
                    ValueKind: SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                    IsArray: true,
                    Name: "",
                    Namespace: null,
                    Order: 0,
                    IsNillable: true,
                    Getter: o => ((global::SharpOnvifCommon.Onvif.HumanFace)o).AnyAttr,
                    Setter: (o, v) => ((global::SharpOnvifCommon.Onvif.HumanFace)o).AnyAttr = (global::System.Xml.XmlAttribute[])v,
                    ObjectFactory: () => new global::System.Xml.XmlAttribute[0],
                    ArrayFactory: n => new global::System.Xml.XmlAttribute[n]),
            };
        }
    }
}
