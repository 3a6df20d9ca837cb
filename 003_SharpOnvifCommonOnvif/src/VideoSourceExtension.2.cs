/*
 * Holds the extension content of a video source: an Imaging settings object, a nested
 * VideoSourceExtension2, and any other child elements kept as raw XmlElement nodes.
 * WriteXmlContent emits them in the order set by the Order attributes: raw elements first, then
 * Imaging, then Extension. ReadXmlElement takes one child at a time, keyed by local name and
 * namespace. It never returns false, so every child ends up in some field. EndXmlRead then passes
 * the collected raw-element array to Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoSourceExtension : XmlContract {
        
        /// <summary>
        /// Raw child elements that matched no named case. The array grows through Append while
        /// reading and is passed by ref so the call can replace it with a longer one.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private ImagingSettings20 imagingField;
        
        private VideoSourceExtension2 extensionField;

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
        public ImagingSettings20 Imaging {
            get {
                return this.imagingField;
            }
            set {
                this.imagingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VideoSourceExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        protected override string XmlTypeName => "VideoSourceExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
            // The last two arguments name the XML type of the value, here ImagingSettings20 in the
            // same schema namespace as the element itself.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Imaging", this.imagingField, "http://www.onvif.org/ver10/schema", "ImagingSettings20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoSourceExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                // Both the name and the namespace must match, so an Imaging child in any other
                // namespace falls to the default case as a raw element. A repeated Imaging element
                // overwrites the earlier one: with two in the input, only the second survives.
                case "Imaging" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.imagingField = reader.ReadElementObject(() => new ImagingSettings20());
                    return true;
                case "Extension" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.extensionField = reader.ReadElementObject(() => new VideoSourceExtension2());
                    return true;
                default:
                    // Everything else is appended in document order. Because this branch returns
                    // true, no child is ever refused by this type.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
