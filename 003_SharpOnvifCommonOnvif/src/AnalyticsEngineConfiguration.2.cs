/*
 * Maps an element with a repeated AnalyticsModule list of Config entries and an optional extension
 * object to and from an object. Reading appends one Config for each AnalyticsModule child in the
 * ver10 schema namespace and replaces Extension on each Extension child. Any other child makes
 * ReadXmlElement return false. Writing emits the attributes from AnyAttr, then one AnalyticsModule
 * element per array entry in array order, then Extension.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineConfiguration : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// The element name, AnalyticsModule, differs from the item type, Config; WriteElement
        /// receives both names on output.
        /// </summary>
        private Config[] analyticsModuleField;

        private AnalyticsEngineConfigurationExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule", Order=0)]
        public Config[] AnalyticsModule {
            get {
                return this.analyticsModuleField;
            }
            set {
                this.analyticsModuleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AnalyticsEngineConfigurationExtension Extension {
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
            "AnalyticsEngineConfiguration";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // A null array is skipped and writes no AnalyticsModule elements, while two entries
            // give two elements.
            if ((this.analyticsModuleField != null))
            {
                for (int i = 0; (i < this.analyticsModuleField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsModule", this.analyticsModuleField[i], "http://www.onvif.org/ver10/schema", "Config");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // All attributes are kept in AnyAttr, and true is returned for each one.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AnalyticsModule":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each AnalyticsModule that is read adds a new Config, which the factory
                        // creates and ReadElementObject fills.
                        reader.Append(ref this.analyticsModuleField, reader.ReadElementObject(() => new Config()));
                        return true;
                    }

                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new AnalyticsEngineConfigurationExtension());
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // This type has no Any list, so unknown children are refused by returning false.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both Append-built arrays are passed by reference so that reader.Trim may replace
            // them.
            reader.Trim(ref this.analyticsModuleField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
