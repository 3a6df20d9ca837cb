/*
 * Serialises the humanface FacialHair type. Each of its three optional boolean children is paired
 * with a Specified flag that decides whether the element exists in the XML. Writing emits
 * Mustache, Beard and Sideburn only when their flag is set, converting the bool with writer.ToXml,
 * and then writes the extension elements. Reading parses each boolean with reader.ToBoolean and
 * sets its flag, while unknown or foreign-namespace elements go to Any. Attributes are captured
 * and written back unchanged, and EndXmlRead trims both open arrays.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class FacialHair : Xml.XmlContract {

        /// <summary>
        /// A bool cannot be null, so absence is tracked separately in mustacheFieldSpecified. A
        /// false value with the flag unset means the element was missing, not that it said false.
        /// </summary>
        private bool mustacheField;

        private bool mustacheFieldSpecified;

        private bool beardField;

        private bool beardFieldSpecified;

        private bool sideburnField;

        private bool sideburnFieldSpecified;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Mustache {
            get {
                return this.mustacheField;
            }
            set {
                this.mustacheField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. Setting Mustache does not set this flag,
        /// so a caller must also set MustacheSpecified to true or the value is not written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MustacheSpecified {
            get {
                return this.mustacheFieldSpecified;
            }
            set {
                this.mustacheFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Beard {
            get {
                return this.beardField;
            }
            set {
                this.beardField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeardSpecified {
            get {
                return this.beardFieldSpecified;
            }
            set {
                this.beardFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool Sideburn {
            get {
                return this.sideburnField;
            }
            set {
                this.sideburnField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SideburnSpecified {
            get {
                return this.sideburnFieldSpecified;
            }
            set {
                this.sideburnFieldSpecified = value;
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
                return "FacialHair";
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
            // Example: Mustache=true with MustacheSpecified=false writes nothing for Mustache.
            // With both true, one Mustache element holding writer.ToXml(true) is written.
            if (this.mustacheFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Mustache", writer.ToXml(this.mustacheField));
            }
            if (this.beardFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Beard", writer.ToXml(this.beardField));
            }
            if (this.sideburnFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver20/analytics/humanface", @"Sideburn", writer.ToXml(this.sideburnField));
            }
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mustache":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    // The flag is set after parsing, so a Mustache element that was read is
                    // written out again on the next write, whether its value is true or false.
                    this.mustacheField = reader.ToBoolean(reader.ReadElementText());
                    this.mustacheFieldSpecified = true;
                    return true;
                case "Beard":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.beardField = reader.ToBoolean(reader.ReadElementText());
                    this.beardFieldSpecified = true;
                    return true;
                case "Sideburn":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        break;
                    }
                    this.sideburnField = reader.ToBoolean(reader.ReadElementText());
                    this.sideburnFieldSpecified = true;
                    return true;
            }
            // Reached both for unknown names and for a known name in the wrong namespace. Such
            // elements are kept in Any, and the matching Specified flag is left unchanged.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
