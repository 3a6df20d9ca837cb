/*
 * Maps a ver10 schema certificate: a token identifier and a binary-data body, with no catch-all
 * arrays for unmapped elements or attributes. Elements are matched by exact local name in the
 * ver10 schema namespace. Any other element makes ReadXmlElement return false.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Certificate : SharpOnvifCommon.Xml.XmlContract {
        
        private string certificateIDField;
        
        /// <summary>
        /// A C# member cannot share the name of its enclosing class, so the property is called
        /// Certificate1. The XmlElement attribute and the read and write code still use the element
        /// name "Certificate".
        /// </summary>
        private BinaryData certificate1Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="token")]
        public string CertificateID {
            get {
                return this.certificateIDField;
            }
            set {
                this.certificateIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Certificate", Order=1)]
        public BinaryData Certificate1 {
            get {
                return this.certificate1Field;
            }
            set {
                this.certificate1Field = value;
            }
        }
        protected override string XmlTypeName { get { return "Certificate"; } }
        
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            // Written first to match Order 0, as a plain string with no type name. The body
            // follows with its schema type BinaryData.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Certificate", this.certificate1Field, "http://www.onvif.org/ver10/schema", "BinaryData");
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "CertificateID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.certificateIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Certificate":
                    // A Certificate element from another namespace breaks out of the switch and
                    // leaves certificate1Field as it was.
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.certificate1Field = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.BinaryData(); });
                        return true;
                    }
                    break;
            }
            // With no fallback array here, an unknown element is not stored, and the only sign of
            // it is the false result.
            return false;
        }
    }
}
