/*
 * Holds an imaging status with a FocusStatus20 element, a nested Extension of type
 * ImagingStatus20Extension, and an open list of attributes. Reading dispatches the two named
 * elements by local name and namespace, and appends every attribute to AnyAttr. Any other child
 * element returns false because the class keeps no open element list. WriteXmlAttributes writes
 * the attribute list, WriteXmlContent emits FocusStatus20 and Extension in Order 0 and 1, and
 * EndXmlRead trims only the attribute array.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingStatus20 : XmlContract {
        
        /// <summary>
        /// The child element's local name is FocusStatus20, the same as its type name, whereas
        /// ImagingStatus uses the element name FocusStatus.
        /// </summary>
        private FocusStatus20 focusStatus20Field;
        
        private ImagingStatus20Extension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FocusStatus20 FocusStatus20 {
            get {
                return this.focusStatus20Field;
            }
            set {
                this.focusStatus20Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImagingStatus20Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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

        protected override string XmlTypeName => "ImagingStatus20";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FocusStatus20", this.focusStatus20Field, "http://www.onvif.org/ver10/schema", "FocusStatus20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingStatus20Extension");
        }

        /// <summary>
        /// Every attribute in any namespace is taken into the open list; this class names none of
        /// its own.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A repeated FocusStatus20 or Extension overwrites the previous one.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "FocusStatus20" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.focusStatus20Field = reader.ReadElementObject(() => new FocusStatus20());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new ImagingStatus20Extension());
                    return true;
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
