/*
 * Extends DeviceEntity with an optional IdleState attribute and open extension content for a
 * digital input. Each override calls the base first, or falls back to it, so the token attribute
 * stays handled by DeviceEntity. IdleState is written only when its Specified flag is set, and
 * reading the attribute sets that flag. Attributes and elements that neither this type nor the
 * base claims are kept in AnyAttr and Any.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DigitalInput : DeviceEntity {
        
        private System.Xml.XmlElement[] anyField;
        
        private DigitalIdleState idleStateField;
        
        /// <summary>
        /// Controls whether IdleState is written; assigning IdleState alone does not set it, so the
        /// value is omitted until this is true.
        /// </summary>
        private bool idleStateFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DigitalIdleState IdleState {
            get {
                return this.idleStateField;
            }
            set {
                this.idleStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdleStateSpecified {
            get {
                return this.idleStateFieldSpecified;
            }
            set {
                this.idleStateFieldSpecified = value;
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

        protected override string XmlTypeName => "DigitalInput";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The base writes token first, so attributes appear as token, IdleState, then any
            // captured extras.
            base.WriteXmlAttributes(writer);
            if (this.idleStateFieldSpecified) {
                // The enum value is converted to its XML text by EnumXml instead of the writer's
                // converter.
                writer.WriteAttributeString(null, "IdleState", EnumXml.ToXml(this.idleStateField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // IdleState is checked before the base; only the unqualified form is taken, and
            // reading it sets the flag so it is written again on output.
            if (((reader.LocalName == "IdleState") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.idleStateField = EnumXml.ParseDigitalIdleState(reader.AttributeValue);
                this.idleStateFieldSpecified = true;
                return true;
            }
            // The base handles token; since it returns false for other names, those attributes
            // reach the AnyAttr fallback below.
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // DeviceEntity adds no element handling, so this defers to the inherited behaviour and
            // otherwise keeps the child as a raw element.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // The base finishes its own read before this type trims the arrays it grew.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
