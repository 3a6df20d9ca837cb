/*
 * Maps the ONVIF tt EventSubscription element to and from XML through the XmlContract hooks. The
 * Write methods emit the attributes and then the child elements, the Read methods are called once
 * per attribute and once per child element, and EndXmlRead runs after the element has been read.
 * Filter and SubscriptionPolicy are kept as typed objects. Every other element, and every
 * attribute, is kept as raw XML, so it comes back out when the object is written again.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace = Namespaces.OnvifTt)]
public class EventSubscription : XmlContract
{
    private FilterType filterField;

    private EventSubscriptionSubscriptionPolicy subscriptionPolicyField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    [XmlElement(Order = 0)]
    public FilterType Filter
    {
        get => filterField;
        set => filterField = value;
    }

    [XmlElement(Order = 1)]
    public EventSubscriptionSubscriptionPolicy SubscriptionPolicy
    {
        get => subscriptionPolicyField;
        set => subscriptionPolicyField = value;
    }

    [XmlAnyElement(Order = 2)]
    public XmlElement[] Any
    {
        get => anyField;
        set => anyField = value;
    }

    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
    {
        get => anyAttrField;
        set => anyAttrField = value;
    }

    protected override string XmlTypeName => "EventSubscription";

    protected override string XmlTypeNamespace => Namespaces.OnvifTt;

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // No attribute has a typed field, so every attribute collected while reading is written
        // back from AnyAttr.
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The element is in the tt namespace but is passed the WsnB2 FilterType type name;
        // SubscriptionPolicy passes null for both.
        writer.WriteElement(Namespaces.OnvifTt, "Filter", filterField, Namespaces.WsnB2, "FilterType");
        writer.WriteElement(Namespaces.OnvifTt, "SubscriptionPolicy", subscriptionPolicyField, null, null);
        // Unrecognised children are written last, after the typed elements, matching the Order
        // values on the properties.
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is appended to AnyAttr, and returning true marks it as consumed.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Filter":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    filterField = reader.ReadElementObject(() => new FilterType());
                    return true;
                }

                break;
            case "SubscriptionPolicy":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    subscriptionPolicyField = reader.ReadElementObject(() => new EventSubscriptionSubscriptionPolicy());
                    return true;
                }

                break;
        }

        // Reached for any unknown name, and also for a Filter or SubscriptionPolicy outside the tt
        // namespace, so such an element is kept in Any instead of being rejected.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs once all children are read and pairs with the Append calls made while reading.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
