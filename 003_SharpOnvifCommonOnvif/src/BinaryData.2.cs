/*
 * Carries a block of binary data in the ONVIF schema, with an optional contentType attribute in
 * the xmlmime namespace. The bytes are written as the text of a Data element via writer.ToXml and
 * read back with reader.ToByteArray. Unlike the other types here, it does not store unknown
 * attributes or elements; it returns false for them instead.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: BinaryData のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class BinaryData : XmlContract
    {
        
        private byte[] dataField;
        
        private string contentTypeField;

        [global::System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public byte[] Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <summary>
        /// Form Qualified means the attribute carries the xmlmime namespace, and ReadXmlAttribute
        /// accepts it only in that namespace.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttributeAttribute(Form = global::System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/2005/05/xmlmime")]
        public string contentType
        {
            get
            {
                return this.contentTypeField;
            }
            set
            {
                this.contentTypeField = value;
            }
        }

        protected override string XmlTypeName => "BinaryData";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString("http://www.w3.org/2005/05/xmlmime", "contentType", this.contentTypeField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Data", writer.ToXml(dataField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // An unqualified contentType attribute fails the namespace test, so the method returns
            // false for it, just as it does for any other attribute.
            if ((reader.LocalName == "contentType"))
            {
                if ((reader.NamespaceUri == "http://www.w3.org/2005/05/xmlmime"))
                {
                    contentTypeField = reader.AttributeValue;
                    return true;
                }
            }
            return false;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Only Data in the ONVIF schema namespace is taken. Anything else returns false and is
            // not kept by this object.
            if ((reader.LocalName == "Data"))
            {
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The element text is converted back to bytes with reader.ToByteArray,
                    // reversing the writer.ToXml call used when writing.
                    dataField = reader.ToByteArray(reader.ReadElementText());
                    return true;
                }
            }
            return false;
        }
    }
}
