/*
 * Holds the human-body part of an analytics description and maps it to and from XML in the
 * humanbody namespace by overriding the XmlContract read and write hooks. Writing emits the
 * attributes kept in AnyAttr, then the five known child elements in their Order sequence, then any
 * unknown elements kept in Any. Reading dispatches each child by local name and namespace, fills
 * the matching field, and collects everything else into the Any and AnyAttr arrays so unrecognised
 * content survives a round trip. EndXmlRead then passes both arrays to reader.Trim.
 */
using System;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// The XmlType and XmlElement Order attributes describe the layout for System.Xml serialization;
/// the hand-written methods below do not read them, so a new member needs both an attribute and
/// matching code in WriteXmlContent and ReadXmlElement.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
public class HumanBody : XmlContract
{
    private BodyMetric bodyMetricField;
    private Clothing clothingField;
    private Belonging belongingField;
    private Behaviour behaviourField;
    private Belongings belongingsField;
    /// <summary>
    /// Unrecognised child elements, filled by the default case of ReadXmlElement and written back
    /// last by WriteXmlContent.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    /// <summary>
    /// Every attribute on the element, since ReadXmlAttribute treats none of them as known.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order = 0)]
    public BodyMetric BodyMetric
    {
        get
        {
            return bodyMetricField;
        }
        set
        {
            bodyMetricField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public Clothing Clothing
    {
        get
        {
            return clothingField;
        }
        set
        {
            clothingField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 2)]
    public Belonging Belonging
    {
        get
        {
            return belongingField;
        }
        set
        {
            belongingField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 3)]
    public Behaviour Behaviour
    {
        get
        {
            return behaviourField;
        }
        set
        {
            behaviourField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 4)]
    public Belongings Belongings
    {
        get
        {
            return belongingsField;
        }
        set
        {
            belongingsField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElement(Order = 5)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return anyField;
        }
        set
        {
            anyField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return anyAttrField;
        }
        set
        {
            anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "HumanBody";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>
    /// Writes the children in the sequence given by the Order values 0 to 5, with preserved unknown
    /// elements after all known ones; reordering these calls changes the order of the emitted
    /// elements.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "BodyMetric", bodyMetricField, "http://www.onvif.org/ver20/analytics/humanbody", "BodyMetric");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Clothing", clothingField, "http://www.onvif.org/ver20/analytics/humanbody", "Clothing");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Belonging", belongingField, "http://www.onvif.org/ver20/analytics/humanbody", "Belonging");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Behaviour", behaviourField, "http://www.onvif.org/ver20/analytics/humanbody", "Behaviour");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Belongings", belongingsField, "http://www.onvif.org/ver20/analytics/humanbody", "Belongings");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute lands in AnyAttr, so this always reports the attribute as handled.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A name match alone is not enough: a Clothing element from another namespace fails its
        // guard, falls to default and is kept in Any instead of clothingField. A repeated known
        // element overwrites its field, so the last one read wins.
        switch (reader.LocalName)
        {
            case "BodyMetric" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                bodyMetricField = reader.ReadElementObject(() => new BodyMetric());
                return true;
            case "Clothing" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                clothingField = reader.ReadElementObject(() => new Clothing());
                return true;
            case "Belonging" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                belongingField = reader.ReadElementObject(() => new Belonging());
                return true;
            case "Behaviour" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                behaviourField = reader.ReadElementObject(() => new Behaviour());
                return true;
            case "Belongings" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody":
                belongingsField = reader.ReadElementObject(() => new Belongings());
                return true;
            default:
                reader.Append(ref anyField, reader.ReadAnyElement());
                return true;
        }
    }

    /// <summary>
    /// Runs reader.Trim on both arrays that Append grew during reading.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
