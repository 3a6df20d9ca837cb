/*
 * Maps an element with a service address, an optional RuleSupport flag and a nested
 * AnalyticsDeviceExtension to and from an object. Writing emits the extra attributes first, then
 * XAddr. RuleSupport follows only when RuleSupportSpecified is set, and Extension is written
 * through writer.WriteElement with its schema type name. Reading fills those three from elements
 * in the ver10 schema namespace. The class has no Any element list, so other child elements are
 * reported as unhandled, while all attributes are collected in AnyAttr.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsDeviceCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        private string xAddrField;

        private bool ruleSupportField;

        /// <summary>
        /// This is true only after RuleSupport was read or after a caller set it. While it is
        /// false, WriteXmlContent skips RuleSupport whatever RuleSupport holds.
        /// </summary>
        private bool ruleSupportFieldSpecified;

        /// <summary>
        /// Open-ended content for this type is held inside this nested object rather than in a
        /// local Any array.
        /// </summary>
        private AnalyticsDeviceExtension extensionField;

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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RuleSupportSpecified {
            get {
                return this.ruleSupportFieldSpecified;
            }
            set {
                this.ruleSupportFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AnalyticsDeviceExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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
            "AnalyticsDeviceCapabilities";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);

            if (this.ruleSupportFieldSpecified == true)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RuleSupport", writer.ToXml(this.ruleSupportField));
            }

            // The namespace and type name passed after the value describe the
            // AnalyticsDeviceExtension type. How the writer uses them, and what it does with a
            // null value, is up to the writer.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "XAddr":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "RuleSupport":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.ruleSupportField = reader.ToBoolean(reader.ReadElementText());
                        this.ruleSupportFieldSpecified = true;
                        return true;
                    }

                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory creates an empty AnalyticsDeviceExtension, which
                        // reader.ReadElementObject then fills from the element. A second Extension
                        // element replaces the first.
                        this.extensionField = reader.ReadElementObject(() => new AnalyticsDeviceExtension());
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // Unknown names, and known names from another namespace, return false without reading
            // the element, so the element is not consumed here.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Only AnyAttr is grown by Append in this type, so it is the only array passed to
            // reader.Trim.
            reader.Trim(ref this.anyAttrField);
        }
    }
}
