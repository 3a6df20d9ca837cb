/*
 * Acts as an extension slot of the OSD configuration in the ONVIF schema and has no fixed members.
 * Whatever elements and attributes appear are gathered into Any and AnyAttr and written back
 * unchanged, with elements in the order they were appended.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDConfigurationExtension : XmlContract
{
    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    [XmlAnyElement(Order=0)]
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

    protected override string XmlTypeName => @"OSDConfigurationExtension";

    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
            writer.WriteAnyAttributes(anyAttrField);
        }
    /// <summary>
    /// Only wildcard content is emitted, since this type defines no named children.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
            writer.WriteAny(anyField);
        }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    /// <summary>
    /// Never returns false: every child, whatever its name or namespace, is appended to Any.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
    /// <summary>
    /// Called once reading has ended, after every Append, to finish both wildcard arrays together.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
}
