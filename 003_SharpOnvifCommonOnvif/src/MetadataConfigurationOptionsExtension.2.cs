/*
 * Holds the compression-type list and the nested extension of the ONVIF metadata configuration
 * options, and moves them to and from XML by overriding the XmlContract hooks. WriteXmlContent
 * writes each CompressionType string as its own element and then the Extension element.
 * ReadXmlElement takes these children back by local name and namespace. EndXmlRead then passes the
 * collected string array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Repeated CompressionType values in document order; a null array writes no
        /// CompressionType element at all.
        /// </summary>
        private string[] compressionTypeField;
        
        private MetadataConfigurationOptionsExtension2 extensionField;
        
        [System.Xml.Serialization.XmlElementAttribute("CompressionType", Order=0)]
        public string[] CompressionType {
            get {
                return this.compressionTypeField;
            }
            set {
                this.compressionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MetadataConfigurationOptionsExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "MetadataConfigurationOptionsExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // An array of three strings writes three sibling CompressionType elements, index 0
            // first; a null array skips the loop entirely.
            if ((this.compressionTypeField != null)) {
                int c = 0;
                while ((c < this.compressionTypeField.Length)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "CompressionType", this.compressionTypeField[c]);
                    c = (c + 1);
                }
            }
            // Written after the CompressionType list so the output follows the Order values
            // declared on the properties.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MetadataConfigurationOptionsExtension2");
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "CompressionType":
                    // A CompressionType element in any other namespace leaves the switch and
                    // reaches return false, so this class does not consume it.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.compressionTypeField, reader.ReadElementText());
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // A second Extension element replaces the first instead of adding to it.
                    this.extensionField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.MetadataConfigurationOptionsExtension2());
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.compressionTypeField);
        }
    }
}
