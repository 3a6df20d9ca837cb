/*
 * Lists the input tokens a device offers for audio source configuration, with an optional
 * extension object, in ONVIF schema XML. Unlike the other types with extension content, it keeps
 * no Any element array. Every attribute is captured in AnyAttr, but elements other than
 * InputTokensAvailable and Extension make ReadXmlElement return false. Input tokens are gathered
 * with reader.Append and trimmed in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioSourceConfigurationOptions : XmlContract {
    
    private string[] inputTokensAvailableField;
    
    /// <summary>
    /// A nested object whose own ReadXmlElement keeps every child element it is given.
    /// </summary>
    private AudioSourceOptionsExtension extensionField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute("InputTokensAvailable", Order=0)]
    public string[] InputTokensAvailable {
        get {
            return this.inputTokensAvailableField;
        }
        set {
            this.inputTokensAvailableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AudioSourceOptionsExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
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

      protected override string XmlTypeName => "AudioSourceConfigurationOptions";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlAttributes(IXmlWriter writer)
      {
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         if (inputTokensAvailableField != null)
         {
            for (int c=0; c<inputTokensAvailableField.Length; c++)
            {
               writer.WriteElementString("http://www.onvif.org/ver10/schema", "InputTokensAvailable", inputTokensAvailableField[c]);
            }
         }
         // Written after all input tokens, matching Order 0 then 1; the extension object is passed
         // even when it is null.
         writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "AudioSourceOptionsExtension");
      }

      protected override bool ReadXmlAttribute(IXmlReader reader)
      {
         reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
         return true;
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         switch (reader.LocalName)
         {
            case "InputTokensAvailable":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  reader.Append(ref inputTokensAvailableField, reader.ReadElementText());
                  return true;
               }
               break;
            case "Extension":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // A repeated Extension element replaces the earlier object.
                  extensionField = reader.ReadElementObject(() => new AudioSourceOptionsExtension());
                  return true;
               }
               break;
         }
         // There is no fallback array here, so any other element, or a known name in another
         // namespace, is reported as not handled.
         return false;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         // Only the token list and the attribute array are built with reader.Append; Extension is
         // a single object.
         reader.Trim(ref this.inputTokensAvailableField);
         reader.Trim(ref this.anyAttrField);
      }
}
