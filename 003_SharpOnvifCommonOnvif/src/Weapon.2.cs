/*
 * Describes a weapon in the human-body analytics namespace: a Category string, a ColorDescriptor,
 * a Pose string, and unknown child elements and attributes kept as raw XML. Writing goes
 * attributes first through WriteXmlAttributes, then the three named children in Order 0 to 2, and
 * the raw elements last. Reading accepts every attribute into the raw attribute array and every
 * child element. The three names in the humanbody namespace fill their fields, and anything else
 * is appended to the raw element array. EndXmlRead trims both arrays.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Weapon : XmlContract {
        
        private string categoryField;
        
        private ColorDescriptor colorField;
        
        private string poseField;
        
        /// <summary>
        /// Child elements other than Category, Color and Pose in the humanbody namespace. They are
        /// written back after the named children.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Every attribute read on the element. There is no named attribute, so this array takes
        /// them all.
        /// </summary>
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Pose {
            get {
                return this.poseField;
            }
            set {
                this.poseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
        protected override string XmlTypeName => "Weapon";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
            // The element sits in the humanbody namespace, but its type, ColorDescriptor, is
            // declared in the ver10 schema namespace, which is why the two namespace arguments
            // differ.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Pose", this.poseField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Each attribute is appended and true is returned, so none is refused.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                // Both name and namespace must match; a Category in another namespace is kept as a
                // raw element instead. A repeated Category replaces the earlier text, so only the
                // last one is kept.
                case "Category" when (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody"):
                    this.categoryField = reader.ReadElementText();
                    return true;
                case "Color" when (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody"):
                    this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
                    return true;
                case "Pose" when (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody"):
                    this.poseField = reader.ReadElementText();
                    return true;
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Both raw arrays are trimmed here, after all attributes and children have been read.
            reader.Trim(ref  this.anyField);
            reader.Trim(ref  this.anyAttrField);
        }
    }
}
