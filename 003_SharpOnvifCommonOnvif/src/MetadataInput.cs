/*
 * Represents a metadata input made of any number of Config entries under MetadataConfig, an
 * optional MetadataInputExtension and open attributes. Writing emits the attributes first, then
 * each MetadataConfig in array order, then Extension. Reading routes each attribute into AnyAttr,
 * collects MetadataConfig children one by one and keeps the last Extension; any other child
 * element is left unhandled. EndXmlRead passes the two collected arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataInput : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Each entry is written as a MetadataConfig element typed as Config, so the order in the
        /// array is the order in the XML.
        /// </summary>
        private Config[] metadataConfigField;
        
        private MetadataInputExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute("MetadataConfig", Order=0)]
        public Config[] MetadataConfig {
            get {
                return this.metadataConfigField;
            }
            set {
                this.metadataConfigField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MetadataInputExtension Extension {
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

        protected override string XmlTypeName => "MetadataInput";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null array writes no MetadataConfig element; an array of two Config objects makes
            // the loop write two MetadataConfig elements, index 0 first.
            if ((this.metadataConfigField != null)) {
                int c = 0;
                while ((c < this.metadataConfigField.Length)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataConfig", this.metadataConfigField[c], "http://www.onvif.org/ver10/schema", "Config");
                    c = (c + 1);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MetadataInputExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "MetadataConfig":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Each MetadataConfig child builds a fresh Config that is appended, so
                    // repeated elements accumulate instead of replacing one another.
                    reader.Append(ref this.metadataConfigField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.Config()));
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.extensionField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.MetadataInputExtension());
                    return true;
            }
            // Elements with other names, and MetadataConfig or Extension outside the ONVIF schema
            // namespace, are not consumed here; this type keeps no open element content.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only the fields filled through Append are passed to Trim; the single Extension
            // reference is not.
            reader.Trim(ref this.metadataConfigField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
