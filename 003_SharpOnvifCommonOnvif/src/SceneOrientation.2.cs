/*
 * Holds a scene orientation as a Mode enum value plus a free-text Orientation string, and maps
 * both to and from ver10 schema elements. Mode goes through EnumXml in each direction: ToXml when
 * writing and ParseSceneOrientationMode when reading. The type keeps no catch-all arrays, so
 * unrecognised elements and attributes are not stored by it.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SceneOrientation : SharpOnvifCommon.Xml.XmlContract {
        
        private SceneOrientationMode modeField;
        
        private string orientationField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SceneOrientationMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
            }
        }

        protected override string XmlTypeName => "SceneOrientation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Mode has no Specified flag, so it is always written, using the enum's default value
            // when it was never set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Orientation", this.orientationField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "Mode") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // The element text is handed to EnumXml for parsing, so the accepted spellings are
                // whatever that parser maps.
                this.modeField = EnumXml.ParseSceneOrientationMode(reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "Orientation") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.orientationField = reader.ReadElementText();
                return true;
            }
            // Any other child is declined with false and left to the base XmlContract.
            return false;
        }
    }
}
