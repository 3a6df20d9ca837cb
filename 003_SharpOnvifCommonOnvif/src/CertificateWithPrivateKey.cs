/*
 * Holds a certificate together with its private key for ONVIF XML. It is written as CertificateID,
 * Certificate and PrivateKey elements in that order, followed by any extension elements, and every
 * attribute is kept as an open extension. Reading goes one element and one attribute at a time
 * through the override methods. Recognised elements fill the typed fields, and everything else is
 * collected into the Any and AnyAttr arrays, which EndXmlRead trims. The static member table
 * repeats the same layout, with orders and required flags, for metadata-based processing.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class CertificateWithPrivateKey : XmlContract {
        /// <summary>
        /// Text of the CertificateID element; the member table marks it required.
        /// </summary>
        private string certificateIDField;
        private BinaryData certificateField;
        private BinaryData privateKeyField;
        /// <summary>
        /// Holds unrecognised child elements in the order they were read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// DataType token marks CertificateID as an XML Schema token, a string whose whitespace is
        /// collapsed.
        /// </summary>
        [XmlElement(Order=0, DataType="token")]
        public string CertificateID {
            get {
                return this.certificateIDField;
            }
            set {
                this.certificateIDField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public BinaryData Certificate {
            get {
                return this.certificateField;
            }
            set {
                this.certificateField = value;
            }
        }
        
        [XmlElement(Order=2)]
        public BinaryData PrivateKey {
            get {
                return this.privateKeyField;
            }
            set {
                this.privateKeyField = value;
            }
        }
        
        [XmlAnyElement(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "CertificateWithPrivateKey";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only extension attributes are written, because this type has no attributes of its own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Element order here must match the Order values and the member table (0 to 3), and the
        /// Any elements always come last.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Certificate", this.certificateField, "http://www.onvif.org/ver10/schema", "BinaryData");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PrivateKey", this.privateKeyField, "http://www.onvif.org/ver10/schema", "BinaryData");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is accepted whatever its name or namespace and appended to AnyAttr, so
        /// this always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each known name is matched only in the ONVIF schema namespace. The same local name in
        /// another namespace breaks out of the switch and lands in Any, as unknown elements do, so
        /// every element is consumed and the method always returns true. For example, a Certificate
        /// element in the ONVIF schema namespace fills Certificate, while a Certificate element in
        /// any other namespace is kept as raw XML in Any.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "CertificateID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.certificateIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Certificate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A new BinaryData is created for the element and filled by the reader. A
                        // repeated Certificate element replaces the earlier value.
                        this.certificateField = reader.ReadElementObject(() => new BinaryData());
                        return true;
                    }
                    break;
                case "PrivateKey":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.privateKeyField = reader.ReadElementObject(() => new BinaryData());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both extension arrays that Append fills during reading; the typed fields need no
        /// finishing.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Built on first request and reused by every instance of this type.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ??= BuildXmlMembers();
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new CertificateWithPrivateKey();

        private static XmlMember[] BuildXmlMembers() {
            // Certificate and PrivateKey fall back to an empty BinaryData when missing or
            // defaulted. Any and AnyAttr fall back to empty arrays, and createArray builds an
            // array of the given length for them.
            return new[] {
                new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, isArray: false, elementName: "CertificateID", @namespace: "http://www.onvif.org/ver10/schema", order: 0, isRequired: true, getValue: static o => ((CertificateWithPrivateKey)o).CertificateID, setValue: static (o, v) => ((CertificateWithPrivateKey)o).CertificateID = (string)v, createMissingValue: null, createDefaultValue: null, createArray: null, itemType: null, emptyArray: null),
                new XmlMember("Certificate", XmlMemberKind.Element, typeof(BinaryData), typeof(BinaryData), XmlValueKind.Contract, isArray: false, elementName: "Certificate", @namespace: "http://www.onvif.org/ver10/schema", order: 1, isRequired: false, getValue: static o => ((CertificateWithPrivateKey)o).Certificate, setValue: static (o, v) => ((CertificateWithPrivateKey)o).Certificate = (BinaryData)v, createMissingValue: static () => new BinaryData(), createDefaultValue: static () => new BinaryData(), createArray: null, itemType: null, emptyArray: null),
                new XmlMember("PrivateKey", XmlMemberKind.Element, typeof(BinaryData), typeof(BinaryData), XmlValueKind.Contract, isArray: false, elementName: "PrivateKey", @namespace: "http://www.onvif.org/ver10/schema", order: 2, isRequired: false, getValue: static o => ((CertificateWithPrivateKey)o).PrivateKey, setValue: static (o, v) => ((CertificateWithPrivateKey)o).PrivateKey = (BinaryData)v, createMissingValue: static () => new BinaryData(), createDefaultValue: static () => new BinaryData(), createArray: null, itemType: null, emptyArray: null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, elementName: "", @namespace: null, order: 3, isRequired: false, getValue: static o => ((CertificateWithPrivateKey)o).Any, setValue: static (o, v) => ((CertificateWithPrivateKey)o).Any = (System.Xml.XmlElement[])v, createMissingValue: static () => new System.Xml.XmlElement[0], createDefaultValue: null, createArray: static n => new System.Xml.XmlElement[n], itemType: null, emptyArray: null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, isArray: true, elementName: "", @namespace: null, order: 0, isRequired: true, getValue: static o => ((CertificateWithPrivateKey)o).AnyAttr, setValue: static (o, v) => ((CertificateWithPrivateKey)o).AnyAttr = (System.Xml.XmlAttribute[])v, createMissingValue: static () => new System.Xml.XmlAttribute[0], createDefaultValue: null, createArray: static n => new System.Xml.XmlAttribute[n], itemType: null, emptyArray: null),
            };
        }

    }
}
