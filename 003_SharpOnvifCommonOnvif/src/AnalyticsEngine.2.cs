/*
 * Extends ConfigurationEntity with a nested AnalyticsDeviceEngineConfiguration plus open-ended
 * extra elements and attributes. When writing and when finishing a read, each override calls the
 * base first, so whatever the base class writes comes before this type's own content. Reading
 * tries the local AnalyticsEngineConfiguration element first, then the base, and stores anything
 * still unclaimed in Any or AnyAttr.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngine : ConfigurationEntity
    {
        private AnalyticsDeviceEngineConfiguration analyticsEngineConfigurationField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnalyticsDeviceEngineConfiguration AnalyticsEngineConfiguration {
            get {
                return this.analyticsEngineConfigurationField;
            }
            set {
                this.analyticsEngineConfigurationField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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
            "AnalyticsEngine";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Base attributes are written before the extra attributes in AnyAttr.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Calling the base first places its content ahead of AnalyticsEngineConfiguration and
            // Any in the output.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration", this.analyticsEngineConfigurationField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceEngineConfiguration");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The base class gets the first claim on each attribute; only attributes it returns
            // false for are kept in AnyAttr.
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }

            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AnalyticsEngineConfiguration":
                    // A same-named element from another namespace is not parsed here and goes on
                    // to the base check.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.analyticsEngineConfigurationField = reader.ReadElementObject(() => new AnalyticsDeviceEngineConfiguration());
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // Elements that this type does not own are offered to the base before they are treated
            // as extra content.
            if (base.ReadXmlElement(reader))
            {
                return true;
            }

            // Reaching this line means neither this type nor the base claimed the element, so it
            // is kept and true is returned.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The base finishes its own state first, then this type passes its two arrays to
            // reader.Trim.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
