namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Represents the progress when exporting from a recording.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FileProgress : XmlContract {
        
        private string fileNameField;
        
        private float progressField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// FileName of the file for which progress is displayed.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <summary>
        /// Progress value from 0 to 100. As soon as Progress reaches the value 100, the export should be finished. For a download progress indication, the export should only be considered as finished once the FileName becomes available as a file download via HTTP GET request (see Export Recording File).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Progress {
            get {
                return this.progressField;
            }
            set {
                this.progressField = value;
            }
        }
        
        /// <summary>
        /// Extension point for additional vendor-specific information.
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
        
        protected override string XmlTypeName { get { return "FileProgress"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        /// <summary>
        /// Only the preserved foreign attributes are written, because this type has no attributes
        /// of its own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The write order FileName, Progress, then the preserved elements must match the Order
        /// values on the properties. Readers that check sequence depend on it.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FileName", this.fileNameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Progress", writer.ToXml(this.progressField));
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Every attribute is kept in AnyAttr, since this type defines none of its own. Returning
        /// true marks each one as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// FileName or Progress in a namespace other than the schema one is not taken as that
        /// field. It falls through and is kept in Any, like any other unknown element.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "FileName":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.fileNameField = reader.ReadElementText();
                    return true;
                }
                break;
                case "Progress":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.progressField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            }
            // Unknown elements are stored rather than rejected, so they survive a read and write
            // round trip.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Append may leave the arrays in a working state during reading. Trimming here gives them
        /// their final form once the whole element has been read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
