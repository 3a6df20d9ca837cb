#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS8618 // Non-nullable field is uninitialized.

#if !NETFRAMEWORK
#nullable disable
#endif

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Indicates the capabilities of the device that are specific to the recording service.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string xAddrField;
        
        private bool receiverSourceField;
        
        private bool mediaProfileSourceField;
        
        private bool dynamicRecordingsField;
        
        private bool dynamicTracksField;
        
        private int maxStringLengthField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The address to access the recording control service.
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
        public bool ReceiverSource {
            get {
                return this.receiverSourceField;
            }
            set {
                this.receiverSourceField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool MediaProfileSource {
            get {
                return this.mediaProfileSourceField;
            }
            set {
                this.mediaProfileSourceField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool DynamicRecordings {
            get {
                return this.dynamicRecordingsField;
            }
            set {
                this.dynamicRecordingsField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool DynamicTracks {
            get {
                return this.dynamicTracksField;
            }
            set {
                this.dynamicTracksField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int MaxStringLength {
            get {
                return this.maxStringLengthField;
            }
            set {
                this.maxStringLengthField = value;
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
        
        protected override string XmlTypeName => "RecordingCapabilities";
        
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ReceiverSource", writer.ToXml(this.receiverSourceField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MediaProfileSource", writer.ToXml(this.mediaProfileSourceField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DynamicRecordings", writer.ToXml(this.dynamicRecordingsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DynamicTracks", writer.ToXml(this.dynamicTracksField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxStringLength", writer.ToXml(this.maxStringLengthField));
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
                case "ReceiverSource":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.receiverSourceField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "MediaProfileSource":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.mediaProfileSourceField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "DynamicRecordings":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.dynamicRecordingsField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "DynamicTracks":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.dynamicTracksField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "MaxStringLength":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.maxStringLengthField = reader.ToInt32(reader.ReadElementText());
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
