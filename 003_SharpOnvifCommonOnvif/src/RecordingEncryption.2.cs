/*
 * Serializes and parses the RecordingEncryption element. It carries a key identifier, a key, the
 * tracks it applies to, an asymmetric encryption block and a Mode attribute. Writing emits
 * attributes first (Mode, then the extras) and then the child elements in declared order. Reading
 * sets Mode only from an unprefixed attribute and routes every other attribute and every unknown
 * child into AnyAttr and Any. Key is the only field that changes form: it is bytes in memory and
 * hexBinary text in XML.
 */
namespace SharpOnvifCommon.Onvif {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingEncryption : global::SharpOnvifCommon.Xml.XmlContract {

        private string kIDField;

        /// <summary>
        /// Raw key bytes. In hexBinary each byte becomes two hex digits, so a 16-byte key appears
        /// as 32 characters of text.
        /// </summary>
        private byte[] keyField;

        /// <summary>
        /// One entry per Track element, because the XML repeats the element instead of wrapping a
        /// list.
        /// </summary>
        private string[] trackField;

        private AsymmetricEncryption asymmetricEncryptionField;

        private global::System.Xml.XmlElement[] anyField;

        private string modeField;

        private global::System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string KID {
            get {
                return this.kIDField;
            }
            set {
                this.kIDField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="hexBinary")]
        public byte[] Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute("Track", Order=2)]
        public string[] Track {
            get {
                return this.trackField;
            }
            set {
                this.trackField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AsymmetricEncryption AsymmetricEncryption {
            get {
                return this.asymmetricEncryptionField;
            }
            set {
                this.asymmetricEncryptionField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "RecordingEncryption";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Mode is written without a namespace. This matches the read side, which accepts Mode
            // only when the attribute namespace is null or empty.
            writer.WriteAttributeString(null, "Mode", this.modeField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "KID", this.kIDField);
            // Converted to hex text before writing. The reverse conversion is FromHexString in
            // ReadXmlElement.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Key", writer.ToHexString(this.keyField));
            // A null array writes no Track elements at all. Otherwise each entry becomes its own
            // sibling Track element, in array order.
            if ((this.trackField != null)) {
                for (int c = 0; (c < this.trackField.Length); c = (c + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Track", this.trackField[c]);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AsymmetricEncryption", this.asymmetricEncryptionField, "http://www.onvif.org/ver10/schema", "AsymmetricEncryption");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // A Mode attribute with a namespace fails this test and is kept in AnyAttr instead.
            if (((reader.LocalName == "Mode") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.modeField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            switch(reader.LocalName) {
                case "KID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.kIDField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "Key":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The whole element text is decoded as hex. A later Key element replaces
                        // the value from an earlier one.
                        this.keyField = reader.FromHexString(reader.ReadElementText());
                        return true;
                    }
                    goto default;
                case "Track":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each Track occurrence is appended rather than assigned, so repeated
                        // elements accumulate in trackField.
                        reader.Append(ref this.trackField, reader.ReadElementText());
                        return true;
                    }
                    goto default;
                case "AsymmetricEncryption":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.asymmetricEncryptionField = reader.ReadElementObject(()=> new AsymmetricEncryption());
                        return true;
                    }
                    goto default;
                default:
                    // Also receives KID, Key, Track or AsymmetricEncryption elements that carry a
                    // namespace other than the ONVIF schema.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Trims the repeated Track list as well as the two catch-all arrays.
            reader.Trim(ref this.trackField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
