/*
 * Adds tone compensation, defogging and noise reduction settings plus a nested Extension of type
 * ImagingSettingsExtension204, all in the ver10 schema namespace. Each member is a single complex
 * element. WriteXmlContent passes each one to writer.WriteElement in Order 0 to 3, and
 * ReadXmlElement builds each one with ReadElementObject from a new instance. The class keeps no
 * arrays, has no open element or attribute list, and overrides neither the attribute hooks nor
 * EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension203 : XmlContract {
        
        /// <summary>
        /// Each field holds at most one element; reading a second ToneCompensation, Defogging or
        /// NoiseReduction element replaces the first.
        /// </summary>
        private ToneCompensation toneCompensationField;
        
        private Defogging defoggingField;
        
        private NoiseReduction noiseReductionField;
        
        private ImagingSettingsExtension204 extensionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ToneCompensation ToneCompensation {
            get {
                return this.toneCompensationField;
            }
            set {
                this.toneCompensationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Defogging Defogging {
            get {
                return this.defoggingField;
            }
            set {
                this.defoggingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NoiseReduction NoiseReduction {
            get {
                return this.noiseReductionField;
            }
            set {
                this.noiseReductionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ImagingSettingsExtension204 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "ImagingSettingsExtension203";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// These four lines fix the write order to match the Order values, while the read side
        /// accepts the same elements in any order.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ToneCompensation", this.toneCompensationField, "http://www.onvif.org/ver10/schema", "ToneCompensation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Defogging", this.defoggingField, "http://www.onvif.org/ver10/schema", "Defogging");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "NoiseReduction", this.noiseReductionField, "http://www.onvif.org/ver10/schema", "NoiseReduction");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension204");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Every case requires the schema namespace. An element with a matching local name but
            // another namespace returns false, as does any other name.
            switch (reader.LocalName) {
                case "ToneCompensation" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.toneCompensationField = reader.ReadElementObject(() => new ToneCompensation());
                    return true;
                case "Defogging" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.defoggingField = reader.ReadElementObject(() => new Defogging());
                    return true;
                case "NoiseReduction" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.noiseReductionField = reader.ReadElementObject(() => new NoiseReduction());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new ImagingSettingsExtension204());
                    return true;
                default:
                    return false;
            }
        }
    }
}
