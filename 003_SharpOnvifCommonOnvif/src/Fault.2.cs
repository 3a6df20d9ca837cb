/*
 * Serialises SOAP 1.2 Fault content: a Code, a list of Text items inside one Reason element,
 * optional Node and Role URIs, and an optional Detail. WriteXmlContent writes them in that order.
 * ReadXmlElement recognises each by name in the SOAP envelope namespace and returns false for
 * anything else, including known names from another namespace. The Reason array is built with
 * Append inside ReadWrappedArray and finished by Trim in EndXmlRead. There is no open content or
 * attribute capture here.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Fault : Xml.XmlContract {

        private Faultcode codeField;

        private Reasontext[] reasonField;

        private string nodeField;

        private string roleField;

        private Detail detailField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Faultcode Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        /// <summary>
        /// XmlArray plus XmlArrayItem describe the wrapper shape: one Reason element that contains
        /// Text items, not repeated Reason elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Text", IsNullable=false)]
        public Reasontext[] Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="anyURI")]
        public string Node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="anyURI")]
        public string Role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Detail Detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "Fault";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.w3.org/2003/05/soap-envelope";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Code is written with the schema type name faultcode, the same value Faultcode
            // returns from XmlTypeName.
            writer.WriteElement(@"http://www.w3.org/2003/05/soap-envelope", @"Code", this.codeField, @"http://www.w3.org/2003/05/soap-envelope", @"faultcode");
            // A null array leaves Reason out entirely. An empty array still writes an empty Reason
            // wrapper, and two entries write Reason with two Text children.
            if (this.reasonField != null) {
                writer.WriteStartElement(@"http://www.w3.org/2003/05/soap-envelope", @"Reason");
                for (int i = 0; (i < this.reasonField.Length); i = (i + 1)) {
                    writer.WriteElement(@"http://www.w3.org/2003/05/soap-envelope", @"Text", this.reasonField[i], @"http://www.w3.org/2003/05/soap-envelope", @"reasontext");
                }
                writer.WriteEndElement();
            }
            // Node and Role are plain strings here; the anyURI DataType is metadata for
            // XmlSerializer and this code does not check it.
            writer.WriteElementString(@"http://www.w3.org/2003/05/soap-envelope", @"Node", this.nodeField);
            writer.WriteElementString(@"http://www.w3.org/2003/05/soap-envelope", @"Role", this.roleField);
            writer.WriteElement(@"http://www.w3.org/2003/05/soap-envelope", @"Detail", this.detailField, @"http://www.w3.org/2003/05/soap-envelope", @"detail");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Code":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    this.codeField = reader.ReadElementObject(() => new Faultcode());
                    return true;
                case "Reason":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    // The callback appends one Reasontext each time ReadWrappedArray invokes it
                    // for a Text item. A second Reason element appends to the same array instead
                    // of replacing it.
                    reader.ReadWrappedArray(@"http://www.w3.org/2003/05/soap-envelope", @"Text", () => reader.Append(ref this.reasonField, reader.ReadElementObject(() => new Reasontext())));
                    return true;
                case "Node":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    this.nodeField = reader.ReadElementText();
                    return true;
                case "Role":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    this.roleField = reader.ReadElementText();
                    return true;
                case "Detail":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    this.detailField = reader.ReadElementObject(() => new Detail());
                    return true;
            }
            // Unrecognised elements are not stored in any field, and the method reports false for
            // them.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.reasonField);
        }
    }
}
