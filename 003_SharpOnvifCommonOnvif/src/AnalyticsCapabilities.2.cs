/*
 * Maps an element holding a service address, two capability booleans and open-ended extra elements
 * and attributes to and from an object. WriteXmlContent emits XAddr, RuleSupport,
 * AnalyticsModuleSupport and then Any, in that order. ReadXmlElement matches the three names in
 * the ver10 schema namespace and appends anything else to Any. No attribute is typed; all of them
 * pass through AnyAttr.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        private string xAddrField;

        /// <summary>
        /// This boolean has no Specified companion, so it is always written, and a missing element
        /// leaves it false.
        /// </summary>
        private bool ruleSupportField;

        private bool analyticsModuleSupportField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool RuleSupport {
            get {
                return this.ruleSupportField;
            }
            set {
                this.ruleSupportField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool AnalyticsModuleSupport {
            get {
                return this.analyticsModuleSupportField;
            }
            set {
                this.analyticsModuleSupportField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName =>
            "AnalyticsCapabilities";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);

            // This line writes the element every time. A document that lacked RuleSupport reads as
            // false and is written back with an explicit false element.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RuleSupport", writer.ToXml(this.ruleSupportField));

            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnalyticsModuleSupport", writer.ToXml(this.analyticsModuleSupportField));

            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Every attribute is appended to AnyAttr, so the method returns true for each one.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "XAddr":
                    // Only a matching namespace is parsed here. An XAddr in another namespace
                    // falls through to the Any list below.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "RuleSupport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // reader.ToBoolean turns the element text into the bool; which spellings
                        // it accepts is up to the reader.
                        this.ruleSupportField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }

                    break;
                case "AnalyticsModuleSupport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.analyticsModuleSupportField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // Unknown elements are kept rather than refused, so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both arrays grown by Append are passed by reference so that reader.Trim may replace
            // them.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
