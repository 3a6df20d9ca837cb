/*
 * Carries the noise-reduction capability in the ONVIF schema namespace as a bool Level flag, with
 * wildcard arrays for unknown child elements and attributes. It has the same shape as the
 * float-valued noise-reduction type. It differs only in parsing Level with ToBoolean and
 * formatting it from a bool. Reading accepts every attribute and element, so unknown content
 * survives a read-and-write round trip through Any and AnyAttr.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class NoiseReductionOptions : XmlContract
{
    /// <summary>
    /// Written on every call to WriteXmlContent; when no Level was read or set, false is emitted.
    /// </summary>
    private bool levelField;

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    [XmlElement(Order=0)]
    public bool Level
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

    protected override string XmlTypeName => @"NoiseReductionOptions";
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
            // The double negation amounts to a namespace equality check. A Level element from
            // another namespace is stored in Any rather than parsed.
            if ((reader.LocalName == "Level") && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
            {
                levelField = reader.ToBoolean(reader.ReadElementText());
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
