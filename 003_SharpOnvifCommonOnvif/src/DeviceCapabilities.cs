/*
 * Maps the ONVIF device service capabilities to and from XML, combining the service address with
 * five nested capability objects. Writing emits XAddr and then each child object in a fixed order,
 * handing each one to the writer with its element name and its schema type name. Reading matches
 * each child by local name in the ONVIF schema namespace and builds the nested object through a
 * factory, so each capability type parses its own content. Unknown child elements are not stored
 * here; only unknown attributes are kept.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DeviceCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// The service address, carried as a plain string even though the schema type is anyURI; it
        /// is not parsed or validated here.
        /// </summary>
        private string xAddrField;
        
        private NetworkCapabilities networkField;
        
        private SystemCapabilities systemField;
        
        private IOCapabilities iOField;
        
        private SecurityCapabilities securityField;
        
        private DeviceCapabilitiesExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The Order values on these properties match the sequence used in WriteXmlContent; keep
        /// both in step when adding or moving a member.
        /// </summary>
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
        public NetworkCapabilities Network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SystemCapabilities System {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IOCapabilities IO {
            get {
                return this.iOField;
            }
            set {
                this.iOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SecurityCapabilities Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public DeviceCapabilitiesExtension Extension {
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

        protected override string XmlTypeName => "DeviceCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The elements are written in a fixed sequence, XAddr then Network, System, IO,
            // Security and Extension, which follows the Order attributes above.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // Each nested object is passed with both its element name and its schema type name;
            // whether a null object produces output is left to the writer.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Network", this.networkField, "http://www.onvif.org/ver10/schema", "NetworkCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "System", this.systemField, "http://www.onvif.org/ver10/schema", "SystemCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "IO", this.iOField, "http://www.onvif.org/ver10/schema", "IOCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Security", this.securityField, "http://www.onvif.org/ver10/schema", "SecurityCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "DeviceCapabilitiesExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // All attributes are collected into AnyAttr, because no attribute is declared for this
            // type.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "XAddr":
                    // A matching name in another namespace breaks out of the switch and reaches
                    // the return false below, so it is not stored here.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.xAddrField = reader.ReadElementText();
                    return true;

                case "Network":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The factory creates a fresh NetworkCapabilities for the reader to fill; if
                    // the element appears twice, the later one replaces the earlier.
                    this.networkField = reader.ReadElementObject(() => new NetworkCapabilities());
                    return true;

                case "System":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.systemField = reader.ReadElementObject(() => new SystemCapabilities());
                    return true;

                case "IO":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.iOField = reader.ReadElementObject(() => new IOCapabilities());
                    return true;

                case "Security":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.securityField = reader.ReadElementObject(() => new SecurityCapabilities());
                    return true;

                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.extensionField = reader.ReadElementObject(() => new DeviceCapabilitiesExtension());
                    return true;
            }

            // Unlike the sibling types, this type has no Any array, so an unrecognised child is
            // reported as not handled instead of being kept.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only AnyAttr is built by Append here, so it is the only array trimmed.
            reader.Trim(ref this.anyAttrField);
        }
    }
}
