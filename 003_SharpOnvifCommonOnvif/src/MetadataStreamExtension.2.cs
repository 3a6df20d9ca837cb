/*
 * Extends a metadata stream with open elements, an optional AudioAnalyticsStream and a nested
 * MetadataStreamExtension2. Reading picks out AudioAnalyticsStream and Extension in the ONVIF
 * schema namespace as typed objects and appends every other child to Any. Writing puts the Any
 * elements first, then AudioAnalyticsStream, then Extension, following Order 0 to 2. EndXmlRead
 * passes the Any array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataStreamExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private AudioAnalyticsStream audioAnalyticsStreamField;
        
        private MetadataStreamExtension2 extensionField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AudioAnalyticsStream AudioAnalyticsStream {
            get {
                return this.audioAnalyticsStreamField;
            }
            set {
                this.audioAnalyticsStreamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public MetadataStreamExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName => "MetadataStreamExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Open elements are written before the typed ones, so on a round trip any open element
            // that came after AudioAnalyticsStream moves ahead of it.
            writer.WriteAny(anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioAnalyticsStream", this.audioAnalyticsStreamField, "http://www.onvif.org/ver10/schema", "AudioAnalyticsStream");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MetadataStreamExtension2");
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "AudioAnalyticsStream":
                    // A wrong namespace breaks out of the switch into the Any fallback rather than
                    // being rejected.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // A repeated AudioAnalyticsStream replaces the earlier one; only Any
                    // accumulates.
                    this.audioAnalyticsStreamField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.AudioAnalyticsStream());
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.extensionField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.MetadataStreamExtension2());
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            // Always true, so no child element is left unhandled by this class.
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
