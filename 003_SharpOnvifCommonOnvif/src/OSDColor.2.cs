/*
 * Describes an on-screen-display colour: a Color child element plus an optional integer
 * Transparent attribute whose presence is tracked by a separate Specified flag. Attributes other
 * than the unqualified Transparent are kept in AnyAttr. Unknown child elements are not stored, so
 * ReadXmlElement reports them as not taken.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDColor : XmlContract
{
    private Color colorField;

    private int transparentField;

    /// <summary>
    /// Gates output of Transparent. Since the int defaults to 0, this flag alone tells an absent
    /// attribute apart from one that was read as 0.
    /// </summary>
    private bool transparentFieldSpecified;

    private XmlAttribute[] anyAttrField;

    [XmlElement(Order=0)]
    public Color Color
    {
        get
        {
            return colorField;
        }
        set
        {
            colorField = value;
        }
    }

    [XmlAttribute]
    public int Transparent
    {
        get
        {
            return transparentField;
        }
        set
        {
            transparentField = value;
        }
    }

    [XmlIgnore]
    public bool TransparentSpecified
    {
        get
        {
            return transparentFieldSpecified;
        }
        set
        {
            transparentFieldSpecified = value;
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

    protected override string XmlTypeName => @"OSDColor";
    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
            // Setting Transparent alone writes nothing; TransparentSpecified must also be true.
            // Reading a Transparent attribute sets the flag automatically.
            if ((transparentFieldSpecified))
            {
                writer.WriteAttributeString(null, "Transparent",writer.ToXml(transparentField));
            }
            writer.WriteAnyAttributes(anyAttrField);
        }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Color",colorField, "http://www.onvif.org/ver10/schema", "Color");
        }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
            // Only the unqualified Transparent attribute is claimed here; a Transparent attribute
            // in any namespace goes to AnyAttr.
            if ((reader.LocalName == "Transparent") && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                // For Transparent="50" the field becomes 50 and the flag becomes true, so writing
                // this object again emits the attribute.
                transparentField = reader.ToInt32(reader.AttributeValue);
                transparentFieldSpecified = true;
                return true;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
            if ((reader.LocalName == "Color") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                colorField = reader.ReadElementObject<Color>(() => new Color());
                return true;
            }
            // With no Any array, other elements are left for the caller.
            return false;
        }
    protected override void EndXmlRead(IXmlReader reader)
    {
            reader.Trim(ref anyAttrField);
        }
}
