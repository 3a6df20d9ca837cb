/*
 * Maps the ver10 schema capabilities element to seven optional child objects, plus an array of
 * attributes that have no named field. Writing emits the collected attributes first. It then
 * writes each child in the sequence given by the Order values 0 to 6 on the properties. Reading is
 * driven by the reader one attribute or element at a time. Every attribute is appended to the
 * catch-all array, and a child element is taken only when both its local name and the ver10 schema
 * namespace match. The catch-all array is handed to the reader's Trim in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Capabilities : SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// Each child field stays null unless its property is set or a matching element is read,
        /// and writing passes whatever it holds to WriteElement.
        /// </summary>
        private AnalyticsCapabilities analyticsField;

        private DeviceCapabilities deviceField;

        private EventCapabilities eventsField;

        private ImagingCapabilities imagingField;

        private MediaCapabilities mediaField;

        private PTZCapabilities pTZField;

        private CapabilitiesExtension extensionField;

        /// <summary>
        /// Collects every attribute met while reading, because no attribute of this type is mapped
        /// to a named field.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnalyticsCapabilities Analytics {
            get {
                return this.analyticsField;
            }
            set {
                this.analyticsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DeviceCapabilities Device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EventCapabilities Events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ImagingCapabilities Imaging {
            get {
                return this.imagingField;
            }
            set {
                this.imagingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public MediaCapabilities Media {
            get {
                return this.mediaField;
            }
            set {
                this.mediaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public PTZCapabilities PTZ {
            get {
                return this.pTZField;
            }
            set {
                this.pTZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public CapabilitiesExtension Extension {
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

        /// <summary>
        /// Pairs with XmlTypeNamespace to name this contract "Capabilities" in the ver10 schema.
        /// The same namespace string is repeated in every element check and write call below, so
        /// changing it here alone leaves reads and writes on the old value.
        /// </summary>
        protected override string XmlTypeName { get { return "Capabilities"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(Xml.IXmlWriter writer) {
            // Writes back whatever attributes were gathered on read or assigned through AnyAttr;
            // no named attribute exists.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            // The seven calls follow Order 0 to 6, so reordering them reorders the output. Each
            // call pairs the element name with its schema type name, for instance "Device" with
            // "DeviceCapabilities".
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Analytics", this.analyticsField, "http://www.onvif.org/ver10/schema", "AnalyticsCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Device", this.deviceField, "http://www.onvif.org/ver10/schema", "DeviceCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Events", this.eventsField, "http://www.onvif.org/ver10/schema", "EventCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Imaging", this.imagingField, "http://www.onvif.org/ver10/schema", "ImagingCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Media", this.mediaField, "http://www.onvif.org/ver10/schema", "MediaCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZ", this.pTZField, "http://www.onvif.org/ver10/schema", "PTZCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "CapabilitiesExtension");
        }

        protected override bool ReadXmlAttribute(Xml.IXmlReader reader) {
            // Every attribute lands here, whatever its name or namespace. The field is passed by
            // ref so the reader can replace the array, and the method always reports true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            // LocalName is compared exactly and case-sensitively, so "device" matches no case.
            switch (reader.LocalName) {
                case "Analytics":
                    // The name alone is not enough. An element called "Analytics" from another
                    // namespace breaks out of the switch, and the method returns false without
                    // touching analyticsField.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory hands the reader a fresh object to fill. A second Analytics
                        // element in the same input replaces the first instead of merging into it.
                        this.analyticsField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.AnalyticsCapabilities(); });
                        return true;
                    }
                    break;
                case "Device":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Same pattern as Analytics. Only a Device element in the ver10 schema
                        // namespace is read into deviceField.
                        this.deviceField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.DeviceCapabilities(); });
                        return true;
                    }
                    break;
                case "Events":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.eventsField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.EventCapabilities(); });
                        return true;
                    }
                    break;
                case "Imaging":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.imagingField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.ImagingCapabilities(); });
                        return true;
                    }
                    break;
                case "Media":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.mediaField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.MediaCapabilities(); });
                        return true;
                    }
                    break;
                case "PTZ":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.pTZField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.PTZCapabilities(); });
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The extension is read as a full CapabilitiesExtension, which keeps its
                        // own unmatched children.
                        this.extensionField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.CapabilitiesExtension(); });
                        return true;
                    }
                    break;
            }
            // Unmatched elements are reported with false and are not stored. Unlike attributes,
            // this type keeps no catch-all array for elements.
            return false;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader) {
            // Trim receives, by ref, the same attribute array that Append filled during reading.
            reader.Trim(ref this.anyAttrField);
        }
    }
}
