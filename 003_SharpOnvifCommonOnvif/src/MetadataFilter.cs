/*
 * Models a metadata filter that carries one MetadataStreamFilter text element plus open element
 * and attribute content. Every attribute goes to AnyAttr. Among child elements, only
 * MetadataStreamFilter in the ONVIF schema namespace is picked out; every other child is kept in
 * Any so it can be written back after the filter text. EndXmlRead passes both open arrays to
 * reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataFilter : SharpOnvifCommon.Xml.XmlContract {
        
        private string metadataStreamFilterField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MetadataStreamFilter {
            get {
                return this.metadataStreamFilterField;
            }
            set {
                this.metadataStreamFilterField = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "MetadataFilter";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The filter text is written first and the stored open elements second, matching Order
            // 0 and 1.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MetadataStreamFilter", metadataStreamFilterField);
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // This type names no attribute of its own, so every attribute read is kept and
            // reported as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Both the local name and the namespace must match; a MetadataStreamFilter element in
            // another namespace drops to the open content below.
            if (((reader.LocalName == "MetadataStreamFilter") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // A repeated MetadataStreamFilter overwrites the earlier value, so only the last
                // one survives.
                this.metadataStreamFilterField = reader.ReadElementText();
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
