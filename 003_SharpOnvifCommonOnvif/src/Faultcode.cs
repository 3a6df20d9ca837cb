/*
 * Maps the SOAP 1.2 fault code: a required Value and an optional nested Subcode that is handled by
 * its own contract type. Value is written and read as an XML qualified name through EnumXml.
 * Writing follows the Order values, Value then Subcode, and reading dispatches children by name
 * and namespace. The static member table is built once and describes both members for generic
 * handling.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Faultcode : XmlContract {
        /// <summary>
        /// This is a non-nullable enum, so a fresh Faultcode holds the enum's zero value, and that
        /// value is written like any set one.
        /// </summary>
        private faultcodeEnum valueField;
        private Subcode subcodeField;
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public faultcodeEnum Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Subcode Subcode {
            get {
                return this.subcodeField;
            }
            set {
                this.subcodeField = value;
            }
        }

        protected override string XmlTypeName => "faultcode";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // EnumXml.ToQName converts the enum to a qualified name, and the read side reverses
            // this with EnumXml.ParsefaultcodeEnum.
            writer.WriteElementQualifiedName("http://www.w3.org/2003/05/soap-envelope", "Value", EnumXml.ToQName(this.valueField));
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Subcode", this.subcodeField, "http://www.w3.org/2003/05/soap-envelope", "subcode");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Value":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.valueField = EnumXml.ParsefaultcodeEnum(reader.ReadElementQualifiedName());
                        return true;
                    }
                    break;
                case "Subcode":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        // Subcode is read as its own contract; a repeated Subcode element replaces
                        // the earlier one.
                        this.subcodeField = reader.ReadElementObject(() => new Subcode());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Unknown children, and known names outside the envelope namespace, are left
            // unhandled.
            return false;
        }

        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Faultcode();

        /// <summary>
        /// The Value entry supplies faultcodeEnum.tnsDataEncodingUnknown from both factories and
        /// lists the allowed values through EnumXml.ValuesOffaultcodeEnum. The Subcode entry builds
        /// a new Subcode.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("Value", XmlMemberKind.Element, typeof(faultcodeEnum), typeof(faultcodeEnum), XmlValueKind.Enum, false, "Value", "http://www.w3.org/2003/05/soap-envelope", 0, false, o => ((Faultcode)o).Value, (o, v) => ((Faultcode)o).Value = (faultcodeEnum)v, null, null, () => faultcodeEnum.tnsDataEncodingUnknown, () => faultcodeEnum.tnsDataEncodingUnknown, null, () => EnumXml.ValuesOffaultcodeEnum()),
                new XmlMember("Subcode", XmlMemberKind.Element, typeof(Subcode), typeof(Subcode), XmlValueKind.Contract, false, "Subcode", "http://www.w3.org/2003/05/soap-envelope", 1, true, o => ((Faultcode)o).Subcode, (o, v) => ((Faultcode)o).Subcode = (Subcode)v, null, null, () => new Subcode(), () => new Subcode())
            };
        }
    }
}
