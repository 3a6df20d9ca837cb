/*
 * Wraps one MotionExpression with open element and attribute content. Every attribute goes to
 * AnyAttr. A MotionExpression child in the ONVIF schema namespace is read as a typed
 * MotionExpression, and every other child is kept in Any. Writing emits the attributes, then
 * MotionExpression, then the Any elements, and EndXmlRead passes the two open arrays to
 * reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MotionExpressionConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private MotionExpression motionExpressionField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MotionExpression MotionExpression {
            get {
                return this.motionExpressionField;
            }
            set {
                this.motionExpressionField = value;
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

        protected override string XmlTypeName => "MotionExpressionConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The typed MotionExpression comes before open content, matching Order 0 and 1; an
            // open element read before it ends up after it when written again.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MotionExpression", this.motionExpressionField, "http://www.onvif.org/ver10/schema", "MotionExpression");
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Name and namespace must both match; otherwise the child falls through to Any.
            if (((reader.LocalName == "MotionExpression") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // A fresh MotionExpression is built for each matching child, so a repeated one
                // replaces the earlier object.
                this.motionExpressionField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.MotionExpression());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            // Always true, so every child element is consumed here.
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
