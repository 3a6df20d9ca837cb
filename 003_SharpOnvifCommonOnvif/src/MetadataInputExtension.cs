/*
 * Holds the open content of a metadata input extension. ReadXmlElement appends every child element
 * to Any and always reports it handled, WriteXmlContent writes the stored elements back, and
 * EndXmlRead passes the array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataInputExtension : SharpOnvifCommon.Xml.XmlContract {
        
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

        protected override string XmlTypeName => "MetadataInputExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // No name or namespace check is made, so unknown elements and ONVIF elements alike
            // land in Any.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
