/*
 * Holds a repeatable list of IR cut filter auto adjustment entries, followed by a single nested
 * Extension of type ImagingSettingsExtension203. Each IrCutFilterAutoAdjustment element that is
 * read is appended to the array. Writing loops over that array to emit one element per entry in
 * index order, then writes the Extension. There is no open element list, so any other child
 * element is left unhandled.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension202 : XmlContract {
        
        /// <summary>
        /// Grows by one appended entry per matching element read, and EndXmlRead passes it to
        /// reader.Trim. Example: three IrCutFilterAutoAdjustment elements in the input give three
        /// appended entries, written back in the same order.
        /// </summary>
        private IrCutFilterAutoAdjustment[] irCutFilterAutoAdjustmentField;
        
        private ImagingSettingsExtension203 extensionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IrCutFilterAutoAdjustment", Order=0)]
        public IrCutFilterAutoAdjustment[] IrCutFilterAutoAdjustment {
            get {
                return this.irCutFilterAutoAdjustmentField;
            }
            set {
                this.irCutFilterAutoAdjustmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImagingSettingsExtension203 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "ImagingSettingsExtension202";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes no adjustment elements; the Extension is still passed to
            // WriteElement.
            if (this.irCutFilterAutoAdjustmentField != null) {
                for (int index = 0; index < this.irCutFilterAutoAdjustmentField.Length; index++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustment", this.irCutFilterAutoAdjustmentField[index], "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustment");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension203");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            if (reader.LocalName == "IrCutFilterAutoAdjustment" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                reader.Append(ref this.irCutFilterAutoAdjustmentField, reader.ReadElementObject(() => new IrCutFilterAutoAdjustment()));
                return true;
            }
            if (reader.LocalName == "Extension" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.extensionField = reader.ReadElementObject(() => new ImagingSettingsExtension203());
                return true;
            }
            // Unlike the open extension classes, this class returns false for unmatched elements
            // instead of storing them.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.irCutFilterAutoAdjustmentField);
        }
    }
}
