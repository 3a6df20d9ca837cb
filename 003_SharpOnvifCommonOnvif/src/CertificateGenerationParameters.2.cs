/*
 * Maps the ver10 schema parameters for generating a certificate: an identifier, a subject, two
 * validity bounds, an optional extension object, and a catch-all array for attributes. Each of the
 * four text values is read and written as a plain string element. The validity bounds are kept as
 * text and never parsed as dates. Writing follows Order 0 to 4, and reading matches each element
 * by exact local name in the ver10 schema namespace. Unmatched elements make ReadXmlElement return
 * false, while every attribute is appended to the catch-all array.
 */
namespace SharpOnvifCommon.Onvif
{

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CertificateGenerationParameters : SharpOnvifCommon.Xml.XmlContract
    {

        private string certificateIDField;

        /// <summary>
        /// Subject has no token DataType, unlike the other three strings, yet the read and write
        /// code here treats all four the same way.
        /// </summary>
        private string subjectField;

        /// <summary>
        /// Nothing here parses the bound or checks that ValidNotBefore comes before ValidNotAfter;
        /// both are stored exactly as read.
        /// </summary>
        private string validNotBeforeField;

        private string validNotAfterField;

        private CertificateGenerationParametersExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0, DataType = "token")]
        public string CertificateID
        {
            get
            {
                return this.certificateIDField;
            }
            set
            {
                this.certificateIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Subject
        {
            get
            {
                return this.subjectField;
            }
            set
            {
                this.subjectField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2, DataType = "token")]
        public string ValidNotBefore
        {
            get
            {
                return this.validNotBeforeField;
            }
            set
            {
                this.validNotBeforeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3, DataType = "token")]
        public string ValidNotAfter
        {
            get
            {
                return this.validNotAfterField;
            }
            set
            {
                this.validNotAfterField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public CertificateGenerationParametersExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
        protected override string XmlTypeName { get { return "CertificateGenerationParameters"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            // Only collected attributes are written, since none of the named values is an
            // attribute.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // The four string elements come first, in Order 0 to 3. Changing this sequence changes
            // the element order in the output.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Subject", this.subjectField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ValidNotBefore", this.validNotBeforeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ValidNotAfter", this.validNotAfterField);
            // The extension object is written last, together with its schema type name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "CertificateGenerationParametersExtension");
        }

        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {
            // Every attribute lands in the catch-all array, whatever its name or namespace.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "CertificateID":
                    // A CertificateID from another namespace breaks out of the switch, and the
                    // method returns false.
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.certificateIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Subject":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.subjectField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "ValidNotBefore":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The raw element text is stored as is; a second ValidNotBefore element
                        // overwrites the first.
                        this.validNotBeforeField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "ValidNotAfter":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.validNotAfterField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The reader fills a fresh extension object, which collects all of its own
                        // child elements.
                        this.extensionField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.CertificateGenerationParametersExtension(); });
                        return true;
                    }
                    break;
            }
            // Unlike attributes, unmatched elements are not kept anywhere.
            return false;
        }


        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            // Trim receives the attribute array that Append filled; this type has no element
            // array.
            reader.Trim(ref this.anyAttrField);
        }

    }
}
