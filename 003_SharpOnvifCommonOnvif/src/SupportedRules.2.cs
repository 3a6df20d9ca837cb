/*
 * Holds the data of the ONVIF schema type SupportedRules and reads and writes it as XML through
 * the XmlContract overrides. On output, the element gets the Limit attribute, written only when
 * LimitSpecified is true, followed by any collected extra attributes. Its children follow in a
 * fixed order: rule schema locations, rule descriptions, then the extension. On input, each
 * matching child element is appended to its array or stored, and EndXmlRead calls Trim on the
 * arrays afterwards.
 */
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SupportedRules : XmlContract {
        
        /// <summary>
        /// One anyURI string per RuleContentSchemaLocation child element, kept in the order read.
        /// </summary>
        private string[] ruleContentSchemaLocationField;
        
        /// <summary>
        /// One ConfigDescription per RuleDescription child element, written back out as
        /// ConfigDescription-typed elements.
        /// </summary>
        private ConfigDescription[] ruleDescriptionField;
        
        private SupportedRulesExtension extensionField;
        
        /// <summary>
        /// Has meaning only alongside limitFieldSpecified. A stored 0 is not written unless that
        /// flag is true.
        /// </summary>
        private int limitField;

        /// <summary>
        /// Becomes true when a Limit attribute is read and gates writing it, so Limit is optional
        /// on the element.
        /// </summary>
        private bool limitFieldSpecified;

        /// <summary>
        /// Every attribute that is not an unqualified Limit ends up in this array.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RuleContentSchemaLocation", Order=0, DataType="anyURI")]
        public string[] RuleContentSchemaLocation {
            get {
                return this.ruleContentSchemaLocationField;
            }
            set {
                this.ruleContentSchemaLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RuleDescription", Order=1)]
        public ConfigDescription[] RuleDescription {
            get {
                return this.ruleDescriptionField;
            }
            set {
                this.ruleDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SupportedRulesExtension Extension {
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
                // Setting Limit leaves LimitSpecified unchanged. For example, Limit = 10 on a new
                // object produces no attribute until LimitSpecified is set to true.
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

        protected override string XmlTypeName => "SupportedRules";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.limitFieldSpecified) {
                // Limit is written without a namespace prefix, matching the empty-namespace check
                // on the read side.
                writer.WriteAttributeString(null, "Limit", writer.ToXml(this.limitField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Each non-null array contributes one element per entry. A null array adds nothing.
            if (this.ruleContentSchemaLocationField != null) {
                for (int i = 0; i < this.ruleContentSchemaLocationField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "RuleContentSchemaLocation", this.ruleContentSchemaLocationField[i]);
                }
            }
            if (this.ruleDescriptionField != null) {
                for (int i = 0; i < this.ruleDescriptionField.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "RuleDescription", this.ruleDescriptionField[i], "http://www.onvif.org/ver10/schema", "ConfigDescription");
                }
            }
            // The extension is passed to WriteElement even when it is null, so the output for a
            // null value depends on WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SupportedRulesExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // The name and an empty namespace must both match for the value to land in Limit.
            // Anything else, including a namespaced Limit, is appended to AnyAttr below.
            if ((reader.LocalName == "Limit")
                        && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.limitField = reader.ToInt32(reader.AttributeValue);
                this.limitFieldSpecified = true;
                return true;
            }
            // Because every attribute is kept, this method never returns false.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Each case checks the ONVIF schema namespace after the name matches. If the namespace
            // differs, the code breaks to the final return false and the element is not taken.
            switch (reader.LocalName) {
                case "RuleContentSchemaLocation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.ruleContentSchemaLocationField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "RuleDescription":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // A new ConfigDescription is created for each RuleDescription element and
                        // appended, so repeats accumulate in order.
                        reader.Append(ref this.ruleDescriptionField, reader.ReadElementObject(() => new ConfigDescription()));
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The extension is a single value, so a second Extension element
                        // overwrites the first.
                        this.extensionField = reader.ReadElementObject(() => new SupportedRulesExtension());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Trim runs after reading on each array that Append extended.
            reader.Trim(ref this.ruleContentSchemaLocationField);
            reader.Trim(ref this.ruleDescriptionField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
}
