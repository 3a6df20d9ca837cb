/*
 * Holds SubscriptionPolicy content only as raw XML: each child element is appended to Any while
 * reading, written back in the same order, and the array is trimmed once reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

public class EventSubscriptionSubscriptionPolicy : XmlContract
{
    private XmlElement[] anyField;

    [XmlAnyElement(Order = 0)]
    public XmlElement[] Any
    {
        get => anyField;
        set => anyField = value;
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
    }
}
