/*
 * Maps ONVIF schema types to and from XML by hand, with each class overriding hooks of its base to
 * write attributes, write child content, read one attribute, read one child element and finish a
 * read. Writers emit child elements in the fixed sequence given by the Order values. Readers
 * switch on local name and namespace, so children may arrive in any order, and a repeated
 * single-valued element overwrites the earlier one. Repeated elements and open attributes or
 * elements are gathered with reader.Append into arrays that EndXmlRead then passes to reader.Trim.
 * Optional value-type members carry a separate Specified flag that reading sets and writing
 * checks.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ConfigDescription : XmlContract {
        /// <summary>
        /// Child elements of ConfigDescription. The reader fills them only from elements in the
        /// schema namespace, and the writer emits Parameters, each Messages entry, then Extension,
        /// in that order.
        /// </summary>
        private ItemListDescription parametersField;
        private ConfigDescriptionMessages[] messagesField;
        private ConfigDescriptionExtension extensionField;
        /// <summary>
        /// Name, fixed and maxInstances are unqualified attributes. Only an attribute with an empty
        /// namespace URI is stored in these fields; any other attribute goes to anyAttrField.
        /// </summary>
        private System.Xml.XmlQualifiedName nameField;
        /// <summary>
        /// fixedFieldSpecified records whether fixedField holds a value that was set. Reading a
        /// fixed attribute sets it, and the writer omits the attribute while it is false, so a
        /// default false is not written out as fixed.
        /// </summary>
        private bool fixedField;
        private bool fixedFieldSpecified;
        /// <summary>
        /// Kept as the raw attribute text despite the integer data type. Nothing here parses or
        /// range-checks it, so text such as "abc" is read and written back unchanged.
        /// </summary>
        private string maxInstancesField;
        /// <summary>
        /// Collects every attribute that ReadXmlAttribute does not map to a named field, including
        /// Name, fixed or maxInstances when they carry a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ItemListDescription Parameters {
            get => this.parametersField;
            set => this.parametersField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Messages", Order=1)]
        public ConfigDescriptionMessages[] Messages {
            get => this.messagesField;
            set => this.messagesField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ConfigDescriptionExtension Extension {
            get => this.extensionField;
            set => this.extensionField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName Name {
            get => this.nameField;
            set => this.nameField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @fixed {
            get => this.fixedField;
            set => this.fixedField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fixedSpecified {
            // Not serialized itself; it only decides whether WriteXmlAttributes writes the fixed
            // attribute.
            get => this.fixedFieldSpecified;
            set => this.fixedFieldSpecified = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string maxInstances {
            get => this.maxInstancesField;
            set => this.maxInstancesField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get => this.anyAttrField;
            set => this.anyAttrField = value;
        }

        /// <summary>
        /// Type name and namespace reported to the base class; the namespace is the same one every
        /// child element is checked against below.
        /// </summary>
        protected override string XmlTypeName => "ConfigDescription";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Name and maxInstances are written unconditionally, fixed appears only when
        /// fixedFieldSpecified is set, and the open attributes are written last.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Name",
                writer.QualifiedNameToString(this.nameField));
            if(this.fixedFieldSpecified)
                writer.WriteAttributeString(null, "fixed",
                    writer.ToXml(this.fixedField));
            writer.WriteAttributeString(null, "maxInstances",
                this.maxInstancesField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes children in schema order. A null messagesField writes no Messages elements, and
        /// each array item becomes its own Messages element.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            // Parameters and Extension pass a schema type name along with the element name, while
            // Messages passes null for both.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Parameters",
                this.parametersField, "http://www.onvif.org/ver10/schema", "ItemListDescription");

            if(this.messagesField != null)
                for(int c = 0; c < this.messagesField.Length; c++)
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Messages",
                        this.messagesField[c], null, null);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension",
                this.extensionField, "http://www.onvif.org/ver10/schema", "ConfigDescriptionExtension");
        }

        /// <summary>
        /// Always returns true, so every attribute is consumed. A recognized name with an empty
        /// namespace fills its field; anything else, including a known name that breaks out of its
        /// case because of a namespace, falls through to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch(reader.LocalName) {
            case "Name":
                if(string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.nameField = reader.ToQualifiedName(
                        reader.AttributeValue);
                    return true;
                }
                break;
            case "fixed":
                // Example: a fixed attribute in a foreign namespace fails this test and breaks. It
                // is then stored in AnyAttr, and fixedFieldSpecified stays false.
                if(string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.fixedField = reader.ToBoolean(
                        reader.AttributeValue);
                    // Set together with the value so that a later write reproduces the attribute.
                    this.fixedFieldSpecified = true;
                    return true;
                }
                break;
            case "maxInstances":
                if(string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.maxInstancesField = reader.AttributeValue;
                    return true;
                }
                break;
            }
            // Reached both for unknown names and for known names that carry a namespace.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Returns false for any child it does not recognize or whose namespace is not the schema
        /// namespace. A repeated Parameters or Extension element overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch(reader.LocalName) {
            case "Parameters":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.parametersField =
                        reader.ReadElementObject<ItemListDescription>(
                        () => new ItemListDescription());
                    return true;
                }
                break;
            case "Messages":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    // Messages may repeat. Each occurrence is read as a ConfigDescriptionMessages
                    // and appended, which keeps document order.
                    reader.Append(ref this.messagesField,
                        reader.ReadElementObject<ConfigDescriptionMessages>(
                            () => new ConfigDescriptionMessages()));
                    return true;
                }
                break;
            case "Extension":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.extensionField =
                        reader.ReadElementObject<ConfigDescriptionExtension>(
                        () => new ConfigDescriptionExtension());
                    return true;
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Runs after reading and applies Trim to the two arrays grown by Append. parametersField
        /// and extensionField are single objects and take no such step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.messagesField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ConfigDescriptionExtension : XmlContract {
        /// <summary>
        /// Holds every child element as a raw XmlElement, whatever its name or namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get => this.anyField;
            set => this.anyField = value;
        }

        protected override string XmlTypeName => "ConfigDescriptionExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the stored elements back through WriteAny in array order, which is the order they
        /// were read.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts any child element. It is always appended and true is returned, so no child is
        /// ever reported as unrecognized.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Applies Trim to the array that Append built during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }

    /// <remarks/>
    public class ConfigDescriptionMessages : MessageDescription {
        /// <summary>
        /// Adds a ParentTopic string to the members inherited from MessageDescription. No
        /// XmlTypeName override appears in this class.
        /// </summary>
        private string parentTopicField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ParentTopic {
            get => this.parentTopicField;
            set => this.parentTopicField = value;
        }

        /// <summary>
        /// Base content is written first, so ParentTopic follows every inherited child element.
        /// Swapping these two calls would change the element order.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "ParentTopic", this.parentTopicField);
        }

        /// <summary>
        /// Claims ParentTopic only in the schema namespace. Every other element, including a
        /// ParentTopic in another namespace, is passed to MessageDescription, and its result is
        /// returned.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if(reader.LocalName == "ParentTopic" &&
                    reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.parentTopicField = reader.ReadElementText();
                return true;
            }
            return base.ReadXmlElement(reader);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalyticsEngine))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalyticsEngineControl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalyticsEngineInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioDecoderConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioEncoder2Configuration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioEncoderConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioOutputConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioSourceConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MetadataConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MulticastAudioDecoderConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PTZConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoAnalyticsConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoEncoder2Configuration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoEncoderConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoOutputConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoSourceConfiguration))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ConfigurationEntity : XmlContract {
        /// <summary>
        /// Base type named by the XmlInclude attributes above. Name and UseCount are child
        /// elements, and token is an unqualified attribute.
        /// </summary>
        private string nameField;
        /// <summary>
        /// UseCount is an int, so a missing UseCount element leaves 0, and writing always emits a
        /// value.
        /// </summary>
        private int useCountField;
        private string tokenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get => this.nameField;
            set => this.nameField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int UseCount {
            get => this.useCountField;
            set => this.useCountField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token {
            get => this.tokenField;
            set => this.tokenField = value;
        }

        protected override string XmlTypeName => "ConfigurationEntity";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the token attribute unconditionally, whatever tokenField holds.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "token",
                this.tokenField);
        }

        /// <summary>
        /// Writes Name then UseCount, matching Order 0 and 1. Both are always written.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "Name", this.nameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "UseCount", writer.ToXml(this.useCountField));
        }

        /// <summary>
        /// Returns false for anything but an unqualified token, because this class has no open
        /// attribute array to store other attributes on.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if(reader.LocalName == "token" &&
                    string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.tokenField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads Name as text and UseCount through ToInt32. Unknown or foreign-namespace children
        /// return false, and a repeated child overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch(reader.LocalName) {
            case "Name":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.nameField = reader.ReadElementText();
                    return true;
                }
                break;
            case "UseCount":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.useCountField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ContinuousFocus : XmlContract {
        /// <summary>
        /// A single float Speed with no Specified flag. It is always written, so an unset instance
        /// emits Speed for the value 0.
        /// </summary>
        private float speedField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Speed {
            get => this.speedField;
            set => this.speedField = value;
        }

        protected override string XmlTypeName => "ContinuousFocus";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "Speed", writer.ToXml(this.speedField));
        }

        /// <summary>
        /// Only Speed in the schema namespace is accepted, and its text is converted by ToSingle.
        /// Any other element returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if(reader.LocalName == "Speed" &&
                    reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.speedField = reader.ToSingle(reader.ReadElementText());
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ContinuousFocusOptions : XmlContract {
        /// <summary>
        /// Speed here is a FloatRange object rather than a float, so it is read and written as a
        /// nested element instead of as text.
        /// </summary>
        private FloatRange speedField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FloatRange Speed {
            get => this.speedField;
            set => this.speedField = value;
        }

        protected override string XmlTypeName => "ContinuousFocusOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed",
                this.speedField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// ReadElementObject builds the FloatRange through the supplied factory. Any other element
        /// returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if(reader.LocalName == "Speed" &&
                    reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.speedField = reader.ReadElementObject<FloatRange>(
                    () => new FloatRange());
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DNSInformation : XmlContract {
        /// <summary>
        /// FromDHCP is a plain bool element with no Specified flag, so it is always written.
        /// </summary>
        private bool fromDHCPField;
        /// <summary>
        /// SearchDomain, DNSFromDHCP and DNSManual may repeat, and each array entry maps to one
        /// element of the same name.
        /// </summary>
        private string[] searchDomainField;
        /// <summary>
        /// Items are OnvifIPAddress objects but are written with the schema type name IPAddress.
        /// </summary>
        private OnvifIPAddress[] dNSFromDHCPField;
        private OnvifIPAddress[] dNSManualField;
        private DNSInformationExtension extensionField;
        /// <summary>
        /// Receives every attribute, because DNSInformation defines no named attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool FromDHCP {
            get => this.fromDHCPField;
            set => this.fromDHCPField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SearchDomain", Order=1, DataType="token")]
        public string[] SearchDomain {
            get => this.searchDomainField;
            set => this.searchDomainField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DNSFromDHCP", Order=2)]
        public OnvifIPAddress[] DNSFromDHCP {
            get => this.dNSFromDHCPField;
            set => this.dNSFromDHCPField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DNSManual", Order=3)]
        public OnvifIPAddress[] DNSManual {
            get => this.dNSManualField;
            set => this.dNSManualField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DNSInformationExtension Extension {
            get => this.extensionField;
            set => this.extensionField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get => this.anyAttrField;
            set => this.anyAttrField = value;
        }

        protected override string XmlTypeName => "DNSInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Order is FromDHCP, every SearchDomain, every DNSFromDHCP, every DNSManual, then
        /// Extension; a null array writes nothing for its name. Example: two search domains and one
        /// manual server give two SearchDomain elements followed by one DNSManual element.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "FromDHCP", writer.ToXml(this.fromDHCPField));
            if(this.searchDomainField != null)
                for(int c = 0; c < this.searchDomainField.Length; c++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema",
                        "SearchDomain", this.searchDomainField[c]);
            if(this.dNSFromDHCPField != null)
                for(int c = 0; c < this.dNSFromDHCPField.Length; c++)
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "DNSFromDHCP",
                        this.dNSFromDHCPField[c], "http://www.onvif.org/ver10/schema", "IPAddress");
            if(this.dNSManualField != null)
                for(int c = 0; c < this.dNSManualField.Length; c++)
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "DNSManual",
                        this.dNSManualField[c], "http://www.onvif.org/ver10/schema", "IPAddress");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension",
                this.extensionField, "http://www.onvif.org/ver10/schema", "DNSInformationExtension");
        }

        /// <summary>
        /// Every attribute is appended to anyAttrField, and true is returned.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Children may come in any order; only the schema namespace is required. Repeated list
        /// elements are appended in document order, a second FromDHCP or Extension replaces the
        /// first, and anything else returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch(reader.LocalName) {
            case "FromDHCP":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.fromDHCPField = reader.ToBoolean(
                        reader.ReadElementText());
                    return true;
                }
                break;
            case "SearchDomain":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    reader.Append(ref this.searchDomainField,
                        reader.ReadElementText());
                    return true;
                }
                break;
            case "DNSFromDHCP":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    reader.Append(ref this.dNSFromDHCPField,
                        reader.ReadElementObject<OnvifIPAddress>(
                            () => new OnvifIPAddress()));
                    return true;
                }
                break;
            case "DNSManual":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    reader.Append(ref this.dNSManualField,
                        reader.ReadElementObject<OnvifIPAddress>(
                            () => new OnvifIPAddress()));
                    return true;
                }
                break;
            case "Extension":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.extensionField =
                        reader.ReadElementObject<DNSInformationExtension>(
                        () => new DNSInformationExtension());
                    return true;
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Trims each of the four arrays that Append may have grown; extensionField is a single
        /// object and is not trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.searchDomainField);
            reader.Trim(ref this.dNSFromDHCPField);
            reader.Trim(ref this.dNSManualField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DNSInformationExtension : XmlContract {
        /// <summary>
        /// Open content: every child element is appended raw by ReadXmlElement and written back
        /// with WriteAny.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get => this.anyField;
            set => this.anyField = value;
        }

        protected override string XmlTypeName => "DNSInformationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so whatever child elements an extension holds are kept rather than
        /// rejected.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/pacs")]
    public class DataEntity : XmlContract {
        /// <summary>
        /// This type's namespace is the pacs namespace, not the schema namespace used by the other
        /// classes here. It carries only the unqualified token attribute and writes no child
        /// content of its own.
        /// </summary>
        private string tokenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token {
            get => this.tokenField;
            set => this.tokenField = value;
        }

        protected override string XmlTypeName => "DataEntity";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/pacs";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "token",
                this.tokenField);
        }

        /// <summary>
        /// Returns false for any attribute other than an unqualified token, so such attributes are
        /// not kept.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if(reader.LocalName == "token" &&
                    string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.tokenField = reader.AttributeValue;
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Date : XmlContract {
        /// <summary>
        /// Stored as three independent ints. Nothing here checks that Month is 1 to 12 or that Day
        /// fits the month, so a Month of 13 read from XML is kept as 13.
        /// </summary>
        private int yearField;
        private int monthField;
        private int dayField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Year {
            get => this.yearField;
            set => this.yearField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Month {
            get => this.monthField;
            set => this.monthField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Day {
            get => this.dayField;
            set => this.dayField = value;
        }

        protected override string XmlTypeName => "Date";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Always writes Year, Month and Day in that order, so a new Date writes three zero values.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Year",
                writer.ToXml(this.yearField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Month",
                writer.ToXml(this.monthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Day",
                writer.ToXml(this.dayField));
        }

        /// <summary>
        /// Each part is parsed with ToInt32 from the element text. A repeated part overwrites the
        /// earlier one, and an unknown child returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch(reader.LocalName) {
            case "Year":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.yearField = reader.ToInt32(
                        reader.ReadElementText());
                    return true;
                }
                break;
            case "Month":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.monthField = reader.ToInt32(
                        reader.ReadElementText());
                    return true;
                }
                break;
            case "Day":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.dayField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DateTimeRange : XmlContract {
        /// <summary>
        /// From and Until are DateTime values converted by reader.ToDateTime and writer.ToXml. No
        /// check here requires From to come before Until.
        /// </summary>
        private System.DateTime fromField;
        private System.DateTime untilField;
        /// <summary>
        /// Open content: any child other than From or Until in the schema namespace is stored here.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime From {
            get => this.fromField;
            set => this.fromField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime Until {
            get => this.untilField;
            set => this.untilField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get => this.anyField;
            set => this.anyField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get => this.anyAttrField;
            set => this.anyAttrField = value;
        }

        protected override string XmlTypeName => "DateTimeRange";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// From and Until are always written before the open elements, matching Order 0, 1 and 2.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "From", writer.ToXml(this.fromField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "Until", writer.ToXml(this.untilField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true. From and Until in the schema namespace are parsed, and every other
        /// element falls out of the switch and is appended to anyField; for example, a From in
        /// another namespace ends up there.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch(reader.LocalName) {
            case "From":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.fromField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                }
                break;
            case "Until":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.untilField = reader.ToDateTime(
                        reader.ReadElementText());
                    return true;
                }
                break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both open arrays are trimmed once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Defogging : XmlContract {
        /// <summary>
        /// Mode is free text and is always written; Level is optional and is paired with
        /// levelFieldSpecified.
        /// </summary>
        private string modeField;
        private float levelField;
        /// <summary>
        /// Set when a Level element is read. While it is false the writer skips Level, so a level
        /// of 0 and an absent level stay distinct.
        /// </summary>
        private bool levelFieldSpecified;
        private DefoggingExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Mode {
            get => this.modeField;
            set => this.modeField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Level {
            get => this.levelField;
            set => this.levelField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelSpecified {
            get => this.levelFieldSpecified;
            set => this.levelFieldSpecified = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DefoggingExtension Extension {
            get => this.extensionField;
            set => this.extensionField = value;
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get => this.anyAttrField;
            set => this.anyAttrField = value;
        }

        protected override string XmlTypeName => "Defogging";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes Mode, then Level only if it is specified, then Extension. Example: a Level of 0.5
        /// with levelFieldSpecified false writes no Level element at all.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema",
                "Mode", this.modeField);
            if(this.levelFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema",
                    "Level", writer.ToXml(this.levelField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension",
                this.extensionField, "http://www.onvif.org/ver10/schema", "DefoggingExtension");
        }

        /// <summary>
        /// All attributes are open, so each one is appended and accepted.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Unknown children return false here, unlike DateTimeRange, because this class has no open
        /// element array outside Extension.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch(reader.LocalName) {
            case "Mode":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.modeField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Level":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.levelField = reader.ToSingle(
                        reader.ReadElementText());
                    // Marks Level as present so that writing it back emits the element.
                    this.levelFieldSpecified = true;
                    return true;
                }
                break;
            case "Extension":
                if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.extensionField =
                        reader.ReadElementObject<DefoggingExtension>(
                        () => new DefoggingExtension());
                    return true;
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// anyAttrField is the only array that Append grows in this class, so it is the only one
        /// trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DefoggingExtension : XmlContract {
        /// <summary>
        /// Collects every child element raw: ReadXmlElement accepts all of them, WriteXmlContent
        /// writes them back, and EndXmlRead trims the array.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get => this.anyField;
            set => this.anyField = value;
        }

        protected override string XmlTypeName => "DefoggingExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
