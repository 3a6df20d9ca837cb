/*
 * Lists the wide dynamic range choices on offer: the supported modes as a repeated Mode element
 * and the allowed Level as a FloatRange. Writing loops over the Mode array and then writes Level.
 * Reading appends one parsed mode per Mode element and replaces Level on each Level element.
 * Unknown children get false, and EndXmlRead trims the Mode array after reading.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WideDynamicRangeOptions : XmlContract {
        
        /// <summary>
        /// When null, no Mode elements are written; otherwise one element is written per entry, in
        /// array order.
        /// </summary>
        private WideDynamicMode[] modeField;
        
        private FloatRange levelField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public WideDynamicMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        protected override string XmlTypeName => "WideDynamicRangeOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.modeField != null) {
                for (int i = 0; i < this.modeField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", this.levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    // The array is passed by ref so Append can hand back a new, longer one. Two
                    // Mode elements give two entries in document order.
                    reader.Append(ref  this.modeField, EnumXml.ParseWideDynamicMode(reader.ReadElementText()));
                    return true;
                case "Level" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.levelField = reader.ReadElementObject(() => new FloatRange());
                    return true;
            }

            // Reached for any other child, or for Mode or Level in another namespace, leaving both
            // fields as they were.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref  this.modeField);
        }
    }
}
