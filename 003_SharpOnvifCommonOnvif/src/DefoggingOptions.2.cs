/*
 * Maps the ONVIF defogging options type to and from XML in the ONVIF schema namespace. On write it
 * emits the Mode list, then Level, then any extra elements, with captured extra attributes on the
 * element itself. On read, each child element is routed by local name and namespace into a field,
 * and anything unrecognised is kept in Any so it survives a round trip. EndXmlRead runs once after
 * all children and attributes have been consumed and tidies the three arrays that Append grew.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DefoggingOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Zero or more Mode values; reading appends one entry per Mode element, so the array's
        /// order follows document order.
        /// </summary>
        private string[] modeField;
        
        private bool levelField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public string[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "DefoggingOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null Mode array writes no Mode elements at all; otherwise each entry becomes its
            // own Mode element, so {"OFF","AUTO"} produces two elements.
            if ((this.modeField != null)) {
                for (int i = 0; (i < this.modeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField[i]);
                }
            }
            // Level has no Specified flag, so it is always written; an instance that never set it
            // writes false.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every attribute on this element is kept in AnyAttr, because the type declares no
            // attributes of its own.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode":
                    // A Mode element in another namespace breaks out of the switch and is stored
                    // in Any instead of Mode.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.modeField, reader.ReadElementText());
                    return true;
                case "Level":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.levelField = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }
            // Any child not matched above, including known names in the wrong namespace, is kept
            // as a raw element rather than rejected.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Trim is applied to each array that Append may have grown during this read.
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
