/*
 * Holds the ONVIF SystemCapabilities data and converts it to and from XML through the XmlContract
 * overrides. Writing always emits six boolean capability elements, then one SupportedVersions
 * element per entry, then the extension, in the Order given on the properties. Reading matches
 * each child by local name and then by the ONVIF schema namespace. Booleans are converted with
 * ToBoolean, version entries are appended, and anything unknown returns false. Every attribute is
 * kept in AnyAttr, and EndXmlRead calls Trim on the versions and attribute arrays.
 */
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemCapabilities : XmlContract {
        
        /// <summary>
        /// The six boolean capabilities have no Specified companions. An unset flag reads as false
        /// and is written as false, so an absent element and a false element end up identical.
        /// </summary>
        private bool discoveryResolveField;
        
        private bool discoveryByeField;
        
        private bool remoteDiscoveryField;
        
        private bool systemBackupField;
        
        private bool systemLoggingField;
        
        private bool firmwareUpgradeField;
        
        /// <summary>
        /// One OnvifVersion per SupportedVersions element, in the order read.
        /// </summary>
        private OnvifVersion[] supportedVersionsField;
        
        /// <summary>
        /// A single nested extension that is replaced, not accumulated, when it is read more than
        /// once.
        /// </summary>
        private SystemCapabilitiesExtension extensionField;

        /// <summary>
        /// Holds every attribute on the element, since this type defines none of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool DiscoveryResolve {
            get {
                return this.discoveryResolveField;
            }
            set {
                this.discoveryResolveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool DiscoveryBye {
            get {
                return this.discoveryByeField;
            }
            set {
                this.discoveryByeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool RemoteDiscovery {
            get {
                return this.remoteDiscoveryField;
            }
            set {
                this.remoteDiscoveryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool SystemBackup {
            get {
                return this.systemBackupField;
            }
            set {
                this.systemBackupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool SystemLogging {
            get {
                return this.systemLoggingField;
            }
            set {
                this.systemLoggingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool FirmwareUpgrade {
            get {
                return this.firmwareUpgradeField;
            }
            set {
                this.firmwareUpgradeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SupportedVersions", Order=6)]
        public OnvifVersion[] SupportedVersions {
            get {
                return this.supportedVersionsField;
            }
            set {
                this.supportedVersionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public SystemCapabilitiesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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

        protected override string XmlTypeName => "SystemCapabilities";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // No named attributes exist here, so only the collected extra attributes are written.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // These six elements are written with no condition. A new object therefore emits all
            // six, each carrying the text ToXml gives for false.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DiscoveryResolve", writer.ToXml(this.discoveryResolveField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DiscoveryBye", writer.ToXml(this.discoveryByeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RemoteDiscovery", writer.ToXml(this.remoteDiscoveryField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SystemBackup", writer.ToXml(this.systemBackupField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SystemLogging", writer.ToXml(this.systemLoggingField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FirmwareUpgrade", writer.ToXml(this.firmwareUpgradeField));
            // A null versions array writes nothing. Otherwise each entry becomes a separate
            // SupportedVersions element typed as OnvifVersion.
            if (this.supportedVersionsField != null) {
                for (int i = 0; i < this.supportedVersionsField.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedVersions", this.supportedVersionsField[i], "http://www.onvif.org/ver10/schema", "OnvifVersion");
                }
            }
            // The extension goes to WriteElement with no null check, leaving the handling of null
            // to WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SystemCapabilitiesExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Every attribute is appended to AnyAttr, so this method accepts them all.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // The boolean cases share one pattern: the element text is read, converted with
            // ToBoolean and stored. A repeated element therefore keeps the last value read.
            switch (reader.LocalName) {
                case "DiscoveryResolve":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.discoveryResolveField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "DiscoveryBye":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.discoveryByeField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "RemoteDiscovery":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.remoteDiscoveryField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SystemBackup":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.systemBackupField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SystemLogging":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.systemLoggingField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "FirmwareUpgrade":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.firmwareUpgradeField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SupportedVersions":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each SupportedVersions element is read into a new OnvifVersion and
                        // appended.
                        reader.Append(ref this.supportedVersionsField, reader.ReadElementObject(() => new OnvifVersion()));
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(() => new SystemCapabilitiesExtension());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Unknown names, and known names in another namespace, return false. This class keeps
            // no list of extra elements.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Trim runs on the two arrays grown by Append during reading.
            reader.Trim(ref this.supportedVersionsField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
}
