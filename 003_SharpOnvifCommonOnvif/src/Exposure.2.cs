/*
 * Maps the ONVIF tt Exposure element, a set of exposure settings, to and from XML. WriteXmlContent
 * emits all twelve children in the fixed sequence given by the Order attributes. ReadXmlElement is
 * called once per child and matches on local name and then on namespace. Enums are converted
 * through EnumXml and floats through the reader's and writer's own conversions. No field records
 * whether its element was present, so every enum and float is written on each call.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace = Namespaces.OnvifTt)]
public class Exposure : XmlContract
{
    /// <summary>
    /// Enum value fields, so a new instance holds the enum's default until Mode or Priority is read
    /// or set.
    /// </summary>
    private ExposureMode modeField;

    private ExposurePriority priorityField;

    private Rectangle windowField;

    /// <summary>
    /// The float fields default to 0 and have no presence flag, so an element missing from the
    /// input reads back as 0 and is later written out as 0.
    /// </summary>
    private float minExposureTimeField;

    private float maxExposureTimeField;

    private float minGainField;

    private float maxGainField;

    private float minIrisField;

    private float maxIrisField;

    private float exposureTimeField;

    private float gainField;

    private float irisField;

    [XmlElement(Order = 0)]
    public ExposureMode Mode
    {
        get => modeField;
        set => modeField = value;
    }

    [XmlElement(Order = 1)]
    public ExposurePriority Priority
    {
        get => priorityField;
        set => priorityField = value;
    }

    [XmlElement(Order = 2)]
    public Rectangle Window
    {
        get => windowField;
        set => windowField = value;
    }

    [XmlElement(Order = 3)]
    public float MinExposureTime
    {
        get => minExposureTimeField;
        set => minExposureTimeField = value;
    }

    [XmlElement(Order = 4)]
    public float MaxExposureTime
    {
        get => maxExposureTimeField;
        set => maxExposureTimeField = value;
    }

    [XmlElement(Order = 5)]
    public float MinGain
    {
        get => minGainField;
        set => minGainField = value;
    }

    [XmlElement(Order = 6)]
    public float MaxGain
    {
        get => maxGainField;
        set => maxGainField = value;
    }

    [XmlElement(Order = 7)]
    public float MinIris
    {
        get => minIrisField;
        set => minIrisField = value;
    }

    [XmlElement(Order = 8)]
    public float MaxIris
    {
        get => maxIrisField;
        set => maxIrisField = value;
    }

    [XmlElement(Order = 9)]
    public float ExposureTime
    {
        get => exposureTimeField;
        set => exposureTimeField = value;
    }

    [XmlElement(Order = 10)]
    public float Gain
    {
        get => gainField;
        set => gainField = value;
    }

    [XmlElement(Order = 11)]
    public float Iris
    {
        get => irisField;
        set => irisField = value;
    }

    protected override string XmlTypeName => "Exposure";

    protected override string XmlTypeNamespace => Namespaces.OnvifTt;

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Mode and Priority are written without any check, so the default enum value is emitted
        // when neither was read or set.
        writer.WriteElementString(Namespaces.OnvifTt, "Mode", EnumXml.ToXml(modeField));
        writer.WriteElementString(Namespaces.OnvifTt, "Priority", EnumXml.ToXml(priorityField));
        // Window is passed whole, with the tt Rectangle type name, unlike the plain text elements
        // around it.
        writer.WriteElement(Namespaces.OnvifTt, "Window", windowField, Namespaces.OnvifTt, "Rectangle");
        // The writer turns the float into text, which pairs with reader.ToSingle on the read side;
        // a MinExposureTime left at 0 still produces a MinExposureTime element.
        writer.WriteElementString(Namespaces.OnvifTt, "MinExposureTime", writer.ToXml(minExposureTimeField));
        writer.WriteElementString(Namespaces.OnvifTt, "MaxExposureTime", writer.ToXml(maxExposureTimeField));
        writer.WriteElementString(Namespaces.OnvifTt, "MinGain", writer.ToXml(minGainField));
        writer.WriteElementString(Namespaces.OnvifTt, "MaxGain", writer.ToXml(maxGainField));
        writer.WriteElementString(Namespaces.OnvifTt, "MinIris", writer.ToXml(minIrisField));
        writer.WriteElementString(Namespaces.OnvifTt, "MaxIris", writer.ToXml(maxIrisField));
        writer.WriteElementString(Namespaces.OnvifTt, "ExposureTime", writer.ToXml(exposureTimeField));
        writer.WriteElementString(Namespaces.OnvifTt, "Gain", writer.ToXml(gainField));
        writer.WriteElementString(Namespaces.OnvifTt, "Iris", writer.ToXml(irisField));
    }

    /// <summary>
    /// Returns true once it has consumed a known element; a known name in another namespace breaks
    /// out of the switch and reaches the final return false, just like an unknown name.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // ReadElementText consumes the element and EnumXml.ParseExposureMode turns its
                    // text into the enum.
                    modeField = EnumXml.ParseExposureMode(reader.ReadElementText());
                    return true;
                }

                break;
            case "Priority":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    priorityField = EnumXml.ParseExposurePriority(reader.ReadElementText());
                    return true;
                }

                break;
            case "Window":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // The factory lets ReadElementObject create the Rectangle and fill it from the
                    // nested XML.
                    windowField = reader.ReadElementObject(() => new Rectangle());
                    return true;
                }

                break;
            case "MinExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // Each case assigns instead of appending, so a repeated element of the same
                    // name overwrites the earlier value.
                    minExposureTimeField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "MaxExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxExposureTimeField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "MinGain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "MaxGain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "MinIris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minIrisField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "MaxIris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxIrisField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "ExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    exposureTimeField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "Gain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    gainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
            case "Iris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    irisField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
        }

        // There is no Any array here, so unrecognised children are not stored by this class and
        // the caller receives false for them.
        return false;
    }
}
