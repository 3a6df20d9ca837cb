/*
 * Serializes and parses RecordingInformation, which describes one recording: its token, source,
 * earliest and latest recorded times, content text, per-track details and status. The two DateTime
 * values are value types, so each is paired with a Specified flag. That flag decides whether the
 * element is written, and it is set when the element is read. Tracks are a repeated element built
 * up with Append and trimmed in EndXmlRead. RecordingStatus is converted through EnumXml in both
 * directions. Unrecognised content is kept in Any and AnyAttr.
 */
namespace SharpOnvifCommon.Onvif {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingInformation : global::SharpOnvifCommon.Xml.XmlContract {

        private string recordingTokenField;

        private RecordingSourceInformation sourceField;

        /// <summary>
        /// A DateTime cannot be null, so absence is tracked by earliestRecordingFieldSpecified
        /// rather than by the value itself.
        /// </summary>
        private System.DateTime earliestRecordingField;

        /// <summary>
        /// True when EarliestRecording should be written, and reading sets it. The
        /// EarliestRecording setter does not touch this flag, so callers must also set
        /// EarliestRecordingSpecified or the value is left out of the XML.
        /// </summary>
        private bool earliestRecordingFieldSpecified;

        private System.DateTime latestRecordingField;

        private bool latestRecordingFieldSpecified;

        private string contentField;

        private TrackInformation[] trackField;

        /// <summary>
        /// An enum, so it always has a value, and WriteXmlContent writes it unconditionally.
        /// </summary>
        private RecordingStatus recordingStatusField;

        private global::System.Xml.XmlElement[] anyField;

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
        public RecordingSourceInformation Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime EarliestRecording {
            get {
                return this.earliestRecordingField;
            }
            set {
                this.earliestRecordingField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. Its only effect is to control whether
        /// EarliestRecording is emitted.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EarliestRecordingSpecified {
            get {
                return this.earliestRecordingFieldSpecified;
            }
            set {
                this.earliestRecordingFieldSpecified = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime LatestRecording {
            get {
                return this.latestRecordingField;
            }
            set {
                this.latestRecordingField = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LatestRecordingSpecified {
            get {
                return this.latestRecordingFieldSpecified;
            }
            set {
                this.latestRecordingFieldSpecified = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute("Track", Order=5)]
        public TrackInformation[] Track {
            get {
                return this.trackField;
            }
            set {
                this.trackField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RecordingStatus RecordingStatus {
            get {
                return this.recordingStatusField;
            }
            set {
                this.recordingStatusField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=7)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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
                return "RecordingInformation";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField, "http://www.onvif.org/ver10/schema", "RecordingSourceInformation");
            // Skipped when the flag is false, so a default DateTime is not sent as if it were a
            // real time. With the flag true, the value is turned into text by writer.ToXml.
            if (this.earliestRecordingFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "EarliestRecording", writer.ToXml(this.earliestRecordingField));
            }
            if (this.latestRecordingFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "LatestRecording", writer.ToXml(this.latestRecordingField));
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Content", this.contentField);
            // Each TrackInformation becomes its own Track element, written with its schema type
            // name. A null array writes none.
            if ((this.trackField != null)) {
                for (int c = 0; (c < this.trackField.Length); c = (c + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Track", this.trackField[c], "http://www.onvif.org/ver10/schema", "TrackInformation");
                }
            }
            // Written even when never set, in which case the enum's default value goes through
            // EnumXml.ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingStatus", EnumXml.ToXml(this.recordingStatusField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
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
                case "Source":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.sourceField = reader.ReadElementObject(()=> new RecordingSourceInformation());
                        return true;
                    }
                    goto default;
                case "EarliestRecording":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The text is converted with reader.ToDateTime, and the Specified flag is
                        // set only after that call returns, so a later write emits the element
                        // again.
                        this.earliestRecordingField = reader.ToDateTime(reader.ReadElementText());
                        this.earliestRecordingFieldSpecified = true;
                        return true;
                    }
                    goto default;
                case "LatestRecording":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // LatestRecording mirrors EarliestRecording: the value is converted first,
                        // then its own flag is set.
                        this.latestRecordingField = reader.ToDateTime(reader.ReadElementText());
                        this.latestRecordingFieldSpecified = true;
                        return true;
                    }
                    goto default;
                case "Content":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.contentField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "Track":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Repeated Track elements accumulate through Append, so three Track
                        // elements give three TrackInformation objects.
                        reader.Append(ref this.trackField, reader.ReadElementObject(()=> new TrackInformation()));
                        return true;
                    }
                    goto default;
                case "RecordingStatus":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The text is mapped back to the enum by EnumXml.ParseRecordingStatus, the
                        // counterpart of EnumXml.ToXml on the write side.
                        this.recordingStatusField = EnumXml.ParseRecordingStatus(reader.ReadElementText());
                        return true;
                    }
                    goto default;
                // Unmatched elements, and named elements in the wrong namespace, go to Any and are
                // written back after RecordingStatus.
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Trims Track along with the two catch-all arrays once reading ends.
            reader.Trim(ref this.trackField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
