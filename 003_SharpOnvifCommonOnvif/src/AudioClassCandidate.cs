/*
 * Holds one candidate classification of audio: a class type, a likelihood and extra content. The
 * type is converted to and from text by EnumXml, and the likelihood by the writer's ToXml and the
 * reader's ToSingle. Reading dispatches by local name in the ONVIF schema namespace, and unmatched
 * children are collected into the catch-all element array.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioClassCandidate : XmlContract
{
    private AudioClassType typeField;

    private float likelihoodField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlElement(Order = 0)]
    public AudioClassType Type
    {
        get => typeField;
        set => typeField = value;
    }

    /// <remarks />
    [XmlElement(Order = 1)]
    public float Likelihood
    {
        get => likelihoodField;
        set => likelihoodField = value;
    }

    /// <remarks />
    [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 2)]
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

    protected override string XmlTypeName => "AudioClassCandidate";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The enum goes through EnumXml.ToXml so that its text matches what
        // EnumXml.ParseAudioClassType accepts on read.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(typeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Likelihood", writer.ToXml(likelihoodField));
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Type":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // How unknown enum text is handled depends on EnumXml.ParseAudioClassType.
                    typeField = EnumXml.ParseAudioClassType(reader.ReadElementText());
                    return true;
                }
            case "Likelihood":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // The likelihood is parsed as a float. Both Type and Likelihood are written on
                    // every write, whether or not they were read.
                    likelihoodField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
        }

        // Unmatched children, including known names in a foreign namespace, are stored rather than
        // rejected.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
