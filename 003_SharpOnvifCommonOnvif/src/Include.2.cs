/*
 * Models an include element in the XOP include namespace with an href attribute, open child
 * elements and open attributes. ReadXmlAttribute keeps href only when it has no namespace and
 * sends every other attribute to AnyAttr, while every child element goes to Any.
 * WriteXmlAttributes writes href without a namespace and then the open attributes, and EndXmlRead
 * passes both arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2004/08/xop/include")]
    public class Include : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// The serializer attribute marks this as anyURI, but it is stored as a plain string, and
        /// ReadXmlAttribute assigns the raw attribute value with no format check.
        /// </summary>
        private string hrefField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "Include";
        protected override string XmlTypeNamespace => "http://www.w3.org/2004/08/xop/include";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // A null namespace writes href unqualified, the same form that ReadXmlAttribute
            // accepts.
            writer.WriteAttributeString(null, "href", this.hrefField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // An href carrying a namespace fails the IsNullOrEmpty test and is stored in
            // anyAttrField instead of hrefField.
            if (reader.LocalName == "href" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.hrefField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Every child element, whatever its name or namespace, is appended to anyField and
            // reported as handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
