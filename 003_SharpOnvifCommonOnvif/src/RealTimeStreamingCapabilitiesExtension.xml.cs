#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS8618 // Non-nullable field is uninitialized.

#if !NETFRAMEWORK
#nullable disable
#endif

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RealTimeStreamingCapabilitiesExtension : SharpOnvifCommon.Xml.XmlContract
    {
        
        private global::System.Xml.XmlElement[] anyField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName => "RealTimeStreamingCapabilitiesExtension";
        
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}
