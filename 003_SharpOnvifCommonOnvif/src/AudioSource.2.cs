/*
 * Carries an ONVIF audio source device entity in XML: a channel count on top of DeviceEntity, plus
 * extension elements and attributes. Writing calls the base first, then emits Channels and the
 * extension elements. Reading tries Channels, then the base, then stores leftovers in Any.
 * EndXmlRead trims the extension arrays after the base has finished.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSource : DeviceEntity {
    
    /// <summary>
    /// There is no Specified flag, so Channels is always written, and an instance that never read
    /// it writes 0.
    /// </summary>
    private int channelsField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public int Channels {
        get {
            return this.channelsField;
        }
        set {
            this.channelsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

      protected override string XmlTypeName => "AudioSource";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlAttributes(IXmlWriter writer)
      {
         base.WriteXmlAttributes(writer);
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         base.WriteXmlContent(writer);
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "Channels", writer.ToXml(channelsField));
         writer.WriteAny(this.anyField);
      }

      protected override bool ReadXmlAttribute(IXmlReader reader)
      {
         if (base.ReadXmlAttribute(reader))
            return true;

         reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
         return true;
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         // Channels is checked before the base, so no base handler ever sees it. A Channels
         // element in another namespace falls through to the base and, if unclaimed, into Any.
         switch (reader.LocalName)
         {
            case "Channels":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // The element text is converted with reader.ToInt32, and a second Channels
                  // element overwrites the first.
                  channelsField = reader.ToInt32(reader.ReadElementText());
                  return true;
               }
               break;
         }
         if (base.ReadXmlElement(reader))
            return true;

         reader.Append(ref this.anyField, reader.ReadAnyElement());
         return true;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         // The base finishes its own read first; then the arrays built with reader.Append are
         // trimmed.
         base.EndXmlRead(reader);
         reader.Trim(ref this.anyField);
         reader.Trim(ref this.anyAttrField);
      }
}
