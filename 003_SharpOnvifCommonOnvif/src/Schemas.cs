/*
 * Defines XML data contracts for ONVIF schema types and WS-BaseFaults types. Each class keeps its
 * values in private fields behind plain properties and serializes itself by overriding hooks of
 * the XmlContract base class. For output, WriteXmlAttributes emits attributes and WriteXmlContent
 * emits child elements in the order given by the Order values on the properties. For input, the
 * reader hands attributes, child elements and text to ReadXmlAttribute, ReadXmlElement and
 * ReadXmlText, and EndXmlRead runs afterwards to finish the arrays that were built with the
 * reader's Append. Most classes match known children by both local name and namespace and collect
 * everything else into Any and AnyAttr arrays, so extension content survives a read and write.
 * Optional value-typed elements are paired with a Specified flag that decides whether they are
 * written.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Xml.Serialization;

    /// <summary>
    /// A named file with an attachment payload. This class has no Any fallback and no attribute
    /// handling, so only a Name and a Data child in the ver10 schema namespace are taken; every
    /// other element is refused by ReadXmlElement returning false.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class BackupFile : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string nameField;
        
        /// <summary>
        /// The nested attachment contract. It is written with its declared schema type
        /// AttachmentData in the ver10 schema namespace and is read back through a factory-created
        /// instance.
        /// </summary>
        private AttachmentData dataField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AttachmentData Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <summary>
        /// XmlTypeName and XmlTypeNamespace give the schema type name and namespace for this class.
        /// The pair matches the XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "BackupFile";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes Name and then Data, the same sequence as Order 0 and 1 on the properties. Unlike
        /// the classes below, this method has no WriteAny call, because the class stores no
        /// extension content.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Data", this.dataField, "http://www.onvif.org/ver10/schema", "AttachmentData");
        }

        /// <summary>
        /// Each case checks the namespace as well as the local name. A Name element in any
        /// namespace other than ver10 schema hits break and ends with false, the same result as a
        /// completely unknown element. For example, a Name element in the humanbody namespace is
        /// not stored in nameField.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.nameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Data":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The lambda lets the reader create a new AttachmentData and fill it from
                        // the element's content. The result replaces any earlier value, so if Data
                        // appears twice, the last one is kept.
                        this.dataField = reader.ReadElementObject<AttachmentData>(() => new AttachmentData());
                        return true;
                    }
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// A bag description in the humanbody namespace: a category string, a color, and open extension
    /// content. Unknown elements and all attributes are kept rather than rejected.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Bag : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string categoryField;
        
        private ColorDescriptor colorField;
        
        /// <summary>
        /// Collects every child element that ReadXmlElement does not match to Category or Color. It
        /// is written back after the named elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute, because ReadXmlAttribute claims each one without checking its
        /// name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorDescriptor Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "Bag";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        /// <summary>
        /// Writes back whatever attributes were collected into anyAttrField. The class declares no
        /// named attributes of its own.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
            // The Color element belongs to the humanbody namespace, but its content type
            // ColorDescriptor lives in the ver10 schema namespace. That is why the element
            // namespace and the type namespace passed here differ, and why the read side checks
            // for humanbody.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// No attribute is recognised by name, so each one is appended to anyAttrField and true is
        /// returned. No attribute is ever refused here.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Named children are matched on local name plus the humanbody namespace. Anything that
        /// misses falls through to the Any append and still returns true. For example, a Category
        /// element in the ver10 schema namespace does not fill categoryField; it lands in Any and
        /// is re-emitted after Color by WriteAny.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Category":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        this.categoryField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        this.colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor());
                        return true;
                    }
                    break;
            }
            // The catch-all append also covers named elements in the wrong namespace, not only
            // unknown names.
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Each array filled through Append during reading is passed to Trim here. A new array
        /// field filled the same way would need its own Trim call in this method.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
            reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Barcode data and barcode type, each carried as a StringLikelihood, plus an optional PPM
    /// number and open extension content. All of these are in the ver10 schema namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class BarcodeInfo : SharpOnvifCommon.Xml.XmlContract
    {
        
        private StringLikelihood dataField;
        
        private StringLikelihood typeField;
        
        /// <summary>
        /// A float cannot be null, so this field alone cannot show whether PPM was present.
        /// pPMFieldSpecified carries that information.
        /// </summary>
        private float pPMField;

        /// <summary>
        /// Decides whether PPM is written. It is set to true when PPM is read and is otherwise left
        /// to the caller.
        /// </summary>
        private bool pPMFieldSpecified;

        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public StringLikelihood Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StringLikelihood Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <summary>
        /// The setter does not touch PPMSpecified. A caller who sets only PPM gets no PPM element
        /// on output until PPMSpecified is also set to true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float PPM
        {
            get
            {
                return this.pPMField;
            }
            set
            {
                this.pPMField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of XmlSerializer output; it only governs whether PPM
        /// is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PPMSpecified
        {
            get
            {
                return this.pPMFieldSpecified;
            }
            set
            {
                this.pPMFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "BarcodeInfo";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Data and Type are both StringLikelihood contracts, written under different element
            // names with the same schema type.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Data", this.dataField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Type", this.typeField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            // Example: PPM = 2.5 with PPMSpecified false writes no PPM element at all. With
            // PPMSpecified true, it writes a PPM element holding the text that writer.ToXml
            // produces for 2.5.
            if (this.pPMFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PPM", writer.ToXml(this.pPMField));
            }
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every attribute into anyAttrField, the same way Bag does.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Data":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dataField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                        return true;
                    }
                    break;
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.typeField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                        return true;
                    }
                    break;
                case "PPM":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The element text is converted with reader.ToSingle. The flag is then
                        // raised so that a read followed by a write emits PPM again.
                        this.pPMField = reader.ToSingle(reader.ReadElementText());
                        this.pPMFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Data, Type or PPM in a foreign namespace, and any unknown element, end up here in
            // Any.
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both extension arrays built by Append during reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
            reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
        }
    }

    // The WS-BaseFaults base fault type. The XmlInclude attributes list the fault types derived
    // from it so that XmlSerializer recognises them where a BaseFaultType is expected. The
    // hand-written read and write methods below cover only the members declared on this class.
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsrf/bf-2")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidFilterFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidMessageContentExpressionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidProducerPropertiesExpressionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidTopicExpressionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MultipleTopicsSpecifiedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoCurrentMessageOnTopicFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotifyMessageNotSupportedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PauseFailedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceUnavailableFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceUnknownFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResumeFailedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscribeCreationFailedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicExpressionDialectUnknownFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicNotSupportedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToCreatePullPointFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToDestroyPullPointFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToDestroySubscriptionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToGetMessagesFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnacceptableInitialTerminationTimeFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnacceptableTerminationTimeFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnrecognizedPolicyRequestFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnsupportedPolicyRequestFaultType))]
    public class BaseFaultType : SharpOnvifCommon.Xml.XmlContract
    {
        
        // Any has Order 0, so extension elements are written before Timestamp. This holds no
        // matter where they appeared in the input.
        private System.Xml.XmlElement[] anyField;
        
        // DateTime is a value type and has no Specified flag, so Timestamp is always written. If
        // it was never set, the default DateTime value is written.
        private System.DateTime timestampField;
        
        private EndpointReferenceType originatorField;
        
        private BaseFaultTypeErrorCode errorCodeField;
        
        // Each entry becomes its own Description element. Entries are appended in the order they
        // are read.
        private BaseFaultTypeDescription[] descriptionField;
        
        // Holds the single element that sits inside a FaultCause wrapper. The wrapper element
        // itself is not stored.
        private System.Xml.XmlElement faultCauseField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime Timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EndpointReferenceType Originator
        {
            get
            {
                return this.originatorField;
            }
            set
            {
                this.originatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BaseFaultTypeErrorCode ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }

        // The explicit element name keeps each array entry serialized as a Description element.
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=4)]
        public BaseFaultTypeDescription[] Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.Xml.XmlElement FaultCause
        {
            get
            {
                return this.faultCauseField;
            }
            set
            {
                this.faultCauseField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "BaseFaultType";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://docs.oasis-open.org/wsrf/bf-2";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        // The output order is Any, Timestamp, Originator, ErrorCode, each Description, then
        // FaultCause, following Order 0 to 5.
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Elements collected into Any from anywhere in the input come out first. For example,
            // an unknown element that followed Description in the input is written before
            // Timestamp.
            writer.WriteAny(this.anyField);
            writer.WriteElementString("http://docs.oasis-open.org/wsrf/bf-2", "Timestamp", writer.ToXml(this.timestampField));
            // Originator is an element in the bf-2 namespace whose content type
            // EndpointReferenceType is from the WS-Addressing namespace, so two different
            // namespaces are passed.
            writer.WriteElement("http://docs.oasis-open.org/wsrf/bf-2", "Originator", this.originatorField, "http://www.w3.org/2005/08/addressing", "EndpointReferenceType");
            // BaseFaultTypeErrorCode and BaseFaultTypeDescription override no XmlTypeName. They
            // are passed here with a null type name and a null type namespace.
            writer.WriteElement("http://docs.oasis-open.org/wsrf/bf-2", "ErrorCode", this.errorCodeField, null, null);
            // A null array writes no Description elements; an empty array also writes none.
            if (this.descriptionField != null)
            {
                for (int i = 0; i < this.descriptionField.Length; i++)
                {
                    writer.WriteElement("http://docs.oasis-open.org/wsrf/bf-2", "Description", this.descriptionField[i], null, null);
                }
            }
            // FaultCause is written only when set. Its content is produced as a start tag, the
            // stored element, and an end tag, which is the shape ReadWrappedElement takes apart on
            // input.
            if (this.faultCauseField != null)
            {
                writer.WriteStartElement("http://docs.oasis-open.org/wsrf/bf-2", "FaultCause");
                writer.WriteAnyElement(this.faultCauseField);
                writer.WriteEndElement();
            }
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        // Named children must be in the bf-2 namespace. Elements that don't match, including named
        // ones in another namespace, go to Any.
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Timestamp":
                    if (reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")
                    {
                        // The element text is converted with reader.ToDateTime; the conversion
                        // rules are those of the reader.
                        this.timestampField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Originator":
                    if (reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")
                    {
                        this.originatorField = reader.ReadElementObject<EndpointReferenceType>(() => new EndpointReferenceType());
                        return true;
                    }
                    break;
                case "ErrorCode":
                    if (reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")
                    {
                        this.errorCodeField = reader.ReadElementObject<BaseFaultTypeErrorCode>(() => new BaseFaultTypeErrorCode());
                        return true;
                    }
                    break;
                case "Description":
                    if (reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")
                    {
                        // Each Description element read is appended, so repeated elements
                        // accumulate rather than overwrite. For example, two Description elements
                        // tagged en and de yield an array of two entries in that order.
                        reader.Append<BaseFaultTypeDescription>(ref this.descriptionField, reader.ReadElementObject<BaseFaultTypeDescription>(() => new BaseFaultTypeDescription()));
                        return true;
                    }
                    break;
                case "FaultCause":
                    if (reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")
                    {
                        // Reads the wrapper and stores only the element inside it, mirroring the
                        // start/element/end sequence used when writing.
                        this.faultCauseField = reader.ReadWrappedElement();
                        return true;
                    }
                    break;
            }
            // Fallback for all elements not claimed above; they are written back at the front of
            // the content.
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        // Trims all three arrays filled by Append: Any, Description and AnyAttr.
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
            reader.Trim<BaseFaultTypeDescription>(ref this.descriptionField);
            reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// One Description entry of a fault: its text content together with an optional xml:lang
    /// attribute. It has no XmlTypeName override and no element handling, so it carries only that
    /// text and that attribute.
    /// </summary>
    public class BaseFaultTypeDescription : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string valueField;

        private string langField;

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        /// <summary>
        /// A qualified attribute in the XML namespace, so on the wire it appears as xml:lang.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, 
            Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang
        {
            get
            {
                return this.langField;
            }
            set
            {
                this.langField = value;
            }
        }

        /// <summary>
        /// Writes the lang value as an attribute in the XML namespace.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAttributeString("http://www.w3.org/XML/1998/namespace", "lang", this.langField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteText(this.valueField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Only xml:lang is accepted. Any other attribute returns false, because this class has
            // no AnyAttr array to hold it.
            if (reader.LocalName == "lang" && reader.NamespaceUri == "http://www.w3.org/XML/1998/namespace")
            {
                this.langField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each call replaces valueField, so only the text from the last call remains.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text)
        {
            this.valueField = text;
        }
    }

    /// <summary>
    /// A fault error code: text content held as an array of strings, plus an unqualified dialect
    /// attribute.
    /// </summary>
    public class BaseFaultTypeErrorCode : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string[] textField;
        
        private string dialectField;

        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string dialect
        {
            get
            {
                return this.dialectField;
            }
            set
            {
                this.dialectField = value;
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The null namespace writes dialect as an unqualified attribute. This matches the
            // empty-namespace check in ReadXmlAttribute.
            writer.WriteAttributeString(null, "dialect", this.dialectField);
        }

        /// <summary>
        /// Writes the strings back to back with nothing between them. For example, the entries "a"
        /// and "b" come out as the single text ab.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.textField != null)
            {
                for (int i = 0; i < this.textField.Length; i++)
                {
                    writer.WriteText(this.textField[i]);
                }
            }
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Dialect must carry no namespace; IsNullOrEmpty accepts both a null and an empty
            // namespace URI. A namespaced dialect attribute, or any other attribute, returns
            // false.
            if (reader.LocalName == "dialect" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.dialectField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text)
        {
            // Each piece of text handed in is appended as a separate entry rather than replacing
            // the previous one.
            reader.Append<string>(ref this.textField, text);
        }

        /// <summary>
        /// Trims the text array after the appends made during reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<string>(ref this.textField);
        }
    }

    /// <summary>
    /// Behaviour observations in the humanbody namespace: three plain strings plus open extension
    /// content.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Behaviour : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string smokingField;
        
        private string usingMobileField;
        
        private string activityField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Smoking
        {
            get
            {
                return this.smokingField;
            }
            set
            {
                this.smokingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UsingMobile
        {
            get
            {
                return this.usingMobileField;
            }
            set
            {
                this.usingMobileField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Activity
        {
            get
            {
                return this.activityField;
            }
            set
            {
                this.activityField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "Behaviour";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The three strings are written in the order Smoking, UsingMobile, Activity, matching
            // Order 0 to 2, followed by Any.
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Smoking", this.smokingField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "UsingMobile", this.usingMobileField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Activity", this.activityField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is kept in anyAttrField; none is refused.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each string is taken from element text only when the namespace is humanbody. Misses fall
        /// through to Any.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Smoking":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        this.smokingField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "UsingMobile":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        this.usingMobileField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Activity":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        this.activityField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both extension arrays after reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
            reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Object behaviour in the ver10 schema namespace: removed and idle markers, an extension, an
    /// optional speed, a direction, and open content. Its XML type name is Behaviour, the same
    /// local name as the humanbody class above, so the two are told apart only by namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Behaviour1 : SharpOnvifCommon.Xml.XmlContract
    {
        
        private Behaviour1Removed removedField;
        
        private Behaviour1Idle idleField;
        
        private BehaviourExtension extensionField;
        
        /// <summary>
        /// A float with no null state; speedFieldSpecified records whether Speed was present.
        /// </summary>
        private float speedField;

        /// <summary>
        /// Decides whether Speed is written. It is set only when Speed is read, or when a caller
        /// sets SpeedSpecified.
        /// </summary>
        private bool speedFieldSpecified;

        private GeoOrientation directionField;

        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Behaviour1Removed Removed
        {
            get
            {
                return this.removedField;
            }
            set
            {
                this.removedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Behaviour1Idle Idle
        {
            get
            {
                return this.idleField;
            }
            set
            {
                this.idleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BehaviourExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// Setting Speed alone does not set SpeedSpecified, so a caller must set both for the value
        /// to be written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float Speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedSpecified
        {
            get
            {
                return this.speedFieldSpecified;
            }
            set
            {
                this.speedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public GeoOrientation Direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                this.directionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Returns Behaviour rather than the class name, so the schema type name differs from the
        /// C# name.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "Behaviour";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Removed and Idle have no XmlTypeName override and are passed with a null type.
            // Extension and Direction name their schema types in the ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Removed", this.removedField, null, null);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Idle", this.idleField, null, null);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "BehaviourExtension");
            // Example: Speed = 1.5 with SpeedSpecified false writes nothing for Speed; with
            // SpeedSpecified true, it writes the text that writer.ToXml gives for 1.5.
            if (this.speedFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(this.speedField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Direction", this.directionField, "http://www.onvif.org/ver10/schema", "GeoOrientation");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every named child must be in the ver10 schema namespace; anything else goes to Any.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Removed":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.removedField = reader.ReadElementObject<Behaviour1Removed>(() => new Behaviour1Removed());
                        return true;
                    }
                    break;
                case "Idle":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.idleField = reader.ReadElementObject<Behaviour1Idle>(() => new Behaviour1Idle());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject<BehaviourExtension>(() => new BehaviourExtension());
                        return true;
                    }
                    break;
                case "Speed":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The element text is converted with reader.ToSingle, and the flag is
                        // raised so that Speed is written again on output.
                        this.speedField = reader.ToSingle(reader.ReadElementText());
                        this.speedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Direction":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.directionField = reader.ReadElementObject<GeoOrientation>(() => new GeoOrientation());
                        return true;
                    }
                    break;
            }
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both extension arrays after reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
            reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// The Idle marker of Behaviour1: its content is fully open, with no named members, and it does
    /// not handle attributes.
    /// </summary>
    public class Behaviour1Idle : SharpOnvifCommon.Xml.XmlContract
    {
        
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // There is no name or namespace check, so every child element, whatever its namespace,
            // is appended to Any.
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the single Any array filled by the appends above.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        }
    }

    /// <summary>
    /// The Removed marker of Behaviour1. It has the same open-content shape as Behaviour1Idle.
    /// </summary>
    public class Behaviour1Removed : SharpOnvifCommon.Xml.XmlContract
    {
        
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every child element is appended to Any with no name or namespace check, and true is
        /// always returned.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        }
    }
}
