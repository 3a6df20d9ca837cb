/*
 * Reads and writes a backlight compensation setting, made of a mode and a float level, as ONVIF
 * schema XML. Both elements are always written: the mode through EnumXml and the level through
 * writer.ToXml. Reading fills them from matching elements.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class BacklightCompensation : XmlContract {
    
    private BacklightCompensationMode modeField;
    
    private float levelField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public BacklightCompensationMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public float Level {
        get {
            return this.levelField;
        }
        set {
            this.levelField = value;
        }
    }

      protected override string XmlTypeName => "BacklightCompensation";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         // Mode is written before Level to follow Order 0 then 1. Level has no Specified flag, so
         // a level that was never set is written as 0.
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(levelField));
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
            case "Mode":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // The mode text is converted by EnumXml.ParseBacklightCompensationMode, and a
                  // later Mode element overwrites an earlier one.
                  modeField = EnumXml.ParseBacklightCompensationMode(reader.ReadElementText());
                  return true;
               }
               break;
            case "Level":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // A repeated Level element overwrites the earlier value.
                  levelField = reader.ToSingle(reader.ReadElementText());
                  return true;
               }
               break;
         }
         // Anything other than a schema-namespace Mode or Level is not kept, because there is no
         // Any array and the method returns false.
         return false;
      }
}
