/*
 * Maps the ONVIF tt Exposure20 element to XML and back, with the same twelve children as Exposure,
 * but with Priority and all nine float settings optional. Each optional value has a Specified flag
 * beside it. WriteXmlContent emits an element only when its flag is true, and ReadXmlElement sets
 * the flag whenever it reads that element. Mode and Window have no flag and are written on every
 * call. Code that sets an optional value must also set its Specified property, or the value stays
 * in memory and is left out of the XML.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace = Namespaces.OnvifTt)]
public class Exposure20 : XmlContract
{
    private ExposureMode modeField;

    private ExposurePriority priorityField;

    /// <summary>
    /// Presence flag for Priority; it is false by default, so a new instance writes no Priority
    /// element.
    /// </summary>
    private bool priorityFieldSpecified;

    private Rectangle windowField;

    private float minExposureTimeField;

    /// <summary>
    /// Each float has its own flag, which tells a real 0 apart from an absent element:
    /// MinExposureTime 0 with the flag true writes the element, and with the flag false writes
    /// nothing.
    /// </summary>
    private bool minExposureTimeFieldSpecified;

    private float maxExposureTimeField;

    private bool maxExposureTimeFieldSpecified;

    private float minGainField;

    private bool minGainFieldSpecified;

    private float maxGainField;

    private bool maxGainFieldSpecified;

    private float minIrisField;

    private bool minIrisFieldSpecified;

    private float maxIrisField;

    private bool maxIrisFieldSpecified;

    private float exposureTimeField;

    private bool exposureTimeFieldSpecified;

    private float gainField;

    private bool gainFieldSpecified;

    private float irisField;

    private bool irisFieldSpecified;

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

    /// <summary>
    /// XmlIgnore keeps the flag itself out of the XML; WriteXmlContent checks it to decide whether
    /// Priority is emitted.
    /// </summary>
    [XmlIgnore]
    public bool PrioritySpecified
    {
        get => priorityFieldSpecified;
        set => priorityFieldSpecified = value;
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

    [XmlIgnore]
    public bool MinExposureTimeSpecified
    {
        get => minExposureTimeFieldSpecified;
        set => minExposureTimeFieldSpecified = value;
    }

    [XmlElement(Order = 4)]
    public float MaxExposureTime
    {
        get => maxExposureTimeField;
        set => maxExposureTimeField = value;
    }

    [XmlIgnore]
    public bool MaxExposureTimeSpecified
    {
        get => maxExposureTimeFieldSpecified;
        set => maxExposureTimeFieldSpecified = value;
    }

    [XmlElement(Order = 5)]
    public float MinGain
    {
        get => minGainField;
        set => minGainField = value;
    }

    [XmlIgnore]
    public bool MinGainSpecified
    {
        get => minGainFieldSpecified;
        set => minGainFieldSpecified = value;
    }

    [XmlElement(Order = 6)]
    public float MaxGain
    {
        get => maxGainField;
        set => maxGainField = value;
    }

    [XmlIgnore]
    public bool MaxGainSpecified
    {
        get => maxGainFieldSpecified;
        set => maxGainFieldSpecified = value;
    }

    [XmlElement(Order = 7)]
    public float MinIris
    {
        get => minIrisField;
        set => minIrisField = value;
    }

    [XmlIgnore]
    public bool MinIrisSpecified
    {
        get => minIrisFieldSpecified;
        set => minIrisFieldSpecified = value;
    }

    [XmlElement(Order = 8)]
    public float MaxIris
    {
        get => maxIrisField;
        set => maxIrisField = value;
    }

    [XmlIgnore]
    public bool MaxIrisSpecified
    {
        get => maxIrisFieldSpecified;
        set => maxIrisFieldSpecified = value;
    }

    [XmlElement(Order = 9)]
    public float ExposureTime
    {
        get => exposureTimeField;
        set => exposureTimeField = value;
    }

    [XmlIgnore]
    public bool ExposureTimeSpecified
    {
        get => exposureTimeFieldSpecified;
        set => exposureTimeFieldSpecified = value;
    }

    [XmlElement(Order = 10)]
    public float Gain
    {
        get => gainField;
        set => gainField = value;
    }

    [XmlIgnore]
    public bool GainSpecified
    {
        get => gainFieldSpecified;
        set => gainFieldSpecified = value;
    }

    [XmlElement(Order = 11)]
    public float Iris
    {
        get => irisField;
        set => irisField = value;
    }

    [XmlIgnore]
    public bool IrisSpecified
    {
        get => irisFieldSpecified;
        set => irisFieldSpecified = value;
    }

    protected override string XmlTypeName => "Exposure20";

    protected override string XmlTypeNamespace => Namespaces.OnvifTt;

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Mode has no flag and is always written, even when it holds the enum default.
        writer.WriteElementString(Namespaces.OnvifTt, "Mode", EnumXml.ToXml(modeField));
        // The checks follow the Order sequence, so an omitted element leaves no gap and the
        // remaining elements keep their relative order.
        if (priorityFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "Priority", EnumXml.ToXml(priorityField));
        }

        // Window has no flag and is passed on every call, with the tt Rectangle type name.
        writer.WriteElement(Namespaces.OnvifTt, "Window", windowField, Namespaces.OnvifTt, "Rectangle");
        if (minExposureTimeFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "MinExposureTime", writer.ToXml(minExposureTimeField));
        }

        if (maxExposureTimeFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "MaxExposureTime", writer.ToXml(maxExposureTimeField));
        }

        if (minGainFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "MinGain", writer.ToXml(minGainField));
        }

        if (maxGainFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "MaxGain", writer.ToXml(maxGainField));
        }

        if (minIrisFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "MinIris", writer.ToXml(minIrisField));
        }

        if (maxIrisFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "MaxIris", writer.ToXml(maxIrisField));
        }

        if (exposureTimeFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "ExposureTime", writer.ToXml(exposureTimeField));
        }

        // Example: with Gain = 5 but GainSpecified false, and ExposureTime = 10 with its flag
        // true, only the ExposureTime element is written, not Gain.
        if (gainFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "Gain", writer.ToXml(gainField));
        }

        if (irisFieldSpecified)
        {
            writer.WriteElementString(Namespaces.OnvifTt, "Iris", writer.ToXml(irisField));
        }
    }

    /// <summary>
    /// Each accepted optional element stores its value and sets its flag, so a parsed instance
    /// writes back exactly the optional elements it read. Flags are only ever set to true here and
    /// never cleared, so a reused instance keeps flags from an earlier read.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    // Mode is stored without a flag, because it is written unconditionally.
                    modeField = EnumXml.ParseExposureMode(reader.ReadElementText());
                    return true;
                }

                break;
            case "Priority":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    priorityField = EnumXml.ParseExposurePriority(reader.ReadElementText());
                    // The flag is set only after the text has been parsed, so it turns true only
                    // once the value has actually been converted.
                    priorityFieldSpecified = true;
                    return true;
                }

                break;
            case "Window":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    windowField = reader.ReadElementObject(() => new Rectangle());
                    return true;
                }

                break;
            case "MinExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minExposureTimeField = reader.ToSingle(reader.ReadElementText());
                    // Same pattern for every float: convert with ToSingle, store the value, then
                    // mark it present.
                    minExposureTimeFieldSpecified = true;
                    return true;
                }

                break;
            case "MaxExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxExposureTimeField = reader.ToSingle(reader.ReadElementText());
                    maxExposureTimeFieldSpecified = true;
                    return true;
                }

                break;
            case "MinGain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minGainField = reader.ToSingle(reader.ReadElementText());
                    minGainFieldSpecified = true;
                    return true;
                }

                break;
            case "MaxGain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxGainField = reader.ToSingle(reader.ReadElementText());
                    maxGainFieldSpecified = true;
                    return true;
                }

                break;
            case "MinIris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    minIrisField = reader.ToSingle(reader.ReadElementText());
                    minIrisFieldSpecified = true;
                    return true;
                }

                break;
            case "MaxIris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    maxIrisField = reader.ToSingle(reader.ReadElementText());
                    maxIrisFieldSpecified = true;
                    return true;
                }

                break;
            case "ExposureTime":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    exposureTimeField = reader.ToSingle(reader.ReadElementText());
                    exposureTimeFieldSpecified = true;
                    return true;
                }

                break;
            case "Gain":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    gainField = reader.ToSingle(reader.ReadElementText());
                    gainFieldSpecified = true;
                    return true;
                }

                break;
            case "Iris":
                if (reader.NamespaceUri == Namespaces.OnvifTt)
                {
                    irisField = reader.ToSingle(reader.ReadElementText());
                    irisFieldSpecified = true;
                    return true;
                }

                break;
        }

        // Unknown names, and known names outside the tt namespace, are not stored; false is
        // returned for them.
        return false;
    }
}
