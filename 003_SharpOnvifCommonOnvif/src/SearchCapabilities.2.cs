/*
 * Holds the XAddr URI and a set of search feature flags: the required MetadataSearch and the
 * optional NLSearch and ImageSearch, plus catch-all arrays. MetadataSearch is always written.
 * NLSearch and ImageSearch each carry a Specified flag that the writer checks and the reader sets,
 * so those two can be absent rather than false. Elements are written in the Order given to the
 * serializer attributes. On reading, every unmatched element lands in anyField, so any new named
 * check must go before that final call.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SearchCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        private string xAddrField;
        
        /// <summary>
        /// Has no Specified flag, so it is written even when never set, as false.
        /// </summary>
        private bool metadataSearchField;
        
        private bool nLSearchField;
        
        /// <summary>
        /// Gates the NLSearch element on write. ReadXmlElement sets it when the element is read,
        /// but the NLSearch setter does not.
        /// </summary>
        private bool nLSearchFieldSpecified;
        
        private bool imageSearchField;
        
        private bool imageSearchFieldSpecified;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// DataType anyURI is metadata for the serializer attributes; the hand-written read and
        /// write methods treat the value as plain element text.
        /// </summary>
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
        public bool MetadataSearch {
            get {
                return this.metadataSearchField;
            }
            set {
                this.metadataSearchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool NLSearch {
            get {
                return this.nLSearchField;
            }
            set {
                this.nLSearchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NLSearchSpecified {
            get {
                return this.nLSearchFieldSpecified;
            }
            set {
                this.nLSearchFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool ImageSearch {
            get {
                return this.imageSearchField;
            }
            set {
                this.imageSearchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageSearchSpecified {
            get {
                return this.imageSearchFieldSpecified;
            }
            set {
                this.imageSearchFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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

        protected override string XmlTypeName => "SearchCapabilities";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MetadataSearch", writer.ToXml(this.metadataSearchField));
            // Example: NLSearch true with NLSearchSpecified false writes no NLSearch element at
            // all, and reading that output back leaves NLSearch false.
            if (this.nLSearchFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "NLSearch", writer.ToXml(this.nLSearchField));
            }
            if (this.imageSearchFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ImageSearch", writer.ToXml(this.imageSearchField));
            }
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// No attributes are declared by name here, so every attribute goes to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "XAddr") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.xAddrField = reader.ReadElementText();
                return true;
            }
            if (((reader.LocalName == "MetadataSearch") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.metadataSearchField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "NLSearch") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.nLSearchField = reader.ToBoolean(reader.ReadElementText());
                // Recording presence here keeps a false value from being dropped when the object
                // is written again.
                this.nLSearchFieldSpecified = true;
                return true;
            }
            if (((reader.LocalName == "ImageSearch") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.imageSearchField = reader.ToBoolean(reader.ReadElementText());
                this.imageSearchFieldSpecified = true;
                return true;
            }
            // Any other element, including an XAddr from a different namespace, is appended to
            // anyField and accepted.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Runs once after all children and attributes, so Trim sees the complete arrays built
            // by Append.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
