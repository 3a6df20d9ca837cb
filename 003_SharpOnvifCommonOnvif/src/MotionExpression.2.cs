/*
 * Represents a motion expression: an Expression text element, a plain Type attribute, and open
 * element and attribute content. Attributes are written with Type first and then AnyAttr; content
 * is Expression followed by Any. On read, Type and Expression are recognised only by exact name
 * and namespace, and everything else is kept in the open arrays, which EndXmlRead passes to
 * reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MotionExpression : SharpOnvifCommon.Xml.XmlContract {
        
        private string expressionField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Unqualified Type attribute; it stays null on a new object until a matching attribute is
        /// read or set.
        /// </summary>
        private string typeField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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

        protected override string XmlTypeName => "MotionExpression";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null namespace writes Type unqualified, which is the form ReadXmlAttribute checks
            // for.
            writer.WriteAttributeString(null, "Type", this.typeField);
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Expression", this.expressionField);
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Type counts only when its namespace is empty or null; a Type attribute in some other
            // namespace falls through and is stored in AnyAttr.
            if (((reader.LocalName == "Type") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.typeField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "Expression") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // A second Expression element overwrites the first.
                this.expressionField = reader.ReadElementText();
                return true;
            }
            // Every other child element, including an Expression element in another namespace, is
            // kept in Any.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
