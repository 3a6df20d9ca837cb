#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS8618 // Non-nullable field is uninitialized.

#if !NETFRAMEWORK
#nullable disable
#endif

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Indicates the streaming capabilities of a device; its support for RTP and RTSP, and for RTP multicast and TCP.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RealTimeStreamingCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        
        private bool rTPMulticastField;
        
        private bool rTPMulticastFieldSpecified;
        
        private bool rTP_TCPField;
        
        private bool rTP_TCPFieldSpecified;
        
        private bool rTP_RTSP_TCPField;
        
        private bool rTP_RTSP_TCPFieldSpecified;
        
        private RealTimeStreamingCapabilitiesExtension extensionField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool RTPMulticast {
            get {
                return this.rTPMulticastField;
            }
            set {
                this.rTPMulticastField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RTPMulticastSpecified {
            get {
                return this.rTPMulticastFieldSpecified;
            }
            set {
                this.rTPMulticastFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool RTP_TCP {
            get {
                return this.rTP_TCPField;
            }
            set {
                this.rTP_TCPField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RTP_TCPSpecified {
            get {
                return this.rTP_TCPFieldSpecified;
            }
            set {
                this.rTP_TCPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool RTP_RTSP_TCP {
            get {
                return this.rTP_RTSP_TCPField;
            }
            set {
                this.rTP_RTSP_TCPField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RTP_RTSP_TCPSpecified {
            get {
                return this.rTP_RTSP_TCPFieldSpecified;
            }
            set {
                this.rTP_RTSP_TCPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public RealTimeStreamingCapabilitiesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName => "RealTimeStreamingCapabilities";
        
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.rTPMulticastFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTPMulticast", writer.ToXml(this.rTPMulticastField));
            }
            if (this.rTP_TCPFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_TCP", writer.ToXml(this.rTP_TCPField));
            }
            if (this.rTP_RTSP_TCPFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_RTSP_TCP", writer.ToXml(this.rTP_RTSP_TCPField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RealTimeStreamingCapabilitiesExtension");
        }
        
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "RTPMulticast":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rTPMulticastField = reader.ToBoolean(reader.ReadElementText());
                        this.rTPMulticastFieldSpecified = true;
                        return true;
                    }
                    break;
                case "RTP_TCP":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rTP_TCPField = reader.ToBoolean(reader.ReadElementText());
                        this.rTP_TCPFieldSpecified = true;
                        return true;
                    }
                    break;
                case "RTP_RTSP_TCP":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rTP_RTSP_TCPField = reader.ToBoolean(reader.ReadElementText());
                        this.rTP_RTSP_TCPFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject<RealTimeStreamingCapabilitiesExtension>(() => new RealTimeStreamingCapabilitiesExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
