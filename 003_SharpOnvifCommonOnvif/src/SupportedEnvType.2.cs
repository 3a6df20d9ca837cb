/*
 * Represents a type in the SOAP 1.2 envelope namespace whose only data is the qname attribute, an
 * XML qualified name. Writing always emits the attribute, converting the name to text with
 * QualifiedNameToString. Reading turns an unqualified qname attribute back into an
 * XmlQualifiedName with ToQualifiedName.
 */
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class SupportedEnvType : XmlContract {
        
        private System.Xml.XmlQualifiedName qnameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName qname {
            get {
                return this.qnameField;
            }
            set {
                this.qnameField = value;
            }
        }

        protected override string XmlTypeName => "SupportedEnvType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // There is no Specified flag for this attribute, so it is written even when qnameField
            // was never set.
            writer.WriteAttributeString(null, "qname", writer.QualifiedNameToString(this.qnameField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Any other attribute, including a qname that carries a namespace, is not taken and
            // the method returns false.
            if ((reader.LocalName == "qname")
                        && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.qnameField = reader.ToQualifiedName(reader.AttributeValue);
                return true;
            }
            return false;
        }
    }
    
}
