/*
 * Holds a wide dynamic range setting in which Level is optional, tracked by a separate presence
 * flag. Mode is always written, while Level is written only when the flag is set. Reading a Level
 * element sets that flag. Other children get false from ReadXmlElement, and no raw content is
 * kept.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WideDynamicRange20 : XmlContract {
        
        private WideDynamicMode modeField;
        
        private float levelField;
        
        /// <summary>
        /// Presence flag for Level. Assigning Level leaves it unchanged, so a Level of 0.5 with
        /// this flag false writes no Level element.
        /// </summary>
        private bool levelFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WideDynamicMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelSpecified {
            get {
                return this.levelFieldSpecified;
            }
            set {
                this.levelFieldSpecified = value;
            }
        }
        protected override string XmlTypeName => "WideDynamicRange20";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // Level is gated on the flag, not on its value, so a Level of 0 with the flag true is
            // still written.
            if (this.levelFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.modeField = EnumXml.ParseWideDynamicMode(reader.ReadElementText());
                    return true;
                case "Level" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.levelField = reader.ToSingle(reader.ReadElementText());
                    // Marks Level as present so the value just read is written again later.
                    this.levelFieldSpecified = true;
                    return true;
            }

            // Any child other than Mode or Level in the ver10 schema namespace ends here, with
            // neither field nor flag changed.
            return false;
        }
    }
}
