/*
 * Describes an audio stream by optional bitrate, encoding name and sample rate, plus extra
 * elements and attributes. Writing emits the fields in schema order and skips Bitrate unless its
 * Specified flag is set. Reading matches each child by local name in the ONVIF schema namespace,
 * converts numbers with reader.ToInt32, and sets the flag when Bitrate appears. Unmatched children
 * go into the catch-all element array.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioAttributes : XmlContract
{
    private int bitrateField;
    /// <summary>
    /// Companion flag for the int bitrate, since 0 cannot tell "absent" apart from "zero". It is
    /// set by the reader and must be set by callers who want Bitrate written.
    /// </summary>
    private bool bitrateFieldSpecified;

    private string encodingField;

    private int samplerateField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlElement(Order = 0)]
    public int Bitrate
    {
        get => bitrateField;
        set => bitrateField = value;
    }

    /// <remarks />
    [XmlIgnore]
    public bool BitrateSpecified
    {
        get => bitrateFieldSpecified;
        set => bitrateFieldSpecified = value;
    }

    /// <remarks />
    [XmlElement(Order = 1)]
    public string Encoding
    {
        get => encodingField;
        set => encodingField = value;
    }

    /// <remarks />
    [XmlElement(Order = 2)]
    public int Samplerate
    {
        get => samplerateField;
        set => samplerateField = value;
    }

    /// <remarks />
    [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 3)]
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

    protected override string XmlTypeName => "AudioAttributes";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        if (bitrateFieldSpecified)
        {
            // Written only when the flag is set. For example, Bitrate = 64 with the flag false
            // produces no Bitrate element.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(bitrateField));
        }

        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
        // Samplerate has no Specified flag, so it is always written, as 0 if never set.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Samplerate", writer.ToXml(samplerateField));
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
            case "Bitrate":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // The value and its flag are set together, so a parsed Bitrate is written
                    // again on re-serialisation.
                    bitrateField = reader.ToInt32(reader.ReadElementText());
                    bitrateFieldSpecified = true;
                    return true;
                }
            case "Encoding":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    encodingField = reader.ReadElementText();
                    return true;
                }
            case "Samplerate":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    samplerateField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
        }

        // Anything that does not match a known name and namespace is kept here rather than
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
