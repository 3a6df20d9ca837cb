/*
 * Lists security capability flags as eight required boolean elements, from TLS1.1 through
 * RELToken, followed by catch-all Any elements, an optional Extension and extra attributes, all in
 * the ver10 schema namespace. None of the booleans has a Specified flag, so each one is always
 * written, and an unset one writes as false. Three element names contain dots (TLS1.1, TLS1.2 and
 * X.509Token), and the read and write methods match on these strings, not on the property names.
 * Reading checks each named element in turn and sends anything else into anyField, so the
 * Extension check must stay ahead of that call.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SecurityCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// The field and property drop the dot, but the element is named TLS1.1 in XML.
        /// </summary>
        private bool tLS11Field;
        
        private bool tLS12Field;
        
        private bool onboardKeyGenerationField;
        
        private bool accessPolicyConfigField;
        
        /// <summary>
        /// Maps to the element X.509Token, so any rename must keep the dotted XML name.
        /// </summary>
        private bool x509TokenField;
        
        private bool sAMLTokenField;
        
        private bool kerberosTokenField;
        
        private bool rELTokenField;
        
        /// <summary>
        /// Holds every child element that matches none of the named checks; on write, these come
        /// after RELToken and before Extension.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Written after the Any elements, matching Order 9 on its serializer attribute.
        /// </summary>
        private SecurityCapabilitiesExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// The attribute gives the XML name explicitly because TLS1.1 is not a valid C# identifier.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TLS1.1", Order=0)]
        public bool TLS11 {
            get {
                return this.tLS11Field;
            }
            set {
                this.tLS11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TLS1.2", Order=1)]
        public bool TLS12 {
            get {
                return this.tLS12Field;
            }
            set {
                this.tLS12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool OnboardKeyGeneration {
            get {
                return this.onboardKeyGenerationField;
            }
            set {
                this.onboardKeyGenerationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool AccessPolicyConfig {
            get {
                return this.accessPolicyConfigField;
            }
            set {
                this.accessPolicyConfigField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("X.509Token", Order=4)]
        public bool X509Token {
            get {
                return this.x509TokenField;
            }
            set {
                this.x509TokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool SAMLToken {
            get {
                return this.sAMLTokenField;
            }
            set {
                this.sAMLTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool KerberosToken {
            get {
                return this.kerberosTokenField;
            }
            set {
                this.kerberosTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool RELToken {
            get {
                return this.rELTokenField;
            }
            set {
                this.rELTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=8)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public SecurityCapabilitiesExtension Extension {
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

        protected override string XmlTypeName => "SecurityCapabilities";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // writer.ToXml converts each bool to its XML text, and reader.ToBoolean reverses it
            // when reading.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TLS1.1", writer.ToXml(this.tLS11Field));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TLS1.2", writer.ToXml(this.tLS12Field));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "OnboardKeyGeneration", writer.ToXml(this.onboardKeyGenerationField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AccessPolicyConfig", writer.ToXml(this.accessPolicyConfigField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "X.509Token", writer.ToXml(this.x509TokenField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SAMLToken", writer.ToXml(this.sAMLTokenField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "KerberosToken", writer.ToXml(this.kerberosTokenField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RELToken", writer.ToXml(this.rELTokenField));
            // Any elements are written between RELToken and Extension, the position that Order 8
            // gives them.
            writer.WriteAny(this.anyField);
            // Both the element name, Extension, and the type name, SecurityCapabilitiesExtension,
            // are in the ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SecurityCapabilitiesExtension");
        }

        /// <summary>
        /// No attributes are declared by name here, so all of them are appended to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Matching uses the dotted local name and the exact namespace; a TLS1.1 element in
            // another namespace falls through to anyField.
            if (((reader.LocalName == "TLS1.1") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // A missing TLS1.1 element leaves the field at its prior value (false for a new
                // object), since nothing marks presence.
                this.tLS11Field = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "TLS1.2") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.tLS12Field = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "OnboardKeyGeneration") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.onboardKeyGenerationField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "AccessPolicyConfig") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.accessPolicyConfigField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "X.509Token") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // Example: an X.509Token element with text true sets x509TokenField to true, while
                // a stray X509Token without the dot is not matched and goes to anyField.
                this.x509TokenField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "SAMLToken") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.sAMLTokenField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "KerberosToken") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.kerberosTokenField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "RELToken") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.rELTokenField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            // Checked before the catch-all; placing it after the Append call would make it
            // unreachable and send Extension into anyField as a raw element.
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // The lambda creates the SecurityCapabilitiesExtension instance handed to
                // ReadElementObject for this element.
                this.extensionField = reader.ReadElementObject(() => new SecurityCapabilitiesExtension());
                return true;
            }
            // Every other element is kept and the method returns true, so this type never declines
            // a child.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Called after the last child. The booleans need no finishing, only the two arrays built
        /// by Append.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
