/*
 * Maps the ver10 schema capabilities extension: eight named optional child objects plus an array
 * for elements that fit none of them. Writing emits the catch-all elements first, then the named
 * children in the sequence given by Order 1 to 8. Reading matches each incoming element by exact
 * local name and the ver10 schema namespace. Anything else is appended to the catch-all array,
 * including a known name in a foreign namespace, so every element is consumed. No attribute
 * methods are overridden here, and only the element array is handed to Trim when reading ends.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CapabilitiesExtension : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// Holds every child element that is not one of the eight named ones. Its Order of 0 places
        /// it before them when written.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Named children stay null until a matching element is read or the property is set.
        /// </summary>
        private DeviceIOCapabilities deviceIOField;

        private DisplayCapabilities displayField;

        private RecordingCapabilities recordingField;

        private SearchCapabilities searchField;

        private ReplayCapabilities replayField;

        private ReceiverCapabilities receiverField;

        private AnalyticsDeviceCapabilities analyticsDeviceField;

        /// <summary>
        /// Leads to the next nesting level, CapabilitiesExtension2, which holds nothing but
        /// unmapped elements.
        /// </summary>
        private CapabilitiesExtension2 extensionsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DeviceIOCapabilities DeviceIO
        {
            get
            {
                return this.deviceIOField;
            }
            set
            {
                this.deviceIOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public DisplayCapabilities Display
        {
            get
            {
                return this.displayField;
            }
            set
            {
                this.displayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public RecordingCapabilities Recording
        {
            get
            {
                return this.recordingField;
            }
            set
            {
                this.recordingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public SearchCapabilities Search
        {
            get
            {
                return this.searchField;
            }
            set
            {
                this.searchField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public ReplayCapabilities Replay
        {
            get
            {
                return this.replayField;
            }
            set
            {
                this.replayField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public ReceiverCapabilities Receiver
        {
            get
            {
                return this.receiverField;
            }
            set
            {
                this.receiverField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public AnalyticsDeviceCapabilities AnalyticsDevice
        {
            get
            {
                return this.analyticsDeviceField;
            }
            set
            {
                this.analyticsDeviceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public CapabilitiesExtension2 Extensions
        {
            get
            {
                return this.extensionsField;
            }
            set
            {
                this.extensionsField = value;
            }
        }

        /// <summary>
        /// Type name used together with XmlTypeNamespace to identify this contract in the ver10
        /// schema.
        /// </summary>
        protected override string XmlTypeName { get { return "CapabilitiesExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // Unmatched elements are written before any named child, even if they came after them
            // in the input, so a read-then-write round trip can reorder content. For example,
            // DeviceIO, then a foreign element, then Display is written back as the foreign
            // element, DeviceIO, Display.
            writer.WriteAny(this.anyField);
            // Each call pairs the element name with its schema type name, which differs for every
            // child here. For example, "Extensions" is paired with "CapabilitiesExtension2".
            writer.WriteElement("http://www.onvif.org/ver10/schema", "DeviceIO", this.deviceIOField, "http://www.onvif.org/ver10/schema", "DeviceIOCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Display", this.displayField, "http://www.onvif.org/ver10/schema", "DisplayCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Recording", this.recordingField, "http://www.onvif.org/ver10/schema", "RecordingCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Search", this.searchField, "http://www.onvif.org/ver10/schema", "SearchCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Replay", this.replayField, "http://www.onvif.org/ver10/schema", "ReplayCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Receiver", this.receiverField, "http://www.onvif.org/ver10/schema", "ReceiverCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsDevice", this.analyticsDeviceField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extensions", this.extensionsField, "http://www.onvif.org/ver10/schema", "CapabilitiesExtension2");
        }

        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            // LocalName is compared exactly and case-sensitively against the eight named elements.
            switch (reader.LocalName)
            {
                case "DeviceIO":
                    // A DeviceIO element from another namespace does not stop here. It breaks out
                    // of the switch and falls through to the catch-all below.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The generic type argument is written out here, unlike in Capabilities. A
                        // repeated DeviceIO element overwrites the object read earlier.
                        this.deviceIOField = reader.ReadElementObject<SharpOnvifCommon.Onvif.DeviceIOCapabilities>(() => { return new SharpOnvifCommon.Onvif.DeviceIOCapabilities(); });
                        return true;
                    }
                    break;
                case "Display":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.displayField = reader.ReadElementObject<SharpOnvifCommon.Onvif.DisplayCapabilities>(() => { return new SharpOnvifCommon.Onvif.DisplayCapabilities(); });
                        return true;
                    }
                    break;
                case "Recording":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.recordingField = reader.ReadElementObject<SharpOnvifCommon.Onvif.RecordingCapabilities>(() => { return new SharpOnvifCommon.Onvif.RecordingCapabilities(); });
                        return true;
                    }
                    break;
                case "Search":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.searchField = reader.ReadElementObject<SharpOnvifCommon.Onvif.SearchCapabilities>(() => { return new SharpOnvifCommon.Onvif.SearchCapabilities(); });
                        return true;
                    }
                    break;
                case "Replay":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.replayField = reader.ReadElementObject<SharpOnvifCommon.Onvif.ReplayCapabilities>(() => { return new SharpOnvifCommon.Onvif.ReplayCapabilities(); });
                        return true;
                    }
                    break;
                case "Receiver":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // As with the other cases, a Receiver element is read into a fresh
                        // ReceiverCapabilities object only in the ver10 schema namespace.
                        this.receiverField = reader.ReadElementObject<SharpOnvifCommon.Onvif.ReceiverCapabilities>(() => { return new SharpOnvifCommon.Onvif.ReceiverCapabilities(); });
                        return true;
                    }
                    break;
                case "AnalyticsDevice":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.analyticsDeviceField = reader.ReadElementObject<SharpOnvifCommon.Onvif.AnalyticsDeviceCapabilities>(() => { return new SharpOnvifCommon.Onvif.AnalyticsDeviceCapabilities(); });
                        return true;
                    }
                    break;
                case "Extensions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The nested extension is read as a full CapabilitiesExtension2 object,
                        // which applies its own catch-all reading to its contents.
                        this.extensionsField = reader.ReadElementObject<SharpOnvifCommon.Onvif.CapabilitiesExtension2>(() => { return new SharpOnvifCommon.Onvif.CapabilitiesExtension2(); });
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names in the wrong namespace. Because the
            // method returns true here as well, it never reports an element as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            // Trim receives the element array that Append built. With no attribute overrides,
            // there is no attribute array to trim.
            reader.Trim(ref this.anyField);
        }
    }
}
