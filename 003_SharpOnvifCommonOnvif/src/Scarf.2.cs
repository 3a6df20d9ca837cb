/*
 * Describes a scarf in the human body analytics namespace: an optional colour, an optional Wear
 * flag, and catch-all arrays for extra elements and attributes. Wear is a bool value type, so a
 * separate flag records whether it is present. The writer checks that flag and the reader sets it,
 * which keeps "absent" apart from "false". Any element that is neither Color nor Wear in this
 * namespace is kept in anyField and written back after the named elements.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Scarf : SharpOnvifCommon.Xml.XmlContract {
        
        private ColorDescriptor colorField;
        
        private bool wearField;
        
        /// <summary>
        /// Decides whether Wear is written. Setting Wear alone leaves this false, so a caller must
        /// also set WearSpecified for the value to appear in XML.
        /// </summary>
        private bool wearFieldSpecified;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Wear {
            get {
                return this.wearField;
            }
            set {
                this.wearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WearSpecified {
            get {
                return this.wearFieldSpecified;
            }
            set {
                this.wearFieldSpecified = value;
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

        protected override string XmlTypeName => "Scarf";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The element lives in the humanbody namespace, while the last two arguments name its
            // type, ColorDescriptor, in the ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // With the flag false, Wear is skipped entirely, so true, false and absent stay three
            // distinct cases.
            if (this.wearFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Wear", writer.ToXml(this.wearField));
            }
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "Color") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody"))) {
                // A repeated Color element replaces the earlier one, since this is a plain
                // assignment.
                this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
                return true;
            }
            if (((reader.LocalName == "Wear") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody"))) {
                this.wearField = reader.ToBoolean(reader.ReadElementText());
                // Marks the value present, so a read-then-write cycle writes Wear again even when
                // the value read was false.
                this.wearFieldSpecified = true;
                return true;
            }
            // Everything unmatched is appended here and the method returns true, so this type
            // never declines a child element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
