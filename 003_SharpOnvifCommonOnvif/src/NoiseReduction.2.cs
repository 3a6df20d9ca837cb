/*
 * Maps a noise-reduction element of the ONVIF schema namespace to and from XML: a float Level plus
 * wildcard arrays that keep any other child elements and attributes. Writing emits the wildcard
 * attributes, then Level, then the extra elements. Reading claims every attribute and every child
 * element, so none is reported as not taken. EndXmlRead then finishes both arrays once input is
 * done.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class NoiseReduction : XmlContract
{
    /// <summary>
    /// Level is always written, since a float has no unset flag here; an object whose input lacked
    /// Level writes 0.
    /// </summary>
    private float levelField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    [XmlElement(Order=0)]
    public float Level
    {
        get
        {
            return levelField;
        }
        set
        {
            levelField = value;
        }
    }

    [XmlAnyElement(Order=1)]
    public XmlElement[] Any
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

    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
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

    protected override string XmlTypeName => @"NoiseReduction";
    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
            writer.WriteAnyAttributes(anyAttrField);
        }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level",writer.ToXml(levelField));
            writer.WriteAny(anyField);
        }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
            // The double negation is an equality test on the namespace, so only Level in the
            // schema namespace is parsed here. A Level element from any other namespace falls
            // through and is kept in Any.
            if ((reader.LocalName == "Level") && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
            {
                levelField = reader.ToSingle(reader.ReadElementText());
                return true;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
    protected override void EndXmlRead(IXmlReader reader)
    {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
}
