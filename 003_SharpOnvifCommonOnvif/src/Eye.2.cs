/*
 * Serialises the human face analytics Eye type: three optional text children, then an open list of
 * unrecognised elements and a list of any attributes. Writing emits Shape, Eyelid and Eyeball as
 * strings, followed by the stored extra elements. Reading stores the three known children by name
 * and namespace and sends every other element into Any, so ReadXmlElement never rejects a child.
 * EndXmlRead trims both open arrays once reading is done.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class Eye : Xml.XmlContract {

        private string shapeField;

        private string eyelidField;

        private string eyeballField;

        /// <summary>
        /// Holds every child element that was not one of the three known names in the humanface
        /// namespace, in the order they were read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Shape {
            get {
                return this.shapeField;
            }
            set {
                this.shapeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Eyelid {
            get {
                return this.eyelidField;
            }
            set {
                this.eyelidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Eyeball {
            get {
                return this.eyeballField;
            }
            set {
                this.eyeballField = value;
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
                return "Eye";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanface";
            }
        }

        /// <summary>
        /// Attributes are written from the same array that ReadXmlAttribute fills, so attributes
        /// read in are written out again.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Each string is written as a plain element. The extension elements are written last,
            // matching their Order=3 after the three known children.
            writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Shape", this.shapeField);
            writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Eyelid", this.eyelidField);
            writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Eyeball", this.eyeballField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Shape":
                    // A known name in another namespace breaks out of the switch instead of
                    // returning false. For example, a Shape element from a foreign namespace is
                    // kept in Any rather than assigned to Shape.
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.shapeField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Eyelid":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.eyelidField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Eyeball":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.eyeballField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // This catch-all handles both unknown names and foreign-namespace matches. It always
            // returns true, so no child is handed back to the caller.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
