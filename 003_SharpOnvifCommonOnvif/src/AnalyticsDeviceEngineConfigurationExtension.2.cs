/*
 * Stores the arbitrary child elements of an extension point and writes them back. Every child
 * element that is read is appended to Any whatever its name or namespace, and writing puts the
 * same elements back out.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsDeviceEngineConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
    {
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

        protected override string XmlTypeName =>
            "AnalyticsDeviceEngineConfigurationExtension";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // No name is matched here, so each child element is kept and the method always returns
            // true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Any was grown through Append and is passed by reference so that reader.Trim may
            // replace it.
            reader.Trim(ref this.anyField);
        }
    }
}
