/*
 * Serialises the humanface Eyebrow type: Width and Space as text, Color as a nested
 * ColorDescriptor, plus open content and open attributes. WriteXmlContent emits the three known
 * children in Order sequence and then the stored extra elements. ReadXmlElement fills the known
 * fields only when name and namespace both match, and keeps every other element in Any. Attributes
 * are captured and written back unchanged, and EndXmlRead trims both open arrays.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class Eyebrow : Xml.XmlContract {

        private string widthField;

        private ColorDescriptor colorField;

        private string spaceField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Space {
            get {
                return this.spaceField;
            }
            set {
                this.spaceField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

        protected override string XmlTypeName {
            get {
                return "Eyebrow";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanface";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Width", this.widthField);
            // Color is written in the humanface namespace but typed as ColorDescriptor from the
            // ver10 schema namespace, so the element namespace and the type namespace differ here.
            writer.WriteElement(@"http://www.onvif.org/ver20/analytics/humanface", @"Color", this.colorField, @"http://www.onvif.org/ver10/schema", @"ColorDescriptor");
            writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Space", this.spaceField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Width":
                    // A known name in the wrong namespace breaks out to the catch-all below, so it
                    // is stored in Any instead of in the named field.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.widthField = reader.ReadElementText();
                    return true;
                case "Color":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // A repeated Color element replaces the earlier one; only the last is kept.
                    this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
                    return true;
                case "Space":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.spaceField = reader.ReadElementText();
                    return true;
            }
            // Every element not handled above is kept whole in Any, and the method reports it as
            // consumed.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the two arrays that Append grew during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
