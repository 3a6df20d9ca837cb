/*
 * Holds the second extension level of Frame as an open list of XML elements. Each child is
 * appended during reading, the array is finalised in EndXmlRead, and the captured elements are
 * written back as they are.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FrameExtension2 : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// The namespace on this attribute applies to XmlSerializer metadata only. ReadXmlElement
        /// below does not check the namespace of what it captures.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "FrameExtension2";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Every child element, in any namespace, is appended to Any and reported as handled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Passes the array built through Append to the reader once the last child has been read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
