/*
 * Lists the white balance choices on offer: a repeated Mode element held as an array, YrGain and
 * YbGain ranges as FloatRange objects, and a WhiteBalanceOptions20Extension child. WriteXmlContent
 * emits all Mode entries first, then YrGain, YbGain and Extension, matching Order 0 to 3.
 * ReadXmlElement matches by local name and the ver10 schema namespace. Unmatched children get
 * false and change nothing, since this type has no raw element array. EndXmlRead trims the Mode
 * array after the children are read.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalanceOptions20 : XmlContract {
        
        /// <summary>
        /// Grows by one entry per Mode element read. The field is null when no Mode was read or
        /// set.
        /// </summary>
        private WhiteBalanceMode[] modeField;
        
        private FloatRange yrGainField;
        
        private FloatRange ybGainField;
        
        /// <summary>
        /// Holds any extra child content, since this type keeps none at its own level.
        /// </summary>
        private WhiteBalanceOptions20Extension extensionField;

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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public WhiteBalanceOptions20Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        protected override string XmlTypeName => "WhiteBalanceOptions20";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.modeField != null) {
                // Writes one Mode element per array entry, in array order. Duplicates in the array
                // are written as repeated elements.
                for (int i = 0; i < this.modeField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YrGain", this.yrGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YbGain", this.ybGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "WhiteBalanceOptions20Extension");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    // Append adds the parsed mode to the array passed by ref. Repeated modes are
                    // kept, so two identical Mode elements give two equal entries.
                    reader.Append(ref this.modeField, EnumXml.ParseWhiteBalanceMode(reader.ReadElementText()));
                    return true;
                case "YrGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.yrGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "YbGain" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.ybGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                // A repeated Extension element replaces the earlier one, so only the last is kept.
                case "Extension" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.extensionField = reader.ReadElementObject(() => new WhiteBalanceOptions20Extension());
                    return true;
            }

            // Any other child, or a Mode in another namespace, ends here with no field changed.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.modeField);
        }
    }
}
