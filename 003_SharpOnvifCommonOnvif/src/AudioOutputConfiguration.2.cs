/*
 * Maps an ONVIF audio output configuration to and from XML on top of ConfigurationEntity. It adds
 * an output token, a send-primacy URI and an integer output level, plus extension elements and
 * attributes. WriteXmlContent emits the base content, then the three elements in their declared
 * Order 0 to 2, then Any, so reordering those calls changes the element sequence. ReadXmlElement
 * matches its own elements by local name and namespace, passes the rest to the base, and stores
 * whatever remains in Any. EndXmlRead then trims the collected arrays.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioOutputConfiguration : ConfigurationEntity {
    
    private string outputTokenField;
    
    private string sendPrimacyField;
    
    /// <summary>
    /// This is a plain int with no Specified flag, so OutputLevel is always written. An instance
    /// that never read the element writes its default 0.
    /// </summary>
    private int outputLevelField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string OutputToken {
        get {
            return this.outputTokenField;
        }
        set {
            this.outputTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
    public string SendPrimacy {
        get {
            return this.sendPrimacyField;
        }
        set {
            this.sendPrimacyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int OutputLevel {
        get {
            return this.outputLevelField;
        }
        set {
            this.outputLevelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

      protected override string XmlTypeName => "AudioOutputConfiguration";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlAttributes(IXmlWriter writer)
      {
         base.WriteXmlAttributes(writer);
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         base.WriteXmlContent(writer);
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputToken", outputTokenField);
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "SendPrimacy", sendPrimacyField);
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputLevel", writer.ToXml(outputLevelField));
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
         // The class's own elements are matched before the base sees them, and a name match alone
         // is not enough. For example, an OutputLevel element in another namespace breaks out of
         // the switch and goes to base.ReadXmlElement. If the base rejects it, it ends up in Any
         // rather than in outputLevelField.
         switch (reader.LocalName)
         {
            case "OutputToken":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // A second OutputToken element overwrites the first, and the same holds for the
                  // other two fields.
                  outputTokenField = reader.ReadElementText();
                  return true;
               }
               break;
            case "SendPrimacy":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  sendPrimacyField = reader.ReadElementText();
                  return true;
               }
               break;
            case "OutputLevel":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // The element text goes through reader.ToInt32 before it is stored.
                  outputLevelField = reader.ToInt32(reader.ReadElementText());
                  return true;
               }
               break;
         }
         if (base.ReadXmlElement(reader))
            return true;

         // Reached only when neither this switch nor the base claimed the element, so the method
         // never returns false.
         reader.Append(ref this.anyField, reader.ReadAnyElement());
         return true;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         // The base finishes first; then both extension arrays filled through reader.Append are
         // passed to Trim.
         base.EndXmlRead(reader);
         reader.Trim(ref this.anyField);
         reader.Trim(ref this.anyAttrField);
      }
}
