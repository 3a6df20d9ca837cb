/*
 * Maps an element holding a repeated EngineConfiguration list and an optional extension object to
 * and from an object. Each EngineConfiguration child that is read is appended to the array, which
 * keeps document order. Writing loops over the array to emit one element per entry before
 * Extension. Attributes go to AnyAttr, and child elements that are not recognised make
 * ReadXmlElement return false.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsDeviceEngineConfiguration : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// reader.Append grows this by one entry per EngineConfiguration element. Null means no
        /// entries were read or assigned, and WriteXmlContent then emits none.
        /// </summary>
        private EngineConfiguration[] engineConfigurationField;

        private AnalyticsDeviceEngineConfigurationExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("EngineConfiguration", Order=0)]
        public EngineConfiguration[] EngineConfiguration {
            get {
                return this.engineConfigurationField;
            }
            set {
                this.engineConfigurationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AnalyticsDeviceEngineConfigurationExtension Extension {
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
            "AnalyticsDeviceEngineConfiguration";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // A null array is skipped, so it writes nothing; an empty array also writes nothing,
            // because the loop does not run.
            if ((this.engineConfigurationField != null))
            {
                for (int i = 0; (i < this.engineConfigurationField.Length); i = (i + 1))
                {
                    // Each entry is written with the same element name and type, so three entries
                    // produce three sibling EngineConfiguration elements in array order.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "EngineConfiguration", this.engineConfigurationField[i], "http://www.onvif.org/ver10/schema", "EngineConfiguration");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceEngineConfigurationExtension");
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
                case "EngineConfiguration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Appending rather than assigning keeps every repeated element: a second
                        // EngineConfiguration adds a second entry.
                        reader.Append(ref this.engineConfigurationField, reader.ReadElementObject(() => new EngineConfiguration()));
                        return true;
                    }

                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Extension holds a single value, so a later Extension element overwrites
                        // the earlier one.
                        this.extensionField = reader.ReadElementObject(() => new AnalyticsDeviceEngineConfigurationExtension());
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // This type has no Any list, so unrecognised elements are reported as not handled.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both arrays built by Append are passed by reference so that reader.Trim may replace
            // them.
            reader.Trim(ref this.engineConfigurationField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
