/*
 * Describes, in ONVIF schema XML, the choices a device offers for audio output configuration.
 * These are available output tokens, send-primacy URIs, an output level range, optional EQ preset
 * schedule support and a list of EQ presets, plus extension content. The class derives straight
 * from XmlContract, so there is no base content or attribute handling to chain to. Repeated
 * elements are gathered one at a time with reader.Append while reading and written back as one
 * element per array entry. EndXmlRead hands each such array to reader.Trim once reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioOutputConfigurationOptions : XmlContract {
    
    /// <summary>
    /// Holds one entry per OutputTokensAvailable element read. It is null when none was read or
    /// set, and then no element is written.
    /// </summary>
    private string[] outputTokensAvailableField;
    
    private string[] sendPrimacyOptionsField;
    
    /// <summary>
    /// This is a single nested object read through ReadElementObject into a fresh IntRange, so a
    /// repeated element replaces the earlier one.
    /// </summary>
    private IntRange outputLevelRangeField;
    
    private bool eQPresetScheduleSupportField;
    
    /// <summary>
    /// Set to true whenever an EQPresetScheduleSupport element is read, whatever its value, and
    /// checked before writing. A value of false that was read is written back, while an absent
    /// element stays absent. Setting EQPresetScheduleSupport alone does not get it written.
    /// </summary>
    private bool eQPresetScheduleSupportFieldSpecified;
    
    private EQPreset[] eQPresetsField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute("OutputTokensAvailable", Order=0)]
    public string[] OutputTokensAvailable {
        get {
            return this.outputTokensAvailableField;
        }
        set {
            this.outputTokensAvailableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("SendPrimacyOptions", Order=1, DataType="anyURI")]
    public string[] SendPrimacyOptions {
        get {
            return this.sendPrimacyOptionsField;
        }
        set {
            this.sendPrimacyOptionsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public IntRange OutputLevelRange {
        get {
            return this.outputLevelRangeField;
        }
        set {
            this.outputLevelRangeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public bool EQPresetScheduleSupport {
        get {
            return this.eQPresetScheduleSupportField;
        }
        set {
            this.eQPresetScheduleSupportField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EQPresetScheduleSupportSpecified {
        get {
            return this.eQPresetScheduleSupportFieldSpecified;
        }
        set {
            this.eQPresetScheduleSupportFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("EQPresets", Order=4)]
    public EQPreset[] EQPresets {
        get {
            return this.eQPresetsField;
        }
        set {
            this.eQPresetsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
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

      protected override string XmlTypeName => "AudioOutputConfigurationOptions";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlAttributes(IXmlWriter writer)
      {
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         // Array order is kept: entry c becomes the c-th OutputTokensAvailable element. Both a
         // null array and an empty one write nothing.
         if (outputTokensAvailableField != null)
         {
            for (int c=0; c<outputTokensAvailableField.Length; c++)
            {
               writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputTokensAvailable", outputTokensAvailableField[c]);
            }
         }
         if (sendPrimacyOptionsField != null)
         {
            for (int x=0; x<sendPrimacyOptionsField.Length; x++)
            {
               writer.WriteElementString("http://www.onvif.org/ver10/schema", "SendPrimacyOptions", sendPrimacyOptionsField[x]);
            }
         }
         // Passed without a null check; the last two arguments give WriteElement the schema type
         // name IntRange.
         writer.WriteElement("http://www.onvif.org/ver10/schema", "OutputLevelRange", outputLevelRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
         if (eQPresetScheduleSupportFieldSpecified)
         {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EQPresetScheduleSupport", writer.ToXml(eQPresetScheduleSupportField));
         }
         if (eQPresetsField != null)
         {
            for (int y=0; y<eQPresetsField.Length; y++)
            {
               // Each preset becomes its own EQPresets element tagged with the EQPreset type,
               // mirroring how presets are read one by one.
               writer.WriteElement("http://www.onvif.org/ver10/schema", "EQPresets", eQPresetsField[y], "http://www.onvif.org/ver10/schema", "EQPreset");
            }
         }
         writer.WriteAny(this.anyField);
      }

      protected override bool ReadXmlAttribute(IXmlReader reader)
      {
         // With no base class to consult, every attribute is kept in AnyAttr.
         reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
         return true;
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         // Only elements in the ONVIF schema namespace fill the typed fields. An element with a
         // known local name in another namespace falls to the end like any unknown element and is
         // appended to Any, so this method never returns false.
         switch (reader.LocalName)
         {
            case "OutputTokensAvailable":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  reader.Append(ref outputTokensAvailableField, reader.ReadElementText());
                  return true;
               }
               break;
            case "SendPrimacyOptions":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  reader.Append(ref sendPrimacyOptionsField, reader.ReadElementText());
                  return true;
               }
               break;
            case "OutputLevelRange":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  outputLevelRangeField = reader.ReadElementObject(() => new IntRange());
                  return true;
               }
               break;
            case "EQPresetScheduleSupport":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  // For example, the text true gives a field value of true and a Specified flag of
                  // true. The flag is set even when the parsed value is false.
                  eQPresetScheduleSupportField = reader.ToBoolean(reader.ReadElementText());
                  eQPresetScheduleSupportFieldSpecified = true;
                  return true;
               }
               break;
            case "EQPresets":
               if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
               {
                  reader.Append(ref eQPresetsField, reader.ReadElementObject(() => new EQPreset()));
                  return true;
               }
               break;
         }
         reader.Append(ref this.anyField, reader.ReadAnyElement());
         return true;
      }

      protected override void EndXmlRead(IXmlReader reader)
      {
         // Trims each array filled through reader.Append. OutputLevelRange is a single object and
         // is not trimmed.
         reader.Trim(ref this.outputTokensAvailableField);
         reader.Trim(ref this.sendPrimacyOptionsField);
         reader.Trim(ref this.eQPresetsField);
         reader.Trim(ref this.anyField);
         reader.Trim(ref this.anyAttrField);
      }
}
