/*
 * Serves as the deepest capabilities extension level, with no named fields. Every child element
 * read is appended to one array, and the array is written back through WriteAny.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CapabilitiesExtension2 : SharpOnvifCommon.Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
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

        protected override string XmlTypeName { get { return "CapabilitiesExtension2"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            // Accepts every child element without checking name or namespace, and always returns
            // true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            // Trim receives the array built by Append during reading.
            reader.Trim(ref this.anyField);
        }
    }
}
