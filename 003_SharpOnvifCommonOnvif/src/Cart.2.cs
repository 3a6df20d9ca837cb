/*
 * Maps a cart description from the humanbody analytics schema: a text category, a color object,
 * and catch-all arrays for unmapped elements and attributes. Named elements are matched in the
 * humanbody namespace, while the color's type belongs to the ver10 schema. Everything unmatched is
 * appended to the matching catch-all array. Collected elements are written after the named
 * content.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public partial class Cart : SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// Category is carried as raw element text, and this code performs no check on its value.
        /// </summary>
        private string categoryField;

        private ColorDescriptor colorField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName { get { return "Cart"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver20/analytics/humanbody"; } }

        protected override void WriteXmlAttributes(Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            // Category is written as a plain string element, so no type name is passed. Color's
            // element sits in the humanbody namespace, but its type is named in the ver10 schema.
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(Xml.IXmlReader reader) {
            // Every attribute goes to the catch-all array; none maps to a named field.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Category":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                        this.categoryField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Color":
                    // The element namespace checked here is humanbody, not the ver10 schema that
                    // owns the ColorDescriptor type.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                        this.colorField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.ColorDescriptor(); });
                        return true;
                    }
                    break;
            }
            // Unknown names and known names from another namespace both end up here, so this
            // method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader) {
            // Both catch-all arrays filled by Append are handed to Trim.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
