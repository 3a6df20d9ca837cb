/*
 * Adds a source token and extension content to the XML form of ConfigurationEntity in the ONVIF
 * schema namespace. On write, the base content goes first, then SourceToken, then Any, following
 * the Order values 0 and 1. On read, SourceToken is matched first, the base gets everything else,
 * and what neither claims is appended to Any. EndXmlRead lets the base finish and then trims both
 * extension arrays.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSourceConfiguration : ConfigurationEntity {
    
    private string sourceTokenField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string SourceToken {
        get {
            return this.sourceTokenField;
        }
        set {
            this.sourceTokenField = value;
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

      protected override string XmlTypeName => "AudioSourceConfiguration";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlAttributes(IXmlWriter writer)
      {
         base.WriteXmlAttributes(writer);
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         base.WriteXmlContent(writer);
         // The token string is passed as it is, including null when it was never read or set.
         writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceToken", sourceTokenField);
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
         switch (reader.LocalName)
         {
            case "SourceToken":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // Only the last SourceToken element read is kept.
                  sourceTokenField = reader.ReadElementText();
                  return true;
               }
               break;
         }
         // Reached for every element other than a schema-namespace SourceToken. The base is asked
         // before Any so that inherited elements still land in their own fields.
         if (base.ReadXmlElement(reader))
            return true;

         reader.Append(ref this.anyField, reader.ReadAnyElement());
         return true;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         base.EndXmlRead(reader);
         reader.Trim(ref this.anyField);
         reader.Trim(ref this.anyAttrField);
      }
}
