/*
 * Maps one set of imaging settings to and from XML in the ONVIF schema namespace by overriding the
 * XmlContract hooks for writing attributes and content, reading one attribute or element at a
 * time, and finishing a read. The four float settings and the IR cut filter enum each pair a value
 * with a Specified flag. The flag decides whether the element is written and is set when the
 * element is read. The contract-typed children have no flag. Attributes from any namespace collect
 * in one XmlAttribute array that reading appends to and EndXmlRead trims. A separate static
 * XmlMember table, built lazily, describes the same members by name, kind, order, default
 * factories and accessor delegates.
 */
namespace SharpOnvifCommon.Onvif;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ImagingSettings20 : SharpOnvifCommon.Xml.XmlContract
{
    private BacklightCompensation20 backlightCompensationField;
    /// <summary>
    /// Each value field and its Specified flag are set independently. Setting Brightness through
    /// its property leaves BrightnessSpecified false, so WriteXmlContent skips the element until
    /// the flag is also set to true.
    /// </summary>
    private float brightnessField;
    private bool brightnessFieldSpecified;
    private float colorSaturationField;
    private bool colorSaturationFieldSpecified;
    private float contrastField;
    private bool contrastFieldSpecified;
    private Exposure20 exposureField;
    private FocusConfiguration20 focusField;
    /// <summary>
    /// This field is not written while irCutFilterFieldSpecified is false, whatever value it holds.
    /// </summary>
    private IrCutFilterMode irCutFilterField;
    private bool irCutFilterFieldSpecified;
    private float sharpnessField;
    private bool sharpnessFieldSpecified;
    private WideDynamicRange20 wideDynamicRangeField;
    private WhiteBalance20 whiteBalanceField;
    private ImagingSettingsExtension20 extensionField;
    /// <summary>
    /// Stays null until ReadXmlAttribute appends to it or a caller assigns it. WriteXmlAttributes
    /// writes it back as the element's extra attributes.
    /// </summary>
    private global::System.Xml.XmlAttribute[] anyAttrField;
    
    /// <summary>
    /// Order values 0 to 10 on these properties give the element sequence. WriteXmlContent and
    /// BuildXmlMembers each repeat that sequence by hand, so changing one without the others lets
    /// them disagree.
    /// </summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public BacklightCompensation20 BacklightCompensation 
    {
        get => backlightCompensationField;
        set => backlightCompensationField = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public float Brightness 
    {
        get => brightnessField;
        set => brightnessField = value;
    }
    
    /// <summary>
    /// XmlIgnore keeps this flag out of the XML itself. It only decides whether WriteXmlContent
    /// emits Brightness.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BrightnessSpecified 
    {
        get => brightnessFieldSpecified;
        set => brightnessFieldSpecified = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public float ColorSaturation 
    {
        get => colorSaturationField;
        set => colorSaturationField = value;
    }
    
    [global::System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ColorSaturationSpecified 
    {
        get => colorSaturationFieldSpecified;
        set => colorSaturationFieldSpecified = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public float Contrast 
    {
        get => contrastField;
        set => contrastField = value;
    }
    
    [global::System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ContrastSpecified 
    {
        get => contrastFieldSpecified;
        set => contrastFieldSpecified = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public Exposure20 Exposure 
    {
        get => exposureField;
        set => exposureField = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public FocusConfiguration20 Focus 
    {
        get => focusField;
        set => focusField = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public IrCutFilterMode IrCutFilter 
    {
        get => irCutFilterField;
        set => irCutFilterField = value;
    }
    
    [global::System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IrCutFilterSpecified 
    {
        get => irCutFilterFieldSpecified;
        set => irCutFilterFieldSpecified = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public float Sharpness 
    {
        get => sharpnessField;
        set => sharpnessField = value;
    }
    
    [global::System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SharpnessSpecified 
    {
        get => sharpnessFieldSpecified;
        set => sharpnessFieldSpecified = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public WideDynamicRange20 WideDynamicRange 
    {
        get => wideDynamicRangeField;
        set => wideDynamicRangeField = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public WhiteBalance20 WhiteBalance 
    {
        get => whiteBalanceField;
        set => whiteBalanceField = value;
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public ImagingSettingsExtension20 Extension 
    {
        get => extensionField;
        set => extensionField = value;
    }
    
    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr 
    {
        get => anyAttrField;
        set => anyAttrField = value;
    }

    /// <summary>
    /// These give the XmlContract base the schema type name and namespace of this contract.
    /// </summary>
    protected override string XmlTypeName => "ImagingSettings20";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Every stored extra attribute is written back. What happens when the array is null is
        // left to the writer.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes the children in Order 0 to 10. The five contract-typed children always go through
    /// WriteElement with their schema type name. The floats and the enum are converted to text, by
    /// writer.ToXml and EnumXml.ToXml, and written only when their flag is set. For example, with
    /// Brightness 50 and only BrightnessSpecified true, Brightness is the only one of the five
    /// flagged elements that appears.
    /// </summary>
    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The child is passed without a null check, so WriteElement decides whether a null child
        // produces any output.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensation20");
        if (this.brightnessFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Brightness", writer.ToXml(this.brightnessField));
        }

        if (this.colorSaturationFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ColorSaturation", writer.ToXml(this.colorSaturationField));
        }

        if (this.contrastFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Contrast", writer.ToXml(this.contrastField));
        }

        writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "Exposure20");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusConfiguration20");
        if (this.irCutFilterFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilter", SharpOnvifCommon.Onvif.EnumXml.ToXml(this.irCutFilterField));
        }

        if (this.sharpnessFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Sharpness", writer.ToXml(this.sharpnessField));
        }

        writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRange20");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalance20");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension20");
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Accepts every attribute, whatever its name or namespace, so this method never reports an
        // attribute as unhandled. The field is passed by ref, which lets Append replace the array.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Matches on the local name first and then requires the ONVIF schema namespace. A known name
    /// in any other namespace returns false, and so does an unknown name. Each match assigns its
    /// field, so a repeated element replaces the earlier value instead of adding to it. For
    /// example, two Contrast elements holding 10 and 20 leave Contrast at 20.
    /// </summary>
    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "BacklightCompensation":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                // The factory creates a new BacklightCompensation20, which is filled from the
                // element and replaces any object already held.
                this.backlightCompensationField = reader.ReadElementObject(static () => new BacklightCompensation20());
                return true;
            case "Brightness":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                // reader.ToSingle converts the element text. The flag is set only after the
                // conversion returns, so a conversion that throws leaves brightnessFieldSpecified
                // unchanged.
                this.brightnessField = reader.ToSingle(reader.ReadElementText());
                this.brightnessFieldSpecified = true;
                return true;
            case "ColorSaturation":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.colorSaturationField = reader.ToSingle(reader.ReadElementText());
                this.colorSaturationFieldSpecified = true;
                return true;
            case "Contrast":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.contrastField = reader.ToSingle(reader.ReadElementText());
                this.contrastFieldSpecified = true;
                return true;
            case "Exposure":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                // Like the other contract-typed children, Exposure gets a new object from its
                // factory, with no flag to set.
                this.exposureField = reader.ReadElementObject(static () => new Exposure20());
                return true;
            case "Focus":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.focusField = reader.ReadElementObject(static () => new FocusConfiguration20());
                return true;
            case "IrCutFilter":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                // EnumXml.ParseIrCutFilterMode maps the element text to the enum. As with the
                // floats, the flag is set only after the parse returns.
                this.irCutFilterField = SharpOnvifCommon.Onvif.EnumXml.ParseIrCutFilterMode(reader.ReadElementText());
                this.irCutFilterFieldSpecified = true;
                return true;
            case "Sharpness":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.sharpnessField = reader.ToSingle(reader.ReadElementText());
                this.sharpnessFieldSpecified = true;
                return true;
            case "WideDynamicRange":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.wideDynamicRangeField = reader.ReadElementObject(static () => new WideDynamicRange20());
                return true;
            case "WhiteBalance":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.whiteBalanceField = reader.ReadElementObject(static () => new WhiteBalance20());
                return true;
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    return false;
                }

                this.extensionField = reader.ReadElementObject(static () => new ImagingSettingsExtension20());
                return true;
        }

        // Reached for any local name not listed in the switch.
        return false;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Runs after all attributes and elements are read, on the same field that ReadXmlAttribute
        // passed to Append.
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Shared by all instances and null until GetXmlMembers first runs.
    /// </summary>
    private static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> _xmlMembers;

    /// <summary>
    /// EnsureInitialized stores the first array that is built and returns it on every later call.
    /// If threads race, BuildXmlMembers may run more than once, but only one result is kept and
    /// every caller sees it.
    /// </summary>
    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref _xmlMembers, BuildXmlMembers);

    /// <summary>
    /// Builds twelve descriptors: the eleven elements in Order 0 to 10, plus AnyAttr. getSpecified
    /// and setSpecified are given only for the four floats and IrCutFilter, the same five members
    /// that have flag fields; the contract entries leave them null. Each setRaw casts the boxed
    /// value straight to the member type, so a float or enum entry needs a boxed value of exactly
    /// that type, and null there throws. IrCutFilter defaults to ON and takes its allowed values
    /// from EnumXml.ValuesOfIrCutFilterMode. AnyAttr alone supplies createArray.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new global::SharpOnvifCommon.Xml.XmlMember[]
    {
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "BacklightCompensation",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.BacklightCompensation20),
            itemType: typeof(global::SharpOnvifCommon.Onvif.BacklightCompensation20),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            isAny: false,
            xmlName: "BacklightCompensation",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 0,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).BacklightCompensation,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).BacklightCompensation = (global::SharpOnvifCommon.Onvif.BacklightCompensation20)rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new global::SharpOnvifCommon.Onvif.BacklightCompensation20(),
            createNullableValue: static () => new global::SharpOnvifCommon.Onvif.BacklightCompensation20(),
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Brightness",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(float),
            itemType: typeof(float),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            isAny: false,
            xmlName: "Brightness",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 1,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).Brightness,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).Brightness = (float)rawValue!,
            getSpecified: static contractInstance => ((ImagingSettings20)contractInstance).BrightnessSpecified,
            setSpecified: static (contractInstance, specified) => ((ImagingSettings20)contractInstance).BrightnessSpecified = specified,
            createDefaultValue: static () => 0f,
            createNullableValue: static () => (object?)0f,
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "ColorSaturation",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(float),
            itemType: typeof(float),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            isAny: false,
            xmlName: "ColorSaturation",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 2,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).ColorSaturation,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).ColorSaturation = (float)rawValue!,
            getSpecified: static contractInstance => ((ImagingSettings20)contractInstance).ColorSaturationSpecified,
            setSpecified: static (contractInstance, specified) => ((ImagingSettings20)contractInstance).ColorSaturationSpecified = specified,
            createDefaultValue: static () => 0f,
            createNullableValue: static () => (object?)0f,
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Contrast",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(float),
            itemType: typeof(float),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            isAny: false,
            xmlName: "Contrast",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 3,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).Contrast,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).Contrast = (float)rawValue!,
            getSpecified: static contractInstance => ((ImagingSettings20)contractInstance).ContrastSpecified,
            setSpecified: static (contractInstance, specified) => ((ImagingSettings20)contractInstance).ContrastSpecified = specified,
            createDefaultValue: static () => 0f,
            createNullableValue: static () => (object?)0f,
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Exposure",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.Exposure20),
            itemType: typeof(global::SharpOnvifCommon.Onvif.Exposure20),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            isAny: false,
            xmlName: "Exposure",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 4,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).Exposure,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).Exposure = (global::SharpOnvifCommon.Onvif.Exposure20)rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new global::SharpOnvifCommon.Onvif.Exposure20(),
            createNullableValue: static () => new global::SharpOnvifCommon.Onvif.Exposure20(),
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Focus",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.FocusConfiguration20),
            itemType: typeof(global::SharpOnvifCommon.Onvif.FocusConfiguration20),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            isAny: false,
            xmlName: "Focus",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 5,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).Focus,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).Focus = (global::SharpOnvifCommon.Onvif.FocusConfiguration20)rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new global::SharpOnvifCommon.Onvif.FocusConfiguration20(),
            createNullableValue: static () => new global::SharpOnvifCommon.Onvif.FocusConfiguration20(),
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "IrCutFilter",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.IrCutFilterMode),
            itemType: typeof(global::SharpOnvifCommon.Onvif.IrCutFilterMode),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Enum,
            isAny: false,
            xmlName: "IrCutFilter",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 6,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).IrCutFilter,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).IrCutFilter = (global::SharpOnvifCommon.Onvif.IrCutFilterMode)rawValue!,
            getSpecified: static contractInstance => ((ImagingSettings20)contractInstance).IrCutFilterSpecified,
            setSpecified: static (contractInstance, specified) => ((ImagingSettings20)contractInstance).IrCutFilterSpecified = specified,
            createDefaultValue: static () => (global::SharpOnvifCommon.Onvif.IrCutFilterMode)global::SharpOnvifCommon.Onvif.IrCutFilterMode.ON,
            createNullableValue: static () => (object?)(global::SharpOnvifCommon.Onvif.IrCutFilterMode)global::SharpOnvifCommon.Onvif.IrCutFilterMode.ON,
            getEnumValues: static () => global::SharpOnvifCommon.Onvif.EnumXml.ValuesOfIrCutFilterMode(),
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Sharpness",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(float),
            itemType: typeof(float),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
            isAny: false,
            xmlName: "Sharpness",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 7,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).Sharpness,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).Sharpness = (float)rawValue!,
            getSpecified: static contractInstance => ((ImagingSettings20)contractInstance).SharpnessSpecified,
            setSpecified: static (contractInstance, specified) => ((ImagingSettings20)contractInstance).SharpnessSpecified = specified,
            createDefaultValue: static () => 0f,
            createNullableValue: static () => (object?)0f,
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "WideDynamicRange",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.WideDynamicRange20),
            itemType: typeof(global::SharpOnvifCommon.Onvif.WideDynamicRange20),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            isAny: false,
            xmlName: "WideDynamicRange",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 8,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).WideDynamicRange,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).WideDynamicRange = (global::SharpOnvifCommon.Onvif.WideDynamicRange20)rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new global::SharpOnvifCommon.Onvif.WideDynamicRange20(),
            createNullableValue: static () => new global::SharpOnvifCommon.Onvif.WideDynamicRange20(),
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "WhiteBalance",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.WhiteBalance20),
            itemType: typeof(global::SharpOnvifCommon.Onvif.WhiteBalance20),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            isAny: false,
            xmlName: "WhiteBalance",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 9,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).WhiteBalance,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).WhiteBalance = (global::SharpOnvifCommon.Onvif.WhiteBalance20)rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new global::SharpOnvifCommon.Onvif.WhiteBalance20(),
            createNullableValue: static () => new global::SharpOnvifCommon.Onvif.WhiteBalance20(),
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Extension",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
            runtimeType: typeof(global::SharpOnvifCommon.Onvif.ImagingSettingsExtension20),
            itemType: typeof(global::SharpOnvifCommon.Onvif.ImagingSettingsExtension20),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
            isAny: false,
            xmlName: "Extension",
            xmlNamespace: "http://www.onvif.org/ver10/schema",
            order: 10,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).Extension,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).Extension = (global::SharpOnvifCommon.Onvif.ImagingSettingsExtension20)rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new global::SharpOnvifCommon.Onvif.ImagingSettingsExtension20(),
            createNullableValue: static () => new global::SharpOnvifCommon.Onvif.ImagingSettingsExtension20(),
            getEnumValues: null,
            createArray: null,
            createArrayWithCapacity: null,
            createAnyBuffer: null),
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "AnyAttr",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
            runtimeType: typeof(System.Xml.XmlAttribute[]),
            itemType: typeof(System.Xml.XmlAttribute),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
            isAny: true,
            xmlName: "",
            xmlNamespace: null,
            order: 0,
            isRequired: true,
            getRaw: static contractInstance => ((ImagingSettings20)contractInstance).AnyAttr,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettings20)contractInstance).AnyAttr = (System.Xml.XmlAttribute[])rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new System.Xml.XmlAttribute[0],
            createNullableValue: null,
            getEnumValues: null,
            createArray: static count => new System.Xml.XmlAttribute[count],
            createArrayWithCapacity: null,
            createAnyBuffer: null),
    };

    /// <summary>
    /// Every instance returns the same static table.
    /// </summary>
    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a new instance with null children, zero floats and every Specified flag false.
    /// </summary>
    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new ImagingSettings20();
}
