/*
 * Holds the data of the ONVIF schema type SupportedAnalyticsModules and turns it to and from XML
 * through the XmlContract hooks it overrides. On output, the optional Limit attribute and any
 * extra attributes go on the element first. The children then follow in a fixed order: schema
 * locations, module descriptions and the extension. On input, attributes and child elements arrive
 * one at a time and the arrays grow through Append, after which EndXmlRead calls Trim on each
 * array that reading filled. The LimitSpecified flag decides whether Limit exists as an attribute
 * at all.
 */
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SupportedAnalyticsModules : XmlContract {
        
        /// <summary>
        /// One value per AnalyticsModuleContentSchemaLocation child element, as anyURI text. The
        /// field stays null until a value is set or the first element is appended.
        /// </summary>
        private string[] analyticsModuleContentSchemaLocationField;
        
        /// <summary>
        /// One ConfigDescription per AnalyticsModuleDescription child, kept in document order.
        /// </summary>
        private ConfigDescription[] analyticsModuleDescriptionField;
        
        private SupportedAnalyticsModulesExtension extensionField;
        
        /// <summary>
        /// Has meaning only while limitFieldSpecified is true. A Limit of 0 with the flag false
        /// writes no attribute.
        /// </summary>
        private int limitField;

        /// <summary>
        /// Reading a Limit attribute sets this flag, and writing checks it. It is what tells an
        /// absent attribute apart from a Limit of 0.
        /// </summary>
        private bool limitFieldSpecified;

        /// <summary>
        /// Holds every attribute other than an unqualified Limit, so that those attributes can be
        /// written back out.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleContentSchemaLocation", Order=0, DataType="anyURI")]
        public string[] AnalyticsModuleContentSchemaLocation {
            get {
                return this.analyticsModuleContentSchemaLocationField;
            }
            set {
                this.analyticsModuleContentSchemaLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleDescription", Order=1)]
        public ConfigDescription[] AnalyticsModuleDescription {
            get {
                return this.analyticsModuleDescriptionField;
            }
            set {
                this.analyticsModuleDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SupportedAnalyticsModulesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Limit {
            get {
                return this.limitField;
            }
            set {
                // Assigning Limit does not set LimitSpecified. For example, Limit = 4 with the
                // flag still false writes no Limit attribute.
                this.limitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimitSpecified {
            get {
                return this.limitFieldSpecified;
            }
            set {
                this.limitFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "SupportedAnalyticsModules";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.limitFieldSpecified) {
                // The attribute is written with no namespace, which matches the read side, where
                // only an unqualified Limit is accepted.
                writer.WriteAttributeString(null, "Limit", writer.ToXml(this.limitField));
            }
            // Extra attributes come after Limit, whether they were assigned through AnyAttr or
            // collected while reading.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array is skipped. Otherwise each entry becomes its own sibling element, so
            // two locations produce two AnalyticsModuleContentSchemaLocation elements.
            if (this.analyticsModuleContentSchemaLocationField != null) {
                for (int i = 0; i < this.analyticsModuleContentSchemaLocationField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnalyticsModuleContentSchemaLocation", this.analyticsModuleContentSchemaLocationField[i]);
                }
            }
            if (this.analyticsModuleDescriptionField != null) {
                for (int i = 0; i < this.analyticsModuleDescriptionField.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsModuleDescription", this.analyticsModuleDescriptionField[i], "http://www.onvif.org/ver10/schema", "ConfigDescription");
                }
            }
            // Unlike the arrays above, the extension goes to WriteElement without a null check, so
            // WriteElement decides what a null value produces.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SupportedAnalyticsModulesExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // The local name must match and the namespace must be empty. A Limit attribute that
            // carries a namespace falls through to AnyAttr.
            if ((reader.LocalName == "Limit")
                        && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.limitField = reader.ToInt32(reader.AttributeValue);
                this.limitFieldSpecified = true;
                return true;
            }
            // Every other attribute is collected, so this method returns true for all attributes.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Elements are matched by local name first and by the ONVIF schema namespace second. A
            // known name in another namespace breaks out of the switch and returns false, as does
            // an unknown name.
            switch (reader.LocalName) {
                case "AnalyticsModuleContentSchemaLocation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.analyticsModuleContentSchemaLocationField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "AnalyticsModuleDescription":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each description is read into a new ConfigDescription made by the
                        // factory and appended, which keeps the order from the document.
                        reader.Append(ref this.analyticsModuleDescriptionField, reader.ReadElementObject(() => new ConfigDescription()));
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Only one extension is kept. If the element appears twice, the later one
                        // replaces the earlier one.
                        this.extensionField = reader.ReadElementObject(() => new SupportedAnalyticsModulesExtension());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Trim runs on each array that Append grew while reading. The extension and Limit are
            // single values and get no such step.
            reader.Trim(ref this.analyticsModuleContentSchemaLocationField);
            reader.Trim(ref this.analyticsModuleDescriptionField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
}
