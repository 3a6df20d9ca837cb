/*
 * Describes one on-screen-display setup in the ONVIF schema, layered on DeviceEntity: the video
 * source configuration it attaches to, its OSD type and position, and optional text, image and
 * extension parts. Every read and write hook also calls the DeviceEntity base. Base attributes and
 * content are written first, and the base gets first claim on attributes before anything falls
 * into AnyAttr. For elements the order is reversed: the six OSD children are matched first, and
 * only unmatched names are passed to the base. There is no element wildcard, so children neither
 * level recognises are reported as not taken.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDConfiguration : DeviceEntity
{
    /// <summary>
    /// Held as an OSDReference object, not a plain string, so it is written with WriteElement like
    /// the other nested parts.
    /// </summary>
    private OSDReference videoSourceConfigurationTokenField;

    /// <summary>
    /// Because this is an enum, Type is always written, turned into schema text by EnumXml. An
    /// object never given a Type writes whatever EnumXml produces for the enum's default value.
    /// </summary>
    private OSDType typeField;

    private OSDPosConfiguration positionField;

    private OSDTextConfiguration textStringField;

    private OSDImgConfiguration imageField;

    private OSDConfigurationExtension extensionField;

    private XmlAttribute[] anyAttrField;

    [XmlElement(Order=0)]
    public OSDReference VideoSourceConfigurationToken
    {
        get
        {
            return videoSourceConfigurationTokenField;
        }
        set
        {
            videoSourceConfigurationTokenField = value;
        }
    }

    [XmlElement(Order=1)]
    public OSDType Type
    {
        get
        {
            return typeField;
        }
        set
        {
            typeField = value;
        }
    }

    [XmlElement(Order=2)]
    public OSDPosConfiguration Position
    {
        get
        {
            return positionField;
        }
        set
        {
            positionField = value;
        }
    }

    [XmlElement(Order=3)]
    public OSDTextConfiguration TextString
    {
        get
        {
            return textStringField;
        }
        set
        {
            textStringField = value;
        }
    }

    [XmlElement(Order=4)]
    public OSDImgConfiguration Image
    {
        get
        {
            return imageField;
        }
        set
        {
            imageField = value;
        }
    }

    [XmlElement(Order=5)]
    public OSDConfigurationExtension Extension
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

    protected override string XmlTypeName => @"OSDConfiguration";

    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
            // Base attributes are written first, so the DeviceEntity attributes come before any
            // wildcard attributes in the output.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
            // Base content is written before the OSD children, which places any inherited elements
            // ahead of VideoSourceConfigurationToken.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoSourceConfigurationToken", videoSourceConfigurationTokenField, "http://www.onvif.org/ver10/schema", "OSDReference");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type",EnumXml.ToXml(typeField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Position",positionField, "http://www.onvif.org/ver10/schema", "OSDPosConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TextString",textStringField, "http://www.onvif.org/ver10/schema", "OSDTextConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Image",imageField, "http://www.onvif.org/ver10/schema", "OSDImgConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension",extensionField, "http://www.onvif.org/ver10/schema", "OSDConfigurationExtension");
        }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
            // The base gets first pick. Only an attribute it rejects is stored in AnyAttr, so
            // attributes the base claims are not duplicated there.
            if (base.ReadXmlAttribute(reader))
                return true;
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
            switch (reader.LocalName) {
            case "VideoSourceConfigurationToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // Each object-valued child is built from a new instance supplied by the
                    // factory lambda. A repeated element replaces the earlier value.
                    videoSourceConfigurationTokenField = reader.ReadElementObject<OSDReference>(() => new OSDReference());
                    return true;
                }
                break;
            case "Type":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    typeField = EnumXml.ParseOSDType(reader.ReadElementText());
                    return true;
                }
                break;
            case "Position":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    positionField = reader.ReadElementObject<OSDPosConfiguration>(() => new OSDPosConfiguration());
                    return true;
                }
                break;
            case "TextString":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    textStringField = reader.ReadElementObject<OSDTextConfiguration>(() => new OSDTextConfiguration());
                    return true;
                }
                break;
            case "Image":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    imageField = reader.ReadElementObject<OSDImgConfiguration>(() => new OSDImgConfiguration());
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    extensionField = reader.ReadElementObject<OSDConfigurationExtension>(() => new OSDConfigurationExtension());
                    return true;
                }
                break;
            }
            // Reached for unknown names and for known names in the wrong namespace. The base may
            // still claim these; otherwise false is returned.
            if (base.ReadXmlElement(reader))
                return true;
            return false;
        }
    protected override void EndXmlRead(IXmlReader reader)
    {
            // The base finishes its own state first, then the wildcard attribute array is
            // finished.
            base.EndXmlRead(reader);
            reader.Trim(ref anyAttrField);
        }
}
