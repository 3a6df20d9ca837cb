/*
 * Reports an imaging status made of a FocusStatus element plus open lists of further elements and
 * attributes, all read and written through the XmlContract hooks. A FocusStatus child in the
 * schema namespace goes to its own field. Any other child element is appended to the Any array and
 * every attribute to the AnyAttr array, so both read hooks always return true. Writing puts
 * FocusStatus before the Any elements, and EndXmlRead passes both arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingStatus : XmlContract {
        
        private FocusStatus focusStatusField;
        
        /// <summary>
        /// Receives every child that is not FocusStatus in the schema namespace. A second
        /// FocusStatus therefore replaces the first rather than landing here.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FocusStatus FocusStatus {
            get {
                return this.focusStatusField;
            }
            set {
                this.focusStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName => "ImagingStatus";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FocusStatus", this.focusStatusField, "http://www.onvif.org/ver10/schema", "FocusStatus");
            // Open elements follow FocusStatus, matching Order 1, whatever their position in the
            // input.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            if (reader.LocalName == "FocusStatus" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.focusStatusField = reader.ReadElementObject(() => new FocusStatus());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
