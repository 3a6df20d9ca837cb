/*
 * Holds an unsigned 64-bit number as element text, together with arbitrary attributes, in the
 * WS-Addressing namespace. Writing emits the attributes and then the number converted through
 * writer.ToXml. Reading collects every attribute into the array and parses the text with
 * reader.ToUInt64.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
public class AttributedUnsignedLongType : XmlContract
{
    private ulong valueField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlText]
    public ulong Value
    {
        get => valueField;
        set => valueField = value;
    }

    /// <remarks />
    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
    {
        get => anyAttrField;
        set => anyAttrField = value;
    }

    protected override string XmlTypeName => "AttributedUnsignedLongType";

    protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The number goes through writer.ToXml so that its text form matches what reader.ToUInt64
        // parses back on read.
        writer.WriteText(writer.ToXml(valueField));
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        {
            // Every attribute is accepted regardless of name, so the attribute array holds all of
            // them.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    }

    protected override void ReadXmlText(IXmlReader reader, string text)
    {
        valueField = reader.ToUInt64(text);
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyAttrField);
    }
}
