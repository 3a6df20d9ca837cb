/*
 * Extension point for AudioAnalyticsStream that has no fixed members. Every child element and
 * every attribute is collected into its catch-all array, and writing emits them back unchanged.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioAnalyticsStreamExtension : XmlContract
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

    protected override string XmlTypeName => "AudioAnalyticsStreamExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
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
        {
            // Every child element is accepted whatever its name or namespace, and returning true
            // marks it as consumed.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays built up by Append during the read are passed to Trim.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
