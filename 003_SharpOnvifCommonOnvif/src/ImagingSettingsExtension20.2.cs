/*
 * Extends imaging settings with an image stabilization element, a nested Extension of type
 * ImagingSettingsExtension202, and an open list of other elements. Reading checks the two named
 * elements first and puts every other child into the Any array, so ReadXmlElement returns true for
 * all input. Writing emits the Any elements first, then ImageStabilization, then Extension,
 * matching Order 0 to 2. EndXmlRead passes the Any array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension20 : XmlContract {
        
        /// <summary>
        /// Catches every child that is not ImageStabilization or Extension in the schema namespace,
        /// including an element with one of those names in a different namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private ImageStabilization imageStabilizationField;
        
        private ImagingSettingsExtension202 extensionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImageStabilization ImageStabilization {
            get {
                return this.imageStabilizationField;
            }
            set {
                this.imageStabilizationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ImagingSettingsExtension202 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "ImagingSettingsExtension20";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Any elements are written first even if they followed the named elements in the
            // input, so a read-then-write round trip can reorder children.
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ImageStabilization", this.imageStabilizationField, "http://www.onvif.org/ver10/schema", "ImageStabilization");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension202");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // A repeated ImageStabilization or Extension replaces the earlier one; only the last
            // is kept.
            if (reader.LocalName == "ImageStabilization" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.imageStabilizationField = reader.ReadElementObject(() => new ImageStabilization());
                return true;
            }
            if (reader.LocalName == "Extension" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.extensionField = reader.ReadElementObject(() => new ImagingSettingsExtension202());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
