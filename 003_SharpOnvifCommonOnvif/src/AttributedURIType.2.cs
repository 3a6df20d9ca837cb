/*
 * Holds a URI string as element text, together with any number of arbitrary attributes, in the
 * WS-Addressing namespace. On write, the attributes are emitted first and then the text. On read,
 * every attribute is collected into the attribute array, the text becomes the value, and the array
 * is passed to reader.Trim once reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
public class AttributedURIType : XmlContract
{
    private string valueField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlText(DataType = "anyURI")]
    public string Value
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

    protected override string XmlTypeName => "AttributedURIType";

    protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteText(valueField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        {
            // Every attribute is accepted without checking its name or namespace, and returning
            // true marks it as consumed.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    }

    protected override void ReadXmlText(IXmlReader reader, string text)
    {
        // The text is stored exactly as read; no URI check happens here.
        valueField = text;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyAttrField);
    }
}
