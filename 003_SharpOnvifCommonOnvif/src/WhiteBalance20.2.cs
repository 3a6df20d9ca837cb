/*
 * Holds a white balance setting in which both gains are optional: each float sits beside a bool
 * that records whether it is present. WriteXmlContent always writes Mode, writes each gain only
 * when its flag is set, and then writes the Extension object. Reading sets a flag to true whenever
 * its gain element arrives. Unlike WhiteBalance, there is no raw element array: ReadXmlElement has
 * no default case and returns false for unknown children. Unknown attributes are still all kept in
 * the raw attribute array, and extra child content is carried by the WhiteBalance20Extension
 * child.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalance20 : XmlContract {
        
        private WhiteBalanceMode modeField;
        
        private float crGainField;
        
        /// <summary>
        /// Presence flag for CrGain. Setting CrGain alone leaves this false and the gain is then
        /// not written, so a caller must also set CrGainSpecified.
        /// </summary>
        private bool crGainFieldSpecified;
        
        private float cbGainField;
        
        /// <summary>
        /// Presence flag for CbGain; it follows the same rule as the CrGain flag.
        /// </summary>
        private bool cbGainFieldSpecified;
        
        private WhiteBalance20Extension extensionField;
        
        /// <summary>
        /// Holds every attribute read on the element. This type keeps no raw child elements
        /// alongside it.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WhiteBalanceMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float CrGain {
            get {
                return this.crGainField;
            }
            set {
                this.crGainField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CrGainSpecified {
            get {
                return this.crGainFieldSpecified;
            }
            set {
                this.crGainFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float CbGain {
            get {
                return this.cbGainField;
            }
            set {
                this.cbGainField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CbGainSpecified {
            get {
                return this.cbGainFieldSpecified;
            }
            set {
                this.cbGainFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public WhiteBalance20Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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
        protected override string XmlTypeName => "WhiteBalance20";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // Example: CrGain 1.5 with CrGainSpecified false writes no CrGain element, while the
            // same value with the flag true is written through writer.ToXml. A value of 0 with the
            // flag true is still written.
            if (this.crGainFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "CrGain", writer.ToXml(this.crGainField));
            }
            if (this.cbGainFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "CbGain", writer.ToXml(this.cbGainField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "WhiteBalance20Extension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.modeField = EnumXml.ParseWhiteBalanceMode(reader.ReadElementText());
                    return true;
                // Reading a CrGain element both stores the parsed value and marks it present, so
                // the object writes the gain back out later.
                case "CrGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.crGainField = reader.ToSingle(reader.ReadElementText());
                    this.crGainFieldSpecified = true;
                    return true;
                case "CbGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.cbGainField = reader.ToSingle(reader.ReadElementText());
                    this.cbGainFieldSpecified = true;
                    return true;
                case "Extension" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.extensionField = reader.ReadElementObject(() => new WhiteBalance20Extension());
                    return true;
            }

            // Reached for any child that is not Mode, CrGain, CbGain or Extension in the ver10
            // schema namespace. No field changes, and what happens to that child is left to the
            // caller.
            return false;
        }

        /// <summary>
        /// Only the attribute array is trimmed, since this type keeps no raw child elements.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
