/*
 * Holds one metadata hit from a recording search: a recording token, an optional track token and a
 * local time, plus extra child elements and attributes kept as raw XML. Reading sends every
 * attribute to anyAttrField. Any child element that is not one of the three known schema elements
 * goes to anyField, so no input is refused. Writing emits the three known elements in a fixed
 * order, followed by the stored extras. EndXmlRead calls Trim on both extension arrays after every
 * Append has run.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Metadata type returned from a search.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindMetadataResult : XmlContract {
        
        private string recordingTokenField;
        
        private string trackTokenField;
        
        /// <summary>
        /// DateTime is a value type and is never null, so an instance whose Time was never set
        /// still writes DateTime's default value through writer.ToXml.
        /// </summary>
        private System.DateTime timeField;
        
        /// <summary>
        /// Receives every child element not matched by both name and namespace in ReadXmlElement,
        /// and is written back after Time.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute read on this element, because ReadXmlAttribute has no named
        /// attributes to test first.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Recording token of the recording where the data is stored.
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
        /// Optional token of the track that was the source of the metadata.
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
        /// Time of the metadata, local time in recording.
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
        /// Extension point for additional vendor-specific information.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
        
        protected override string XmlTypeName { get { return "FindMetadataResult"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // Only the stored extension attributes are written, since the type declares no
            // attributes of its own.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            // The write order RecordingToken, TrackToken, Time and then the extensions follows the
            // Order values on the properties. TrackToken is passed even when it is null, so
            // whether an element appears for a missing token depends on WriteElementString.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // This always returns true, so no attribute on this element is left unclaimed.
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
                // A repeated Time element simply overwrites timeField, so the last one read is
                // kept; the same applies to both token fields.
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.timeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                }
                break;
            }
            // Reached both by unmatched names and by the breaks above. For example, a Time element
            // in a vendor namespace fails the namespace test and is stored in anyField, not in
            // timeField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(IXmlReader reader) {
            // Runs once, after all Append calls for this element are finished, on both the element
            // and the attribute arrays.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
