/*
 * Keeps the mixed content of a WS-Topics documentation element as a single node array, holding
 * both child elements and text in the order the reader delivers them. Writing sends the whole
 * array back unchanged, so the content is never interpreted.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public class Documentation : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlNode[] anyField;
        
        /// <summary>
        /// The XmlText and XmlAnyElement attributes together let one XmlNode array hold both text
        /// and elements for XmlSerializer.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlNode[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "Documentation";
        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/t-1";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Each child is read as a general node, not only as an element, so it can share the
            // array with text nodes.
            reader.Append(ref this.anyField, reader.ReadAnyNode());
            return true;
        }

        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            // Text is wrapped in a text node and appended to the same array, so "a<b/>c" is stored
            // as text, element, text.
            reader.Append(ref this.anyField, reader.CreateTextNode(text));
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
