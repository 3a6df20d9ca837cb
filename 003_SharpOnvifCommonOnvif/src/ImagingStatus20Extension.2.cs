/*
 * Carries only open child elements for an ImagingStatus20 extension. Every child element is
 * appended to the Any array and reported as handled, WriteXmlContent passes the array to the
 * writer, and EndXmlRead passes it to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingStatus20Extension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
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

        protected override string XmlTypeName => "ImagingStatus20Extension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // No name or namespace test is made, so no child element is ever rejected here.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
