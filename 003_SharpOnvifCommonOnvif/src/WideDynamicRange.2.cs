/*
 * Holds a wide dynamic range setting as a WideDynamicMode and a float Level. Both values are
 * always written, Mode first, converted with EnumXml.ToXml and writer.ToXml. Reading parses them
 * back with EnumXml.ParseWideDynamicMode and reader.ToSingle. The type keeps no raw elements or
 * attributes and defines no EndXmlRead, and any child other than these two gets false from
 * ReadXmlElement.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class WideDynamicRange : XmlContract {
        
        private WideDynamicMode modeField;
        
        private float levelField;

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
        protected override string XmlTypeName => "WideDynamicRange";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // Level has no presence flag, so an unset level is written as 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.modeField = EnumXml.ParseWideDynamicMode(reader.ReadElementText());
                    return true;
                // A repeated Level element overwrites the earlier value, so the last one read
                // wins.
                case "Level" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.levelField = reader.ToSingle(reader.ReadElementText());
                    return true;
            }

            return false;
        }
    }
}
