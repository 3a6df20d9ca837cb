/*
 * Maps the ONVIF schema's RecordingConfiguration element to an object and back through the
 * XmlContract hooks. On write, WriteXmlAttributes emits the collected extra attributes, then
 * WriteXmlContent emits Source, Content, MaximumRetentionTime and Target in their declared order,
 * followed by any extra elements. On read, ReadXmlAttribute and ReadXmlElement fill the fields one
 * attribute or child element at a time. EndXmlRead then trims the two catch-all arrays. Unknown
 * content is not dropped: it is kept in Any or AnyAttr and written back out after the named
 * content.
 */
namespace SharpOnvifCommon.Onvif {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingConfiguration : global::SharpOnvifCommon.Xml.XmlContract {

        private RecordingSourceInformation sourceField;

        private string contentField;

        /// <summary>
        /// Kept as the raw xs:duration text, for example "PT30S". It is neither parsed on read nor
        /// formatted on write, so the text is passed through exactly as received.
        /// </summary>
        private string maximumRetentionTimeField;

        private RecordingTargetConfiguration targetField;

        /// <summary>
        /// Holds child elements that match no named case, in the order they are read. This includes
        /// known names that arrive in another namespace.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Holds attributes other than the named ones. This type has no named attributes, so every
        /// attribute read lands here.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RecordingSourceInformation Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="duration")]
        public string MaximumRetentionTime {
            get {
                return this.maximumRetentionTimeField;
            }
            set {
                this.maximumRetentionTimeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public RecordingTargetConfiguration Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "RecordingConfiguration";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the children in the same sequence as the Order values 0 to 4 on the properties.
        /// Nested objects are passed along with their schema namespace and type name.
        /// </summary>
        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField, "http://www.onvif.org/ver10/schema", "RecordingSourceInformation");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Content", this.contentField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumRetentionTime", this.maximumRetentionTimeField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Target", this.targetField, "http://www.onvif.org/ver10/schema", "RecordingTargetConfiguration");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every attribute is accepted into AnyAttr, so this method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Dispatch is on the local name first. Each case also requires the ONVIF schema
            // namespace and otherwise jumps to default, so a Content element from a vendor
            // namespace is kept in Any instead of overwriting contentField.
            switch(reader.LocalName) {
                case "Source":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The lambda supplies a new RecordingSourceInformation for
                        // ReadElementObject to read into. A second Source element replaces the
                        // first.
                        this.sourceField = reader.ReadElementObject(()=> new RecordingSourceInformation());
                        return true;
                    }
                    goto default;
                case "Content":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.contentField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "MaximumRetentionTime":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.maximumRetentionTimeField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "Target":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.targetField = reader.ReadElementObject(()=> new RecordingTargetConfiguration());
                        return true;
                    }
                    goto default;
                // Every unmatched element is consumed into Any, so this method never reports an
                // element as unhandled.
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Runs at the end of reading so the reader can Trim the arrays that Append built up.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
