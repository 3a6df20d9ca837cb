namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Represents filter information for subscriptions. This element is abstract.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventFilter))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class FilterType : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Unrestricted content. This content may include XPath-like expressions (wsnt:QueryExpressionType elements in a provider's filter dialects); in all cases the provider's filter dialect MUST define how the contained elements are processed and interpreted.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FilterType"; } }
        protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }
        
        /// <summary>
        /// The content is written back exactly as stored, with no interpretation, since the meaning
        /// belongs to the provider's filter dialect.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Every child element is accepted whatever its name or namespace. That is how subtypes
        /// such as EventFilter and unknown dialects keep their content.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Fixes the collected element array once all children have been read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
