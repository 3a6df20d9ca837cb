/*
 * Lists the white balance choices on offer: the supported modes as a repeated Mode element, plus
 * two FloatRange values named YrGain and YbGain. The Mode array maps to one XML element per entry.
 * On read it is built by appending, and on write it is emitted by looping over it. Children with
 * other names are not taken: ReadXmlElement returns false for them, and there is no raw element
 * store.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalanceOptions : XmlContract {
        
        /// <summary>
        /// One entry per Mode element, in document order. The field is null when no Mode was read
        /// or set.
        /// </summary>
        private WhiteBalanceMode[] modeField;
        
        private FloatRange yrGainField;
        
        private FloatRange ybGainField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public WhiteBalanceMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange YrGain {
            get {
                return this.yrGainField;
            }
            set {
                this.yrGainField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange YbGain {
            get {
                return this.ybGainField;
            }
            set {
                this.ybGainField = value;
            }
        }
        protected override string XmlTypeName => "WhiteBalanceOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes no Mode elements, while an array of two writes two sibling Mode
            // elements before YrGain.
            if (this.modeField != null) {
                for (int i = 0; i < this.modeField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YrGain", this.yrGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YbGain", this.ybGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    // Each Mode element adds one entry. Three Mode elements give an array of
                    // length 3 through three Append calls, with the array passed by ref so it can
                    // be replaced as it grows. EndXmlRead then trims it.
                    reader.Append(ref this.modeField, EnumXml.ParseWhiteBalanceMode(reader.ReadElementText()));
                    return true;
                case "YrGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.yrGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "YbGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.ybGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
            }

            // Any other child, or a Mode, YrGain or YbGain in another namespace, ends here with no
            // field changed.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.modeField);
        }
    }
}
