/*
 * Holds the SystemCapabilities extension: raw extra elements, four optional HTTP-related boolean
 * capabilities and a further nested extension. Each boolean has a Specified flag. Reading an
 * element sets both the value and the flag, and writing emits the element only when its flag is
 * true. Output puts the Any elements first, then the flagged booleans, then the nested extension.
 * Reading sends every child it does not recognize to Any instead of rejecting it, and EndXmlRead
 * calls Trim on that array.
 */
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemCapabilitiesExtension : XmlContract {
        
        /// <summary>
        /// Collects every unrecognized child element. On output these come before all the named
        /// elements, so an unknown element read after HttpSystemBackup is written ahead of it.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Each boolean here is paired with a Specified flag. A false value with the flag false
        /// means no element, while a false value with the flag true writes an explicit false
        /// element.
        /// </summary>
        private bool httpFirmwareUpgradeField;

        private bool httpFirmwareUpgradeFieldSpecified;

        private bool httpSystemBackupField;

        private bool httpSystemBackupFieldSpecified;

        private bool httpSystemLoggingField;

        private bool httpSystemLoggingFieldSpecified;

        private bool httpSupportInformationField;

        private bool httpSupportInformationFieldSpecified;

        /// <summary>
        /// The nested extension is a single value; reading a second Extension element replaces the
        /// first.
        /// </summary>
        private SystemCapabilitiesExtension2 extensionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool HttpFirmwareUpgrade {
            get {
                return this.httpFirmwareUpgradeField;
            }
            set {
                // Setting the value does not raise HttpFirmwareUpgradeSpecified. The flag must be
                // set too, or the element is left out of the output. The same holds for the other
                // three booleans.
                this.httpFirmwareUpgradeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HttpFirmwareUpgradeSpecified {
            get {
                return this.httpFirmwareUpgradeFieldSpecified;
            }
            set {
                this.httpFirmwareUpgradeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool HttpSystemBackup {
            get {
                return this.httpSystemBackupField;
            }
            set {
                this.httpSystemBackupField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HttpSystemBackupSpecified {
            get {
                return this.httpSystemBackupFieldSpecified;
            }
            set {
                this.httpSystemBackupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool HttpSystemLogging {
            get {
                return this.httpSystemLoggingField;
            }
            set {
                this.httpSystemLoggingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HttpSystemLoggingSpecified {
            get {
                return this.httpSystemLoggingFieldSpecified;
            }
            set {
                this.httpSystemLoggingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool HttpSupportInformation {
            get {
                return this.httpSupportInformationField;
            }
            set {
                this.httpSupportInformationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HttpSupportInformationSpecified {
            get {
                return this.httpSupportInformationFieldSpecified;
            }
            set {
                this.httpSupportInformationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public SystemCapabilitiesExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "SystemCapabilitiesExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // The raw extra elements are written before any named element.
            writer.WriteAny(this.anyField);
            // Each boolean is written only when its flag is set, so a new object writes none of
            // the four.
            if (this.httpFirmwareUpgradeFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpFirmwareUpgrade", writer.ToXml(this.httpFirmwareUpgradeField));
            }
            if (this.httpSystemBackupFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpSystemBackup", writer.ToXml(this.httpSystemBackupField));
            }
            if (this.httpSystemLoggingFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpSystemLogging", writer.ToXml(this.httpSystemLoggingField));
            }
            if (this.httpSupportInformationFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "HttpSupportInformation", writer.ToXml(this.httpSupportInformationField));
            }
            // The nested extension is passed to WriteElement even when null; WriteElement decides
            // what that produces.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SystemCapabilitiesExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // A known name is taken only in the ONVIF schema namespace. Otherwise the switch
            // breaks and the element falls through to Any below.
            switch (reader.LocalName) {
                case "HttpFirmwareUpgrade":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The value and the flag are set together, so an element that was read is
                        // written back out even when its value is false.
                        this.httpFirmwareUpgradeField = reader.ToBoolean(reader.ReadElementText());
                        this.httpFirmwareUpgradeFieldSpecified = true;
                        return true;
                    }
                    break;
                case "HttpSystemBackup":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.httpSystemBackupField = reader.ToBoolean(reader.ReadElementText());
                        this.httpSystemBackupFieldSpecified = true;
                        return true;
                    }
                    break;
                case "HttpSystemLogging":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.httpSystemLoggingField = reader.ToBoolean(reader.ReadElementText());
                        this.httpSystemLoggingFieldSpecified = true;
                        return true;
                    }
                    break;
                case "HttpSupportInformation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.httpSupportInformationField = reader.ToBoolean(reader.ReadElementText());
                        this.httpSupportInformationFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(() => new SystemCapabilitiesExtension2());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // This line is reached for any unhandled name and for a known name outside the ONVIF
            // schema namespace, such as an HttpSystemLogging element in another namespace. The
            // element is kept raw in Any, so this method returns true for every child.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // This type keeps no attribute array, so Any is the only array trimmed after reading.
            reader.Trim(ref this.anyField);
        }
    }
    
}
