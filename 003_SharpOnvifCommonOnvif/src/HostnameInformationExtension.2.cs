/*
 * HostnameInformationExtension keeps its entire content as raw child elements. Every child is
 * appended to Any on read and written back with WriteAny, with no typed fields and no attribute
 * capture.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class HostnameInformationExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        protected override string XmlTypeName { get { return "HostnameInformationExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // The name and namespace are not checked, so every child is captured and the method
            // always returns true.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after reading, once for the single array that Append grew.
            reader.Trim(ref anyField);
        }
    }
}
