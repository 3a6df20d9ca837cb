/*
 * Carries an SRTP pre-shared key entry: the SRTPPSK text, the ROCExtMapID integer, the
 * SecureStreamingProtocolAlgorithm attribute, and catch-all arrays for extra elements and
 * attributes. WriteXmlAttributes writes the named attribute before AnyAttr. WriteXmlContent writes
 * SRTPPSK, then ROCExtMapID, then the Any elements, the same order the Order values give the
 * serializer. On reading, the named matches are tried first and everything else falls into the Any
 * arrays, so the named checks must stay ahead of the catch-all calls.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SRTPPreShared : SharpOnvifCommon.Xml.XmlContract {
        
        private string sRTPPSKField;
        
        /// <summary>
        /// A plain int with no Specified flag, so it is always written; an instance where it was
        /// never set writes 0.
        /// </summary>
        private int rOCExtMapIDField;
        
        private System.Xml.XmlElement[] anyField;
        
        private string secureStreamingProtocolAlgorithmField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SRTPPSK {
            get {
                return this.sRTPPSKField;
            }
            set {
                this.sRTPPSKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ROCExtMapID {
            get {
                return this.rOCExtMapIDField;
            }
            set {
                this.rOCExtMapIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecureStreamingProtocolAlgorithm {
            get {
                return this.secureStreamingProtocolAlgorithmField;
            }
            set {
                this.secureStreamingProtocolAlgorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "SRTPPreShared";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null namespace writes the attribute unqualified, which is what the read side
            // expects when it checks for an empty namespace.
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", this.secureStreamingProtocolAlgorithmField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SRTPPSK", this.sRTPPSKField);
            // writer.ToXml turns the int into its XML text form, and reading reverses this with
            // reader.ToInt32.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ROCExtMapID", writer.ToXml(this.rOCExtMapIDField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "SecureStreamingProtocolAlgorithm") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                return true;
            }
            // Every attribute other than the named one is appended here, so the method never
            // declines an attribute.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "SRTPPSK") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.sRTPPSKField = reader.ReadElementText();
                return true;
            }
            if (((reader.LocalName == "ROCExtMapID") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.rOCExtMapIDField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            // Reached for every child that is not SRTPPSK or ROCExtMapID in the ver10 schema
            // namespace, including same-named elements from other namespaces.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
