/*
 * Describes the allowed backlight compensation modes and level range in ONVIF schema XML. Modes
 * form a repeated element: they are collected one by one with reader.Append and written as one
 * element per entry. The level range is a nested FloatRange object.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class BacklightCompensationOptions : XmlContract {
    
    /// <summary>
    /// The element type is WideDynamicMode, so reading and writing use the WideDynamicMode
    /// conversions in EnumXml. Changing the type means changing the ParseWideDynamicMode and ToXml
    /// calls together.
    /// </summary>
    private WideDynamicMode[] modeField;
    
    private FloatRange levelField;
    
    [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
    public WideDynamicMode[] Mode {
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

      protected override string XmlTypeName => "BacklightCompensationOptions";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         if (modeField != null)
         {
            for (int c=0; c<modeField.Length; c++)
            {
               writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField[c]));
            }
         }
         // The level range follows all Mode elements; the last two arguments give it the schema
         // type name FloatRange.
         writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
            case "Mode":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  reader.Append(ref modeField, EnumXml.ParseWideDynamicMode(reader.ReadElementText()));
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
         // Elements with other names or in other namespaces are not kept.
         return false;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         // Only the mode list is built with reader.Append, so it is the only array trimmed.
         reader.Trim(ref this.modeField);
      }
}
