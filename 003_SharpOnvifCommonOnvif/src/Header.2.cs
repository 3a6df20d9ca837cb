/*
 * Header maps the SOAP 1.2 envelope Header element as fully open content. Every child element and
 * every attribute is captured as raw XML on read and written back unchanged on write. EndXmlRead
 * trims both arrays after reading.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Header : XmlContract {
        
        /// <summary>
        /// Holds every header child element. There are no typed fields, so nothing is interpreted
        /// here.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Header"; } }

        protected override string XmlTypeNamespace { get { return "http://www.w3.org/2003/05/soap-envelope"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is kept, and the method always returns true.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // The name and namespace are not checked, so each child element is appended in turn
            // and the method always reports success.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after reading ends, once for each of the two arrays filled by Append.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
