#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS8618 // Non-nullable field is uninitialized.

#if !NETFRAMEWORK
#nullable disable
#endif

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Indicates the capabilities of the device that are specific to the receiver service.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ReceiverCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string xAddrField;
        
        private bool rTP_MulticastField;
        
        private bool rTP_TCPField;
        
        private bool rTP_RTSP_TCPField;
        
        private int supportedReceiversField;
        
        private int maximumRTSPURILengthField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The address of the receiver service.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool RTP_Multicast {
            get {
                return this.rTP_MulticastField;
            }
            set {
                this.rTP_MulticastField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool RTP_TCP {
            get {
                return this.rTP_TCPField;
            }
            set {
                this.rTP_TCPField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool RTP_RTSP_TCP {
            get {
                return this.rTP_RTSP_TCPField;
            }
            set {
                this.rTP_RTSP_TCPField = value;
            }
        }
        
        /// <summary>
        /// Maximum number of receivers supported by the device.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int SupportedReceivers {
            get {
                return this.supportedReceiversField;
            }
            set {
                this.supportedReceiversField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int MaximumRTSPURILength {
            get {
                return this.maximumRTSPURILengthField;
            }
            set {
                this.maximumRTSPURILengthField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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
        
        protected override string XmlTypeName => "ReceiverCapabilities";
        
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_Multicast", writer.ToXml(this.rTP_MulticastField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_TCP", writer.ToXml(this.rTP_TCPField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_RTSP_TCP", writer.ToXml(this.rTP_RTSP_TCPField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedReceivers", writer.ToXml(this.supportedReceiversField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumRTSPURILength", writer.ToXml(this.maximumRTSPURILengthField));
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "XAddr":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "RTP_Multicast":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rTP_MulticastField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "RTP_TCP":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rTP_TCPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "RTP_RTSP_TCP":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.rTP_RTSP_TCPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SupportedReceivers":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.supportedReceiversField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "MaximumRTSPURILength":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.maximumRTSPURILengthField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
