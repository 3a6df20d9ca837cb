/*
 * Lists the colour choices an on-screen display supports in the ONVIF schema: a ColorOptions
 * child, an IntRange for Transparent, and an optional extension block. Each child is written
 * through WriteElement along with its schema type name. Each is read back by constructing a new
 * object that parses its own subtree. All attributes are kept in AnyAttr, while children other
 * than the three known ones are not stored and come back as not taken.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDColorOptions : XmlContract
{
    private ColorOptions colorField;

    /// <summary>
    /// Unlike the colour type, where Transparent is a single int attribute, here Transparent is an
    /// element holding a range.
    /// </summary>
    private IntRange transparentField;

    private OSDColorOptionsExtension extensionField;

    private XmlAttribute[] anyAttrField;

    [XmlElement(Order=0)]
    public ColorOptions Color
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

    [XmlElement(Order=1)]
    public IntRange Transparent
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

    [XmlElement(Order=2)]
    public OSDColorOptionsExtension Extension
    {
        get
        {
            return extensionField;
        }
        set
        {
            extensionField = value;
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

    protected override string XmlTypeName => @"OSDColorOptions";

    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
            writer.WriteAnyAttributes(anyAttrField);
        }
    /// <summary>
    /// The call order matches the Order values on the properties. The last two arguments pass each
    /// child's schema type namespace and name to the writer.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Color",colorField, "http://www.onvif.org/ver10/schema", "ColorOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transparent",transparentField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension",extensionField, "http://www.onvif.org/ver10/schema", "OSDColorOptionsExtension");
        }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
            // The local name selects the case. A known name in another namespace breaks out and
            // ends at return false, like an unknown name.
            switch (reader.LocalName) {
            case "Color":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The factory lambda gives ReadElementObject a new ColorOptions to fill. A
                    // second Color element replaces the first rather than merging with it.
                    colorField = reader.ReadElementObject<ColorOptions>(() => new ColorOptions());
                    return true;
                }
                break;
            case "Transparent":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    transparentField = reader.ReadElementObject<IntRange>(() => new IntRange());
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    extensionField = reader.ReadElementObject<OSDColorOptionsExtension>(() => new OSDColorOptionsExtension());
                    return true;
                }
                break;
            }
            return false;
        }
    /// <summary>
    /// Only AnyAttr needs finishing, since elements have no wildcard array here.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
            reader.Trim(ref anyAttrField);
        }
}
