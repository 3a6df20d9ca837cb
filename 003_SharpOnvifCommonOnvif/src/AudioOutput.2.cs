/*
 * Represents an ONVIF audio output device entity in XML, adding only open-ended extension content
 * to what DeviceEntity already reads and writes. Writing and reading call the base first, so the
 * base's attributes and elements come before this class's own. Anything the base does not claim is
 * kept in the Any and AnyAttr arrays. EndXmlRead runs after reading and passes both arrays to
 * reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioOutput : DeviceEntity {
    
    /// <summary>
    /// Holds child elements the base class did not claim, in the order they were read, so
    /// WriteXmlContent can emit them after the base content.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

      protected override string XmlTypeName => "AudioOutput";

      protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

      protected override void WriteXmlAttributes(IXmlWriter writer)
      {
         base.WriteXmlAttributes(writer);
         writer.WriteAnyAttributes(this.anyAttrField);
      }

      protected override void WriteXmlContent(IXmlWriter writer)
      {
         base.WriteXmlContent(writer);
         writer.WriteAny(this.anyField);
      }

      protected override bool ReadXmlAttribute(IXmlReader reader)
      {
         // The base gets first claim on every attribute. Only attributes it rejects are appended
         // to AnyAttr, and the method then reports every attribute as handled.
         if (base.ReadXmlAttribute(reader))
            return true;

         reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
         return true;
      }

      protected override bool ReadXmlElement(IXmlReader reader)
      {
         if (base.ReadXmlElement(reader))
            return true;

         // reader.Append takes the array by ref, so this field itself may be replaced with a new
         // array.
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
