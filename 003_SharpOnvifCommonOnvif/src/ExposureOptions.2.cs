/*
 * Maps the ONVIF tt ExposureOptions element to and from XML: the modes and priorities on offer,
 * plus a FloatRange for each exposure setting. Mode and Priority may repeat, so they are held in
 * arrays. ReadXmlElement grows each array by one item per element, and EndXmlRead trims the arrays
 * once reading ends. Each of the other nine children fills a single FloatRange object.
 * WriteXmlContent emits the repeated elements first and then the ranges, in the sequence given by
 * the Order attributes.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace = Namespaces.OnvifTt)]
public class ExposureOptions : XmlContract
{
    /// <summary>
    /// Stays null until the first Mode element is read or the array is set; a null array and an
    /// empty one both produce no Mode elements.
    /// </summary>
    private ExposureMode[] modeField;

    private ExposurePriority[] priorityField;

    private FloatRange minExposureTimeField;

    private FloatRange maxExposureTimeField;

    private FloatRange minGainField;

    private FloatRange maxGainField;

    private FloatRange minIrisField;

    private FloatRange maxIrisField;

    private FloatRange exposureTimeField;

    private FloatRange gainField;

    private FloatRange irisField;

    /// <summary>
    /// Naming the element on an array property makes each item its own Mode element instead of a
    /// wrapper element holding them all.
    /// </summary>
    [XmlElement("Mode", Order = 0)]
    public ExposureMode[] Mode
    {
        get => modeField;
        set => modeField = value;
    }

    [XmlElement("Priority", Order = 1)]
    public ExposurePriority[] Priority
    {
        get => priorityField;
        set => priorityField = value;
    }

    [XmlElement(Order = 2)]
    public FloatRange MinExposureTime
    {
        get => minExposureTimeField;
        set => minExposureTimeField = value;
    }

    [XmlElement(Order = 3)]
    public FloatRange MaxExposureTime
    {
        get => maxExposureTimeField;
        set => maxExposureTimeField = value;
    }

    [XmlElement(Order = 4)]
    public FloatRange MinGain
    {
        get => minGainField;
        set => minGainField = value;
    }

    [XmlElement(Order = 5)]
    public FloatRange MaxGain
    {
        get => maxGainField;
        set => maxGainField = value;
    }

    [XmlElement(Order = 6)]
    public FloatRange MinIris
    {
        get => minIrisField;
        set => minIrisField = value;
    }

    [XmlElement(Order = 7)]
    public FloatRange MaxIris
    {
        get => maxIrisField;
        set => maxIrisField = value;
    }

    [XmlElement(Order = 8)]
    public FloatRange ExposureTime
    {
        get => exposureTimeField;
        set => exposureTimeField = value;
    }

    [XmlElement(Order = 9)]
    public FloatRange Gain
    {
        get => gainField;
        set => gainField = value;
    }

    [XmlElement(Order = 10)]
    public FloatRange Iris
    {
        get => irisField;
        set => irisField = value;
    }

    protected override string XmlTypeName => "ExposureOptions";

    protected override string XmlTypeNamespace => Namespaces.OnvifTt;

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The null check is needed because the array stays null when no Mode was read; a two-item
        // array produces two Mode elements in array order.
        if (modeField != null)
        {
            for (var index = 0; index < modeField.Length; index++)
            {
                var item = modeField[index];
                writer.WriteElementString(Namespaces.OnvifTt, "Mode", EnumXml.ToXml(item));
            }
        }

        // Priority items are written the same way, after all Mode elements, which keeps the Order
        // sequence.
        if (priorityField != null)
        {
            for (var index = 0; index < priorityField.Length; index++)
            {
                var item = priorityField[index];
                writer.WriteElementString(Namespaces.OnvifTt, "Priority", EnumXml.ToXml(item));
            }
        }

        // Each range is passed whole to WriteElement with the tt FloatRange type name.
        writer.WriteElement(Namespaces.OnvifTt, "MinExposureTime", minExposureTimeField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "MaxExposureTime", maxExposureTimeField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "MinGain", minGainField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "MaxGain", maxGainField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "MinIris", minIrisField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "MaxIris", maxIrisField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "ExposureTime", exposureTimeField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "Gain", gainField, Namespaces.OnvifTt, "FloatRange");
        writer.WriteElement(Namespaces.OnvifTt, "Iris", irisField, Namespaces.OnvifTt, "FloatRange");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // Append adds one parsed value per Mode element, so three Mode children give a
                    // three-item array in document order.
                    reader.Append(ref modeField, EnumXml.ParseExposureMode(reader.ReadElementText()));
                    return true;
                }

                break;
            case "Priority":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // Priority accumulates the same way as Mode, one item per element.
                    reader.Append(ref priorityField, EnumXml.ParseExposurePriority(reader.ReadElementText()));
                    return true;
                }

                break;
            case "MinExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // A single object, so a repeated MinExposureTime element replaces the earlier
                    // range instead of adding to it.
                    minExposureTimeField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "MaxExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxExposureTimeField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "MinGain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "MaxGain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "MinIris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minIrisField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "MaxIris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxIrisField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "ExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    exposureTimeField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "Gain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    gainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
            case "Iris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    irisField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                }

                break;
        }

        // Unknown names, and known names in another namespace, are not stored here; false is
        // returned for them.
        return false;
    }

    /// <summary>
    /// Only the two arrays filled through Append are trimmed; the FloatRange fields are assigned
    /// whole.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref modeField);
        reader.Trim(ref priorityField);
    }
}
