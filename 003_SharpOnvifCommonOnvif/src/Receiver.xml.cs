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
    public class Receiver : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string tokenField;
        
        private ReceiverConfiguration configurationField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ReceiverConfiguration Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
        
        protected override string XmlTypeName => "Receiver";
        
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Configuration", this.configurationField, "http://www.onvif.org/ver10/schema", "ReceiverConfiguration");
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
                case "Token":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.tokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Configuration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.configurationField = reader.ReadElementObject<ReceiverConfiguration>(() => new ReceiverConfiguration());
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
