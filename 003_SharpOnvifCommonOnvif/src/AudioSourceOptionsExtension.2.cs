/*
 * Holds only open-ended extension elements for audio source options in ONVIF schema XML. Every
 * child element read is appended to Any, and the array is written back through WriteAny.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSourceOptionsExtension : XmlContract {
    
    private System.Xml.XmlElement[] anyField;
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

      protected override string XmlTypeName => "AudioSourceOptionsExtension";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         writer.WriteAny(this.anyField);
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         // Claims every element, so this method never returns false. The class overrides no
         // attribute handling, so attributes are not collected here.
         reader.Append(ref this.anyField, reader.ReadAnyElement());
         return true;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         // Trims the one array that reader.Append built during reading.
         reader.Trim(ref this.anyField);
      }
}
