namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class BinaryData : XmlContract {
        
        private byte[] dataField;
        
        private string contentTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/2005/05/xmlmime")]
        public string contentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }


        protected override string XmlTypeName {
            get {
                return "BinaryData";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString("http://www.w3.org/2005/05/xmlmime", "contentType", this.contentTypeField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Data", writer.ToXml(this.dataField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (((reader.LocalName == "contentType") 
                        && (reader.NamespaceUri == "http://www.w3.org/2005/05/xmlmime"))) {
                this.contentTypeField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "Data") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.dataField = reader.ToByteArray(reader.ReadElementText());
                return true;
            }
            return false;
        }


        private static XmlMember[]? s_xmlMembers;


        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            var __res = s_xmlMembers;
            return (__res is not null) ? __res : LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }


        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();


        public override XmlContract CreateXmlInstance() {
            return new BinaryData();
        }


        private static XmlMember[] BuildXmlMembers() {
            XmlMember[] xmlMembers = [
                new XmlMember("Data", XmlMemberKind.Element, typeof(byte[]), typeof(byte[]), XmlValueKind.Primitive, false, "Data", "http://www.onvif.org/ver10/schema", 0, false, o => ((BinaryData)o).Data, (o, v) => ((BinaryData)o).Data = (byte[]?)v, null, null, null, null, null, null, null, null),
                new XmlMember("contentType", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "contentType", "http://www.w3.org/2005/05/xmlmime", 0, true, o => ((BinaryData)o).contentType, (o, v) => ((BinaryData)o).contentType = (string?)v, null, null, null, null, null, null, null, null)];
            return xmlMembers;
        }
    }
}
