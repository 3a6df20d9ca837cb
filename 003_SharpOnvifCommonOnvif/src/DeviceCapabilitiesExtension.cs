/*
 * Serves as the open extension point of the device capabilities: every child element is captured
 * into Any on read and written back unchanged. No attributes are handled, so the attribute
 * overrides are not replaced here.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DeviceCapabilitiesExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "DeviceCapabilitiesExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Each child element, whatever its name or namespace, is appended as a raw element in
            // document order.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Trims the one array grown by Append once reading has finished.
            reader.Trim(ref this.anyField);
        }
    }
}
