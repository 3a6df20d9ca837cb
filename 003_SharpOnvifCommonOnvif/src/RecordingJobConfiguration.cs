/*
 * Serializes and parses RecordingJobConfiguration and its Extension element. A job names the
 * recording it writes to and holds a mode string, an integer priority, a repeated list of sources,
 * an extension, an event filter and a ScheduleToken attribute. Nested objects are handed to their
 * own XmlContract classes through WriteElement and ReadElementObject, including
 * RecordingEventFilter from this same group of files. RecordingJobConfigurationExtension defines
 * no named children, so it keeps every child element in Any and writes them back with WriteAny.
 */
namespace SharpOnvifCommon.Onvif {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingJobConfiguration : global::SharpOnvifCommon.Xml.XmlContract {

        private string recordingTokenField;

        /// <summary>
        /// Free text as received; no set of allowed values is enforced here.
        /// </summary>
        private string modeField;

        /// <summary>
        /// An int is always present, so Priority is written on every serialization, including 0
        /// when it was never set.
        /// </summary>
        private int priorityField;

        /// <summary>
        /// One entry per Source element, built up by Append while reading.
        /// </summary>
        private RecordingJobSource[] sourceField;

        private RecordingJobConfigurationExtension extensionField;

        private RecordingEventFilter eventFilterField;

        private global::System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Carried as an attribute rather than a child element. It is read only from an unprefixed
        /// ScheduleToken attribute.
        /// </summary>
        private string scheduleTokenField;

        private global::System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute("Source", Order=3)]
        public RecordingJobSource[] Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public RecordingJobConfigurationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public RecordingEventFilter EventFilter {
            get {
                return this.eventFilterField;
            }
            set {
                this.eventFilterField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string ScheduleToken {
            get {
                return this.scheduleTokenField;
            }
            set {
                this.scheduleTokenField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "RecordingJobConfiguration";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The attribute is written with a null namespace, matching the empty-namespace check
            // on the read side.
            writer.WriteAttributeString(null, "ScheduleToken", this.scheduleTokenField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField);
            // The int is turned into text by writer.ToXml, and the read side reverses this with
            // reader.ToInt32.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", writer.ToXml(this.priorityField));
            // A null array writes no Source elements. Otherwise each entry is written as a
            // separate Source element typed RecordingJobSource.
            if ((this.sourceField != null)) {
                for (int c = 0; (c < this.sourceField.Length); c = (c + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField[c], "http://www.onvif.org/ver10/schema", "RecordingJobSource");
                }
            }
            // Extension and EventFilter are written after the sources, in Order 4 and then 5.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RecordingJobConfigurationExtension");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EventFilter", this.eventFilterField, "http://www.onvif.org/ver10/schema", "RecordingEventFilter");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Any other attribute, or a ScheduleToken attribute that carries a namespace, falls
            // through to AnyAttr.
            if (((reader.LocalName == "ScheduleToken") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.scheduleTokenField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            switch(reader.LocalName) {
                case "RecordingToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.recordingTokenField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "Mode":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.modeField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "Priority":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Text such as "5" becomes 5 via reader.ToInt32. A later Priority element
                        // overwrites an earlier one.
                        this.priorityField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    goto default;
                case "Source":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each Source element is appended, so repeated sources accumulate instead
                        // of replacing each other.
                        reader.Append(ref this.sourceField, reader.ReadElementObject(()=> new RecordingJobSource()));
                        return true;
                    }
                    goto default;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(()=> new RecordingJobConfigurationExtension());
                        return true;
                    }
                    goto default;
                case "EventFilter":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Hands the whole EventFilter subtree to RecordingEventFilter, which
                        // handles its own Filter list and durations.
                        this.eventFilterField = reader.ReadElementObject(()=> new RecordingEventFilter());
                        return true;
                    }
                    goto default;
                default:
                    // Collects unknown children and named children in another namespace, which are
                    // written back after EventFilter.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // sourceField is trimmed along with the catch-all arrays because it is also built by
            // Append.
            reader.Trim(ref this.sourceField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingJobConfigurationExtension : global::SharpOnvifCommon.Xml.XmlContract {

        private global::System.Xml.XmlElement[] anyField;

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "RecordingJobConfigurationExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every child element, whatever its name or namespace, is appended to Any and
            // accepted.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Trims the array that Append filled during reading.
            reader.Trim(ref this.anyField);
        }
    }
}
