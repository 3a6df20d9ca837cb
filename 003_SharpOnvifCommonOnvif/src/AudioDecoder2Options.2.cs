/*
 * Describes the options an audio decoder supports: an encoding name, lists of allowed bitrates and
 * sample rates, an optional RTP payload type, and extra content. Each list is written as a wrapper
 * element containing one Items child per value, and the wrapper is left out entirely when the list
 * is null. On read, ReadWrappedArray is handed a callback that parses each Items text with ToInt32
 * and appends it to the matching array. The payload type uses a Specified flag so that "absent"
 * differs from 0. Unmatched children go into the catch-all element array, and EndXmlRead passes
 * all four array fields to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioDecoder2Options : XmlContract
{
    private string encodingField;

    private int[] bitrateListField;

    private int[] sampleRateListField;

    /// <summary>
    /// The int payload type and its flag travel together: the flag is set on read and governs
    /// whether the element is written.
    /// </summary>
    private int rTPPayloadTypeField;
    private bool rTPPayloadTypeFieldSpecified;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlElement(Order = 0)]
    public string Encoding
    {
        get => encodingField;
        set => encodingField = value;
    }

    /// <remarks />
    [XmlArray(Order = 1)]
    [XmlArrayItem("Items", IsNullable = false)]
    public int[] BitrateList
    {
        get => bitrateListField;
        set => bitrateListField = value;
    }

    /// <remarks />
    [XmlArray(Order = 2)]
    [XmlArrayItem("Items", IsNullable = false)]
    public int[] SampleRateList
    {
        get => sampleRateListField;
        set => sampleRateListField = value;
    }

    /// <remarks />
    [XmlElement(Order = 3)]
    public int RTPPayloadType
    {
        get => rTPPayloadTypeField;
        set => rTPPayloadTypeField = value;
    }

    /// <remarks />
    [XmlIgnore]
    public bool RTPPayloadTypeSpecified
    {
        get => rTPPayloadTypeFieldSpecified;
        set => rTPPayloadTypeFieldSpecified = value;
    }

    /// <remarks />
    [XmlAnyElement(Order = 4)]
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

    protected override string XmlTypeName => "AudioDecoder2Options";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
        // A null list writes no BitrateList. An empty, non-null array still writes an empty
        // BitrateList wrapper.
        if (bitrateListField != null)
        {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "BitrateList");
            for (int index = 0; index < bitrateListField.Length; index++)
            {
                // Each value becomes its own Items child. For example, [64, 128] writes two Items
                // elements whose text is ToXml of 64 and ToXml of 128.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(bitrateListField[index]));
            }

            // Closes the BitrateList wrapper opened above; the start and end calls must stay
            // paired.
            writer.WriteEndElement();
        }

        if (sampleRateListField != null)
        {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateList");
            for (int index = 0; index < sampleRateListField.Length; index++)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(sampleRateListField[index]));
            }

            // Closes the SampleRateList wrapper opened above.
            writer.WriteEndElement();
        }

        // Skipped unless the flag is set, so an unset payload type of 0 produces no element.
        if (rTPPayloadTypeFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTPPayloadType", writer.ToXml(rTPPayloadTypeField));
        }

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
            case "Encoding":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    encodingField = reader.ReadElementText();
                    return true;
                }
            case "BitrateList":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // The callback runs once for each Items child that ReadWrappedArray passes to
                    // it, parsing the text as an int and appending it. For example, two Items
                    // children holding 64 and 128 leave BitrateList as [64, 128].
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref bitrateListField, reader.ToInt32(reader.ReadElementText())));
                    return true;
                }
            case "SampleRateList":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref sampleRateListField, reader.ToInt32(reader.ReadElementText())));
                    return true;
                }
            case "RTPPayloadType":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    rTPPayloadTypeField = reader.ToInt32(reader.ReadElementText());
                    // Setting the flag here means a payload type that was read is written again on
                    // output.
                    rTPPayloadTypeFieldSpecified = true;
                    return true;
                }
        }

        // Unknown children, and known names in a foreign namespace, are kept here.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref bitrateListField);
        reader.Trim(ref sampleRateListField);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
