/*
 * Holds the same mode and level pair as BacklightCompensation in ONVIF schema XML, except that the
 * level is optional. LevelSpecified records whether a level is present: it gates writing Level and
 * is set whenever a Level element is read. Mode has no such flag and is always written.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class BacklightCompensation20 : XmlContract {
    
    private BacklightCompensationMode modeField;
    
    private float levelField;
    
    /// <summary>
    /// Must be set along with Level for the level to be written, because setting Level alone leaves
    /// the element out. Reading only ever sets it to true and never clears it.
    /// </summary>
    private bool levelFieldSpecified;
    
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
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LevelSpecified {
        get {
            return this.levelFieldSpecified;
        }
        set {
            this.levelFieldSpecified = value;
        }
    }

      protected override string XmlTypeName => "BacklightCompensation20";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
         // For example, Level 0.5 with LevelSpecified false writes only Mode; with the flag true,
         // both elements are written.
         if (levelFieldSpecified)
         {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(levelField));
         }
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
            case "Mode":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  modeField = EnumXml.ParseBacklightCompensationMode(reader.ReadElementText());
                  return true;
               }
               break;
            case "Level":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // The text is converted with reader.ToSingle, and the flag is raised in the same
                  // step so the value is written back later.
                  levelField = reader.ToSingle(reader.ReadElementText());
                  levelFieldSpecified = true;
                  return true;
               }
               break;
         }
         // Unknown elements are not collected; the method reports them as not handled.
         return false;
      }
}
