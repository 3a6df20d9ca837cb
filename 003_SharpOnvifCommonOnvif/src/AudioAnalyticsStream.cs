/*
 * Models an audio analytics stream: a repeated list of audio descriptors, one optional extension,
 * and open-ended extra elements and attributes. WriteXmlContent emits the descriptors in array
 * order, then the extension, then the extra elements, following the Order values on the
 * properties. ReadXmlElement sorts each child by local name and namespace into the matching field,
 * and anything it does not recognise goes into the catch-all element array. EndXmlRead then passes
 * the three array fields to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioAnalyticsStream : XmlContract
{
    private AudioDescriptor[] audioDescriptorField;

    private AudioAnalyticsStreamExtension extensionField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlElement("AudioDescriptor", Order = 0)]
    public AudioDescriptor[] AudioDescriptor
    {
        get => audioDescriptorField;
        set => audioDescriptorField = value;
    }

    /// <remarks />
    [XmlElement(Order = 1)]
    public AudioAnalyticsStreamExtension Extension
    {
        get => extensionField;
        set => extensionField = value;
    }

    /// <remarks />
    [XmlAnyElement(Order = 2)]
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

    protected override string XmlTypeName => "AudioAnalyticsStream";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // A null array writes no AudioDescriptor elements at all.
        if (audioDescriptorField != null)
        {
            for (int index = 0; index < audioDescriptorField.Length; index++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioDescriptor", audioDescriptorField[index], "http://www.onvif.org/ver10/schema", "AudioDescriptor");
            }
        }

        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "AudioAnalyticsStreamExtension");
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
        // Matching needs both the local name and the ONVIF schema namespace. A known name in
        // another namespace breaks out of the switch and lands in the catch-all array.
        switch (reader.LocalName)
        {
            case "AudioDescriptor":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // Each AudioDescriptor element is appended, so repeated elements pile up in
                    // document order.
                    reader.Append(ref audioDescriptorField, reader.ReadElementObject(() => new AudioDescriptor()));
                    return true;
                }
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // Only one Extension is kept; a second Extension element replaces the first.
                    extensionField = reader.ReadElementObject(() => new AudioAnalyticsStreamExtension());
                    return true;
                }
        }

        // Returns true for every element, so this type consumes all child elements.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Extension is a single object rather than an array, so it is not passed to Trim.
        reader.Trim(ref audioDescriptorField);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
