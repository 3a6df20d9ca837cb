/*
 * Holds the human-face part of an analytics description and maps it to and from XML in the
 * humanface namespace through the XmlContract hooks. Seven members are plain strings, Temperature
 * is an optional float guarded by a Specified flag, Age uses the shared IntRange type from the
 * ver10 schema, and the rest are nested contract objects read through ReadElementObject.
 * WriteXmlContent emits the children in their Order sequence with unknown elements last.
 * ReadXmlElement accepts children in any order and routes anything it does not recognise,
 * including a known name in a foreign namespace, into Any. All attributes are kept in AnyAttr.
 */
using System;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// The XmlType and Order attributes describe the layout for System.Xml serialization only; the
/// hand-written read and write methods encode the same layout themselves and must be kept in step
/// with these attributes.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanface")]
public class HumanFace : XmlContract
{
    private IntRange ageField;
    /// <summary>
    /// Strings are stored exactly as read; no set of allowed values is checked here.
    /// </summary>
    private string genderField;
    /// <summary>
    /// Holds the value only. Whether it is written depends on temperatureFieldSpecified, because a
    /// float has no null to mark that it is absent.
    /// </summary>
    private float temperatureField;
    /// <summary>
    /// Set to true when a Temperature element is read. Callers who assign Temperature must also set
    /// it, or the value is not written.
    /// </summary>
    private bool temperatureFieldSpecified;
    private string complexionField;
    private string facialShapeField;
    private Hair hairField;
    private Eyebrow eyebrowField;
    private Eye eyeField;
    private string earField;
    private Nose noseField;
    private FacialHair facialHairField;
    private string lipField;
    private string chinField;
    private string expressionField;
    private PoseAngle poseAngleField;
    private Accessory accessoryField;
    private AdditionalFeatures additionalFeaturesField;
    /// <summary>
    /// Unrecognised child elements, appended by the default case of ReadXmlElement and written
    /// after AdditionalFeatures.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    /// <summary>
    /// All attributes of the element; none are mapped to named members.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order = 0)]
    public IntRange Age
    {
        get
        {
            return ageField;
        }
        set
        {
            ageField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public string Gender
    {
        get
        {
            return genderField;
        }
        set
        {
            genderField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 2)]
    public float Temperature
    {
        get
        {
            return temperatureField;
        }
        set
        {
            temperatureField = value;
        }
    }

    /// <summary>
    /// Marked XmlIgnore so the flag never appears as an element; it follows the usual XmlSerializer
    /// pattern of a Specified companion for an optional value type.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore()]
    public bool TemperatureSpecified
    {
        get
        {
            return temperatureFieldSpecified;
        }
        set
        {
            temperatureFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 3)]
    public string Complexion
    {
        get
        {
            return complexionField;
        }
        set
        {
            complexionField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 4)]
    public string FacialShape
    {
        get
        {
            return facialShapeField;
        }
        set
        {
            facialShapeField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 5)]
    public Hair Hair
    {
        get
        {
            return hairField;
        }
        set
        {
            hairField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 6)]
    public Eyebrow Eyebrow
    {
        get
        {
            return eyebrowField;
        }
        set
        {
            eyebrowField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 7)]
    public Eye Eye
    {
        get
        {
            return eyeField;
        }
        set
        {
            eyeField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 8)]
    public string Ear
    {
        get
        {
            return earField;
        }
        set
        {
            earField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 9)]
    public Nose Nose
    {
        get
        {
            return noseField;
        }
        set
        {
            noseField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 10)]
    public FacialHair FacialHair
    {
        get
        {
            return facialHairField;
        }
        set
        {
            facialHairField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 11)]
    public string Lip
    {
        get
        {
            return lipField;
        }
        set
        {
            lipField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 12)]
    public string Chin
    {
        get
        {
            return chinField;
        }
        set
        {
            chinField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 13)]
    public string Expression
    {
        get
        {
            return expressionField;
        }
        set
        {
            expressionField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 14)]
    public PoseAngle PoseAngle
    {
        get
        {
            return poseAngleField;
        }
        set
        {
            poseAngleField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 15)]
    public Accessory Accessory
    {
        get
        {
            return accessoryField;
        }
        set
        {
            accessoryField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 16)]
    public AdditionalFeatures AdditionalFeatures
    {
        get
        {
            return additionalFeaturesField;
        }
        set
        {
            additionalFeaturesField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElement(Order = 17)]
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

    [System.Xml.Serialization.XmlAnyAttribute()]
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
    /// Type name and namespace that this contract reports to the XmlContract base.
    /// </summary>
    protected override string XmlTypeName => "HumanFace";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanface";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Age is placed in the humanface namespace but typed as IntRange from the ver10 schema
        // namespace. It is the only child here whose type comes from another namespace.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Age", ageField, "http://www.onvif.org/ver10/schema", "IntRange");
        // String members go through WriteElementString with the raw field value, while nested
        // objects go through WriteElement together with their type name.
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Gender", genderField);
        // Worked case: Temperature = 36.5f with TemperatureSpecified left false writes no
        // Temperature element at all. With the flag true, the value is formatted by writer.ToXml
        // before it is written.
        if (temperatureFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Temperature", writer.ToXml(temperatureField));
        }

        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Complexion", complexionField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "FacialShape", facialShapeField);
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Hair", hairField, "http://www.onvif.org/ver20/analytics/humanface", "Hair");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Eyebrow", eyebrowField, "http://www.onvif.org/ver20/analytics/humanface", "Eyebrow");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Eye", eyeField, "http://www.onvif.org/ver20/analytics/humanface", "Eye");
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Ear", earField);
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Nose", noseField, "http://www.onvif.org/ver20/analytics/humanface", "Nose");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "FacialHair", facialHairField, "http://www.onvif.org/ver20/analytics/humanface", "FacialHair");
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Lip", lipField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Chin", chinField);
        writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Expression", expressionField);
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "PoseAngle", poseAngleField, "http://www.onvif.org/ver20/analytics/humanface", "PoseAngle");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Accessory", accessoryField, "http://www.onvif.org/ver20/analytics/humanface", "Accessory");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "AdditionalFeatures", additionalFeaturesField, "http://www.onvif.org/ver20/analytics/humanface", "AdditionalFeatures");
        // Preserved unknown elements go last, after all seventeen named children, matching Order
        // 17.
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is appended to AnyAttr, so this always reports the attribute as handled.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Each case requires both the local name and the humanface namespace. Every case returns
        // true, including default, so no child element is reported as unhandled. Children may
        // arrive in any order, and a repeated single-valued element replaces the earlier value.
        switch (reader.LocalName)
        {
            case "Age" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                // Nested objects are created through the factory passed to ReadElementObject, and
                // the returned object replaces any previous value.
                ageField = reader.ReadElementObject(() => new IntRange());
                return true;
            case "Gender" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                // Text members take the element text unchanged through ReadElementText.
                genderField = reader.ReadElementText();
                return true;
            case "Temperature" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                // The flag is set here so that a read followed by a write emits Temperature again;
                // without it the value would be read but left out on write.
                temperatureField = reader.ToSingle(reader.ReadElementText());
                temperatureFieldSpecified = true;
                return true;
            case "Complexion" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                complexionField = reader.ReadElementText();
                return true;
            case "FacialShape" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                facialShapeField = reader.ReadElementText();
                return true;
            case "Hair" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                hairField = reader.ReadElementObject(() => new Hair());
                return true;
            case "Eyebrow" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                eyebrowField = reader.ReadElementObject(() => new Eyebrow());
                return true;
            case "Eye" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                eyeField = reader.ReadElementObject(() => new Eye());
                return true;
            case "Ear" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                earField = reader.ReadElementText();
                return true;
            case "Nose" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                noseField = reader.ReadElementObject(() => new Nose());
                return true;
            case "FacialHair" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                facialHairField = reader.ReadElementObject(() => new FacialHair());
                return true;
            case "Lip" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                lipField = reader.ReadElementText();
                return true;
            case "Chin" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                chinField = reader.ReadElementText();
                return true;
            case "Expression" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                expressionField = reader.ReadElementText();
                return true;
            case "PoseAngle" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                poseAngleField = reader.ReadElementObject(() => new PoseAngle());
                return true;
            case "Accessory" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                accessoryField = reader.ReadElementObject(() => new Accessory());
                return true;
            case "AdditionalFeatures" when reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface":
                additionalFeaturesField = reader.ReadElementObject(() => new AdditionalFeatures());
                return true;
            default:
                // Anything unmatched, such as an Age element in the ver10 schema namespace, is
                // stored whole in Any rather than discarded.
                reader.Append(ref anyField, reader.ReadAnyElement());
                return true;
        }
    }

    /// <summary>
    /// Passes both arrays grown through Append to reader.Trim once reading is over.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
