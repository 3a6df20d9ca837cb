/*
 * Maps an ONVIF certificate-usage value to XML. The string becomes the element's text content and
 * the Critical flag becomes an unqualified attribute. The write overrides emit the attribute and
 * then the text, and the read overrides fill the two fields back. The cached member table
 * describes the same two members for code that works from metadata instead of these overrides.
 */
using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class CertificateUsage : XmlContract {
        private string valueField;
        private bool criticalField;
        
        [XmlText()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [XmlAttribute()]
        public bool Critical {
            get {
                return this.criticalField;
            }
            set {
                this.criticalField = value;
            }
        }

        protected override string XmlTypeName => "CertificateUsage";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Critical is written on every call, including when it is false, so the attribute always
        /// appears in output.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Critical", writer.ToXml(this.criticalField));
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteText(this.valueField);
        }

        /// <summary>
        /// Only an attribute named Critical with no namespace is taken, and the method returns true
        /// to mark it consumed. It returns false for any other attribute, including a Critical
        /// attribute in some namespace.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if ((reader.LocalName == "Critical") && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.criticalField = reader.ToBoolean(reader.AttributeValue);
                return true;
            }
            return false;
        }

        protected override void ReadXmlText(IXmlReader reader, string text) {
            this.valueField = text;
        }

        /// <summary>
        /// Built on the first GetXmlMembers call and shared by every instance afterwards.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ??= BuildXmlMembers();
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new CertificateUsage();

        private static XmlMember[] BuildXmlMembers() {
            // Value has no element name because it is text content. Critical falls back to false
            // when it is missing or defaulted, which matches the bool field's own default.
            return new[] {
                new XmlMember("Value", XmlMemberKind.Text, typeof(string), typeof(string), XmlValueKind.Primitive, isArray: false, elementName: "", @namespace: null, order: 0, isRequired: false, getValue: static o => ((CertificateUsage)o).Value, setValue: static (o, v) => ((CertificateUsage)o).Value = (string)v, createMissingValue: null, createDefaultValue: null, createArray: null, itemType: null, emptyArray: null),
                new XmlMember("Critical", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, elementName: "Critical", @namespace: null, order: 0, isRequired: false, getValue: static o => ((CertificateUsage)o).Critical, setValue: static (o, v) => ((CertificateUsage)o).Critical = (bool)v, createMissingValue: static () => false, createDefaultValue: static () => false, createArray: null, itemType: null, emptyArray: null),
            };
        }

    }
}
