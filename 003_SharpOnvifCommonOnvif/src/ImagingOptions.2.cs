/*
 * Describes the ranges and choices a device allows for each imaging setting, such as brightness,
 * exposure, focus and white balance, and maps them to and from ONVIF schema XML. Most settings are
 * nested XmlContract objects, read through ReadElementObject and written through WriteElement with
 * their declared schema type. IR cut filter modes are a repeated enum list. Elements and
 * attributes that match no known member are kept in Any and AnyAttr rather than rejected, and they
 * are written back after the known content. All three arrays are passed to Trim when reading ends.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class ImagingOptions : XmlContract
{
    private BacklightCompensationOptions backlightCompensationField;

    private FloatRange brightnessField;

    private FloatRange colorSaturationField;

    private FloatRange contrastField;

    private ExposureOptions exposureField;

    private FocusOptions focusField;

    /// <summary>
    /// Holds one entry per IrCutFilterModes element. The element name is plural, but each element
    /// carries a single mode.
    /// </summary>
    private IrCutFilterMode[] irCutFilterModesField;

    private FloatRange sharpnessField;

    private WideDynamicRangeOptions wideDynamicRangeField;

    private WhiteBalanceOptions whiteBalanceField;

    /// <summary>
    /// Receives every child element that ReadXmlElement does not match by both name and namespace.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public BacklightCompensationOptions BacklightCompensation
    {
        get
        {
            return backlightCompensationField;
        }
        set
        {
            backlightCompensationField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public FloatRange Brightness
    {
        get
        {
            return brightnessField;
        }
        set
        {
            brightnessField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public FloatRange ColorSaturation
    {
        get
        {
            return colorSaturationField;
        }
        set
        {
            colorSaturationField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public FloatRange Contrast
    {
        get
        {
            return contrastField;
        }
        set
        {
            contrastField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public ExposureOptions Exposure
    {
        get
        {
            return exposureField;
        }
        set
        {
            exposureField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public FocusOptions Focus
    {
        get
        {
            return focusField;
        }
        set
        {
            focusField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("IrCutFilterModes", Order = 6)]
    public IrCutFilterMode[] IrCutFilterModes
    {
        get
        {
            return irCutFilterModesField;
        }
        set
        {
            irCutFilterModesField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public FloatRange Sharpness
    {
        get
        {
            return sharpnessField;
        }
        set
        {
            sharpnessField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public WideDynamicRangeOptions WideDynamicRange
    {
        get
        {
            return wideDynamicRangeField;
        }
        set
        {
            wideDynamicRangeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
    public WhiteBalanceOptions WhiteBalance
    {
        get
        {
            return whiteBalanceField;
        }
        set
        {
            whiteBalanceField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 10)]
    public System.Xml.XmlElement[] Any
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

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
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

    /// <summary>
    /// XmlTypeName and XmlTypeNamespace return the same type name and namespace as the XmlType
    /// attribute on the class.
    /// </summary>
    protected override string XmlTypeName
    {
        get { return "ImagingOptions"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Elements are written in the Order of their properties, 0 to 9, with the Any elements
        // last as Order 10. Keep this sequence in step with the Order values when adding a member.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensationOptions");
        // Brightness, ColorSaturation, Contrast and Sharpness share FloatRange as their declared
        // type and differ only in element name.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Brightness", this.brightnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorSaturation", this.colorSaturationField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Contrast", this.contrastField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "ExposureOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusOptions");
        // For example, modes read from three IrCutFilterModes elements are written back as three
        // elements in array order, each holding its EnumXml text. A null array writes none.
        if (this.irCutFilterModesField != null) { for (int c_ = 0; c_ < this.irCutFilterModesField.Length; c_++) { var value = this.irCutFilterModesField[c_]; writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilterModes", EnumXml.ToXml(value)); } }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Sharpness", this.sharpnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRangeOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalanceOptions");
        // Unmatched elements are written after all the known ones, so an element that stood
        // between known elements in the input moves to the end on output.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is appended to anyAttrField whatever its name or namespace, and the
        // method always returns true.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // The switch selects the member by local name first and checks the namespace inside each
        // case.
        switch (reader.LocalName)
        {
            // A namespace mismatch breaks out of the switch instead of returning. For example, a
            // Brightness element in another namespace falls through to the Any collection below
            // rather than filling brightnessField.
            case "BacklightCompensation": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.backlightCompensationField = reader.ReadElementObject<BacklightCompensationOptions>(() => new BacklightCompensationOptions()); return true; } break;
            case "Brightness": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.brightnessField = reader.ReadElementObject<FloatRange>(() => new FloatRange()); return true; } break;
            case "ColorSaturation": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.colorSaturationField = reader.ReadElementObject<FloatRange>(() => new FloatRange()); return true; } break;
            case "Contrast": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.contrastField = reader.ReadElementObject<FloatRange>(() => new FloatRange()); return true; } break;
            case "Exposure": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.exposureField = reader.ReadElementObject<ExposureOptions>(() => new ExposureOptions()); return true; } break;
            case "Focus": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.focusField = reader.ReadElementObject<FocusOptions>(() => new FocusOptions()); return true; } break;
            // IrCutFilterModes repeats, so each parsed value is appended. Every other case
            // assigns, so a second element with the same name replaces the first.
            case "IrCutFilterModes": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref this.irCutFilterModesField, EnumXml.ParseIrCutFilterMode(reader.ReadElementText())); return true; } break;
            case "Sharpness": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.sharpnessField = reader.ReadElementObject<FloatRange>(() => new FloatRange()); return true; } break;
            case "WideDynamicRange": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.wideDynamicRangeField = reader.ReadElementObject<WideDynamicRangeOptions>(() => new WideDynamicRangeOptions()); return true; } break;
            case "WhiteBalance": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.whiteBalanceField = reader.ReadElementObject<WhiteBalanceOptions>(() => new WhiteBalanceOptions()); return true; } break;
        }
        // This line is reached for unknown names and for known names in a foreign namespace.
        // Because of this fallback the method always returns true and never leaves an element
        // unread.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims every array that ReadXmlAttribute and ReadXmlElement fill through Append: the
        // modes, the unmatched elements and the unmatched attributes.
        reader.Trim(ref this.irCutFilterModesField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
