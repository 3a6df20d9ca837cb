/*
 * Maps the ONVIF display service capabilities, a service address and a fixed-layout flag, to and
 * from XML. Writing emits XAddr, FixedLayout and then any extra elements. Reading matches each
 * child by local name in the ONVIF schema namespace. Unrecognised children and all attributes are
 * kept so they can be written back. The collected arrays are trimmed in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DisplayCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        private string xAddrField;
        
        /// <summary>
        /// A plain bool with no Specified flag, so it is always written and reads as false when the
        /// element is absent.
        /// </summary>
        private bool fixedLayoutField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool FixedLayout {
            get {
                return this.fixedLayoutField;
            }
            set {
                this.fixedLayoutField = value;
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

        protected override string XmlTypeName => "DisplayCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Elements are written in the order given by the Order attributes: XAddr, FixedLayout,
            // then raw extras.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // The writer turns the bool into its XML text form before it is written as element
            // content.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FixedLayout", writer.ToXml(this.fixedLayoutField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "XAddr":
                    // A name match in another namespace breaks out of the switch and is kept in
                    // Any.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.xAddrField = reader.ReadElementText();
                    return true;

                case "FixedLayout":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The element text is turned into a bool by the reader's converter.
                    this.fixedLayoutField = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }
            // Children not matched above are kept as raw elements instead of being dropped.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Both arrays that Append may have grown are trimmed once reading ends.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
