/*
 * Serialises the SOAP 1.2 fault code: a Value given as a qualified name mapped to faultcodeEnum,
 * and an optional nested Subcode. Value is written through EnumXml.ToQName and read back through
 * ReadElementQualifiedName and EnumXml.ParsefaultcodeEnum, so those two conversions must agree on
 * the same set of names.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Faultcode : Xml.XmlContract {

        /// <summary>
        /// Because this is an enum field, it is never null, and Value is written even if no Value
        /// element was read; in that case the enum's default is used.
        /// </summary>
        private faultcodeEnum valueField;

        private Subcode subcodeField;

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

        /// <summary>
        /// The schema type name is lowercase faultcode, which is what Fault passes when writing its
        /// Code element.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "faultcode";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.w3.org/2003/05/soap-envelope";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementQualifiedName("http://www.w3.org/2003/05/soap-envelope", "Value", EnumXml.ToQName(this.valueField));
            writer.WriteElement(@"http://www.w3.org/2003/05/soap-envelope", @"Subcode", this.subcodeField, @"http://www.w3.org/2003/05/soap-envelope", @"subcode");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Value":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    this.valueField = EnumXml.ParsefaultcodeEnum(reader.ReadElementQualifiedName());
                    return true;
                case "Subcode":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    this.subcodeField = reader.ReadElementObject(() => new Subcode());
                    return true;
            }
            // Unknown elements and known names in the wrong namespace return false; nothing here
            // collects them.
            return false;
        }
    }
}
