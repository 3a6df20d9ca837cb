/*
 * Holds a white balance setting: a WhiteBalanceMode, two float gains named CrGain and CbGain, and
 * raw extra elements and attributes. The gains have no presence flag, so WriteXmlContent always
 * writes Mode, CrGain and CbGain in that order, followed by the raw elements. Values become text
 * through EnumXml.ToXml and writer.ToXml and are read back with EnumXml.ParseWhiteBalanceMode and
 * reader.ToSingle. Reading accepts every attribute and every child, and EndXmlRead trims both raw
 * arrays.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalance : XmlContract {
        
        private WhiteBalanceMode modeField;
        
        /// <summary>
        /// A plain float with no Specified companion, unlike WhiteBalance20, so it is written even
        /// when never assigned; an unset gain goes out as 0.
        /// </summary>
        private float crGainField;
        
        private float cbGainField;
        
        private System.Xml.XmlElement[] anyField;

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
        protected override string XmlTypeName => "WhiteBalance";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Mode is written on every call; if the field was never set, the enum's default value
            // goes out.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CrGain", writer.ToXml(this.crGainField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CbGain", writer.ToXml(this.cbGainField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Each attribute is appended and true is returned, so no attribute is refused.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.modeField = EnumXml.ParseWhiteBalanceMode(reader.ReadElementText());
                    return true;
                case "CrGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    // The element text is parsed with reader.ToSingle, the counterpart of the
                    // writer.ToXml call used for this gain when writing.
                    this.crGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                case "CbGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.cbGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                // Anything not matched above, including Mode, CrGain or CbGain in another
                // namespace, is stored as a raw element and later written after CbGain.
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
