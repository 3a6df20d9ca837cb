/*
 * Holds the extension of the certificate generation parameters as nothing but unmapped child
 * elements. Reading appends every element, whatever its name or namespace, and writing emits the
 * collected array through WriteAny.
 */
namespace SharpOnvifCommon.Onvif
{

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CertificateGenerationParametersExtension : SharpOnvifCommon.Xml.XmlContract
    {

        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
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
        protected override string XmlTypeName { get { return "CertificateGenerationParametersExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            // Always returns true, so every child element ends up in anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }


        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            // Trim receives the array that Append built during reading.
            reader.Trim(ref this.anyField);
        }

    }
}
