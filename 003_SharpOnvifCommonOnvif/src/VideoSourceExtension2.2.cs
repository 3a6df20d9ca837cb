/*
 * Carries a second-level video source extension that holds only raw XML child elements. Writing
 * copies them out with WriteAny. Reading appends every child, whatever its name or namespace, and
 * returns true each time, so no child is refused. EndXmlRead trims the collected array.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoSourceExtension2 : XmlContract {
        
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        protected override string XmlTypeName => "VideoSourceExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// There is no named element to match, so each child lands here and the array grows by one
        /// per child.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
