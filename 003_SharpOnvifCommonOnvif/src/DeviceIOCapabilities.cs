/*
 * Maps the ONVIF device IO capabilities, a service address plus five integer counts of video,
 * audio and relay channels, to and from XML. Writing emits XAddr, then each count as text through
 * the writer's converter, then any extra elements. Reading matches each child by local name in the
 * ONVIF schema namespace and parses the counts with the reader's converter. Unmatched children and
 * all attributes are kept so they can be written back. Trimming of the collected arrays happens
 * once in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DeviceIOCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        private string xAddrField;
        
        /// <summary>
        /// The counts are plain ints with no Specified flag, so an unset count stays 0 and is still
        /// written.
        /// </summary>
        private int videoSourcesField;
        
        private int videoOutputsField;
        
        private int audioSourcesField;
        
        private int audioOutputsField;
        
        private int relayOutputsField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The Order values match the write sequence in WriteXmlContent; keep both aligned if
        /// members change.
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
        public int VideoSources {
            get {
                return this.videoSourcesField;
            }
            set {
                this.videoSourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int VideoOutputs {
            get {
                return this.videoOutputsField;
            }
            set {
                this.videoOutputsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int AudioSources {
            get {
                return this.audioSourcesField;
            }
            set {
                this.audioSourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int AudioOutputs {
            get {
                return this.audioOutputsField;
            }
            set {
                this.audioOutputsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int RelayOutputs {
            get {
                return this.relayOutputsField;
            }
            set {
                this.relayOutputsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName => "DeviceIOCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Elements go out in a fixed order: XAddr, the five counts, then the raw extra
            // elements.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // Each count is turned into text by the writer, so 4 video sources becomes a
            // VideoSources element containing "4", and a zero count still produces an element.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoSources", writer.ToXml(this.videoSourcesField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoOutputs", writer.ToXml(this.videoOutputsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioSources", writer.ToXml(this.audioSourcesField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputs", writer.ToXml(this.audioOutputsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RelayOutputs", writer.ToXml(this.relayOutputsField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every attribute is stored in AnyAttr, since none is declared for this type.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "XAddr":
                    // A name match in a foreign namespace breaks out of the switch and lands in
                    // Any instead of the field.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.xAddrField = reader.ReadElementText();
                    return true;

                case "VideoSources":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The element text is converted by the reader, so the text "2" becomes 2; how
                    // malformed text is handled is up to ToInt32.
                    this.videoSourcesField = reader.ToInt32(reader.ReadElementText());
                    return true;

                case "VideoOutputs":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.videoOutputsField = reader.ToInt32(reader.ReadElementText());
                    return true;

                case "AudioSources":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.audioSourcesField = reader.ToInt32(reader.ReadElementText());
                    return true;

                case "AudioOutputs":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.audioOutputsField = reader.ToInt32(reader.ReadElementText());
                    return true;

                case "RelayOutputs":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.relayOutputsField = reader.ToInt32(reader.ReadElementText());
                    return true;
            }
            // Anything not matched above, including known names in another namespace, is kept as a
            // raw element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Both arrays that Append may have grown are trimmed after the read completes.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
