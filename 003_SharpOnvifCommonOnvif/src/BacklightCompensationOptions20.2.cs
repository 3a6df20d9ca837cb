/*
 * Lists the allowed backlight compensation modes and a FloatRange level range in ONVIF schema XML,
 * with the modes typed as BacklightCompensationMode. Each Mode element read is parsed with EnumXml
 * and appended to the array. Each array entry is written as its own Mode element, and EndXmlRead
 * trims the array after reading.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class BacklightCompensationOptions20 : XmlContract {
    
    private BacklightCompensationMode[] modeField;
    
    private FloatRange levelField;
    
    [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
    public BacklightCompensationMode[] Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public FloatRange Level {
        get {
            return this.levelField;
        }
        set {
            this.levelField = value;
        }
    }

      protected override string XmlTypeName => "BacklightCompensationOptions20";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         if (modeField != null)
         {
            for (int c=0; c<modeField.Length; c++)
            {
               // A null mode array writes no Mode elements; otherwise entries keep their array
               // order.
               writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField[c]));
            }
         }
         // Written after every Mode element and passed without a null check.
         writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
            case "Mode":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // The result of EnumXml.ParseBacklightCompensationMode is appended, so the array
                  // grows by one entry per Mode element read.
                  reader.Append(ref modeField, EnumXml.ParseBacklightCompensationMode(reader.ReadElementText()));
                  return true;
               }
               break;
            case "Level":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // A repeated Level element replaces the previous range object.
                  levelField = reader.ReadElementObject(() => new FloatRange());
                  return true;
               }
               break;
         }
         // There is no extension array, so unmatched elements are reported as not handled.
         return false;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         reader.Trim(ref this.modeField);
      }
}
