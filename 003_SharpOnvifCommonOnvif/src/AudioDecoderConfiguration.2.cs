/*
 * Audio decoder configuration that adds open-ended extra elements and attributes to the members of
 * ConfigurationEntity. Each hook calls the base class first. The base's attributes and content are
 * written before the extras, and on read the base gets the first chance to claim each attribute or
 * element. Anything the base does not claim goes into the catch-all arrays, which are passed to
 * Trim after the base finishes its own end-of-read work.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioDecoderConfiguration : ConfigurationEntity
{
    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlAnyElement(Order = 0)]
    public XmlElement[] Any
    {
        get => anyField;
        set => anyField = value;
    }

    /// <remarks />
    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
    {
        get => anyAttrField;
        set => anyAttrField = value;
    }

    protected override string XmlTypeName => "AudioDecoderConfiguration";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Base attributes come first, so the inherited fields are written before the extra
        // attributes.
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // The base class is tried first. Only when it returns false is the attribute treated as an
        // extra attribute.
        if (base.ReadXmlAttribute(reader))
        {
            return true;
        }

        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Elements the base does not claim are all collected as extras, so this override always
        // returns true.
        if (base.ReadXmlElement(reader))
        {
            return true;
        }

        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // The base finishes its own end-of-read work before this type passes its arrays to Trim.
        base.EndXmlRead(reader);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
