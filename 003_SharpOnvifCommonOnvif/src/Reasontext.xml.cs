#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS8618 // Non-nullable field is uninitialized.

#if !NETFRAMEWORK
#nullable disable
#endif

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Human-readable explanation of the fault.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Reasontext : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string valueField;
        
        private string langField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        protected override string XmlTypeName => "reasontext";
        
        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";
        
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAttributeString("http://www.w3.org/XML/1998/namespace", "lang", this.langField);
        }
        
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteText(this.valueField);
        }
        
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "lang":
                    if ((reader.NamespaceUri == "http://www.w3.org/XML/1998/namespace")) {
                        this.langField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text)
        {
            this.valueField = text;
        }
    }
}
