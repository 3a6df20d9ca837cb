/*
 * Holds a rule engine configuration as a list of Rule entries of type Config, plus an optional
 * extension, and moves it to and from XML in the ver10 schema namespace. The writer emits every
 * Rule in array order and then Extension, which matches the Order values on the serializer
 * attributes. The reader fills the same fields as child elements arrive, and EndXmlRead runs once
 * the whole element has been consumed. Unknown attributes are kept in AnyAttr, but unknown child
 * elements are not captured by this type.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class RuleEngineConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Filled one element at a time during reading; a null array writes no Rule elements at
        /// all.
        /// </summary>
        private Config[] ruleField;
        
        private RuleEngineConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("Rule", Order=0)]
        public Config[] Rule {
            get {
                return this.ruleField;
            }
            set {
                this.ruleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public RuleEngineConfigurationExtension Extension {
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

        protected override string XmlTypeName => "RuleEngineConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            if ((this.ruleField != null)) {
                int ruleIndex = 0;
                for (; (ruleIndex < this.ruleField.Length); ruleIndex = (ruleIndex + 1)) {
                    // Each entry becomes its own Rule element, and the last two arguments name the
                    // item's schema type, Config, in the ver10 schema namespace.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Rule", this.ruleField[ruleIndex], "http://www.onvif.org/ver10/schema", "Config");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RuleEngineConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // No attributes are declared by name here, so every attribute read is passed to Append
            // on anyAttrField, and the method always reports it handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "Rule") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // Rule may repeat, so each occurrence is appended to ruleField rather than
                // replacing it.
                reader.Append(ref this.ruleField, reader.ReadElementObject(() => new Config()));
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // A second Extension element overwrites the first, because this is a plain
                // assignment and not an append.
                this.extensionField = reader.ReadElementObject(() => new RuleEngineConfigurationExtension());
                return true;
            }
            // Elements other than Rule and Extension in this namespace are declined here and left
            // to the base XmlContract.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Called after the last child and attribute, so each array built through Append is
            // passed to Trim once rather than after every item.
            reader.Trim(ref this.ruleField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
