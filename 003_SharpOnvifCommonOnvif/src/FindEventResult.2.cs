namespace SharpOnvifCommon.Onvif {
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Represents a single recorded event found during a search.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindEventResult : XmlContract {
        
        private string recordingTokenField;
        
        private string trackTokenField;
        
        private System.DateTime timeField;
        
        private NotificationMessageHolderType eventField;
        
        private bool startStateEventField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Recording the event is associated with.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }
        
        /// <summary>
        /// Optional identifier of the track being the source of the event.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string TrackToken {
            get {
                return this.trackTokenField;
            }
            set {
                this.trackTokenField = value;
            }
        }
        
        /// <summary>
        /// Time of the event, local time in recording. It matches the time in the corresponding wsnt:Message/@UtcTime attribute from the contained Event element but is expressed in the time zone of the NVR after conversion to local time using the time zone of the NVR.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <summary>
        /// The recorded event (see Section 5.5 of [ONVIF Core Specification]).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public NotificationMessageHolderType Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        /// <summary>
        /// Flag indicating whether the corresponding original event was state-based and the event was present on the start time of the search period.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool StartStateEvent {
            get {
                return this.startStateEventField;
            }
            set {
                this.startStateEventField = value;
            }
        }
        
        /// <summary>
        /// Extension point for additional vendor-specific information.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// Extension point for additional vendor-specific information.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FindEventResult"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        /// <summary>
        /// Only the preserved foreign attributes are written; the class has no attributes of its
        /// own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The order RecordingToken, TrackToken, Time, Event, StartStateEvent, then the preserved
        /// elements follows the Order values on the properties. Keep the two in step.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            // The Event element is named in the schema namespace, but its type is
            // NotificationMessageHolderType from the WS-Notification namespace. Both namespaces
            // must be passed.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Event", this.eventField, "http://docs.oasis-open.org/wsn/b-2", "NotificationMessageHolderType");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "StartStateEvent", writer.ToXml(this.startStateEventField));
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// All attributes are kept as foreign attributes and marked as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "RecordingToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                }
                break;
                case "TrackToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.trackTokenField = reader.ReadElementText();
                    return true;
                }
                break;
                case "Time":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The text is converted by the reader's date parser. The value is local
                    // recording time, not the UtcTime of the contained message.
                    this.timeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                }
                break;
                case "Event":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // A fresh holder is built for each Event element. If Event appears twice, the
                    // later one replaces the earlier.
                    this.eventField = reader.ReadElementObject(() => new NotificationMessageHolderType());
                    return true;
                }
                break;
                case "StartStateEvent":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.startStateEventField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            }
            // Unrecognised elements, and known names in another namespace, are kept in Any instead
            // of failing the read.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Gives the collected extension arrays their final form after reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
