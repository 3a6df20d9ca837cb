/*
 * Stores arbitrary child elements for an extension point. Each child element read is appended to
 * Any without any name or namespace check, and WriteXmlContent writes them all back out.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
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
            "AnalyticsEngineConfigurationExtension";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // No element is matched by name here, so every child is kept and the method returns
            // true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Any was built by Append and is passed by reference so that reader.Trim may replace
            // it.
            reader.Trim(ref this.anyField);
        }
    }
}
