/*
 * Holds one hit from an object-image search: an object identifier, the URI of the target image, a
 * local timestamp, a similarity score and the recording token where the hit was found. Each value
 * is a child element in the ONVIF schema namespace. Writing emits them in a fixed order, and
 * reading assigns each one only when both its name and namespace match. The type keeps no
 * extension arrays, so it returns false for unrecognized children, and nothing needs trimming
 * after a read.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Describes an object image type returned from a search.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindObjectImageResult : XmlContract {
        
        private string objectUUIDField;
        
        /// <summary>
        /// Kept as raw text; neither the read nor the write path here checks that the value is a
        /// well-formed URI.
        /// </summary>
        private string targetImageURIField;
        
        /// <summary>
        /// DateTime cannot be null, so an unset Time is still written, as DateTime's default
        /// converted by writer.ToXml.
        /// </summary>
        private System.DateTime timeField;
        
        /// <summary>
        /// Parsed with reader.ToSingle when read; a result built in code without setting it writes
        /// 0.
        /// </summary>
        private float similarityField;
        
        private string recordingTokenField;
        
        /// <summary>
        /// A unique identifier of the object in the scene.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ObjectUUID {
            get {
                return this.objectUUIDField;
            }
            set {
                this.objectUUIDField = value;
            }
        }
        
        /// <summary>
        /// Target the image belongs to.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string TargetImageURI {
            get {
                return this.targetImageURIField;
            }
            set {
                this.targetImageURIField = value;
            }
        }
        
        /// <summary>
        /// Timestamp of Object, local time in recording.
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
        /// Distance between the target and the object specified in the result.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float Similarity {
            get {
                return this.similarityField;
            }
            set {
                this.similarityField = value;
            }
        }
        
        /// <summary>
        /// Identifier of the recording in which the result has been found. This can be used as an optimisation when requesting image data.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FindObjectImageResult"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            // Calls run in the same order as the properties' Order values 0 to 4. Changing this
            // sequence changes the element order that other readers see.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ObjectUUID", this.objectUUIDField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TargetImageURI", this.targetImageURIField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Similarity", writer.ToXml(this.similarityField));
            // RecordingToken is passed even when null; whether an empty element is then written
            // depends on WriteElementString.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
        }
        
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "ObjectUUID":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.objectUUIDField = reader.ReadElementText();
                    return true;
                }
                break;
                case "TargetImageURI":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.targetImageURIField = reader.ReadElementText();
                    return true;
                }
                break;
                case "Time":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Converted through reader.ToDateTime. If the element appears twice, the later
                    // value replaces the earlier one.
                    this.timeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                }
                break;
                case "Similarity":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The score is converted with reader.ToSingle, the same conversion FieldOfView
                    // uses for its angles.
                    this.similarityField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
                case "RecordingToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            }
            // Reached by any unrecognized name and by each break above. A TargetImageURI in a
            // foreign namespace, for example, is rejected with false rather than stored.
            return false;
        }
    }
}
