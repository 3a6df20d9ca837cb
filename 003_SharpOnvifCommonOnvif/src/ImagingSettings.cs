/*
 * ImagingSettings carries one set of ONVIF imaging values and converts them to and from XML by
 * hand, through overrides of the XmlContract base, rather than by reflection. On output,
 * WriteXmlAttributes emits the captured extra attributes and WriteXmlContent writes child elements
 * in a fixed schema order. The float and enum values are written only when their matching
 * Specified flag is true. On input, ReadXmlAttribute collects every attribute into AnyAttr,
 * ReadXmlElement matches each child by local name and namespace and fills the field (and flag),
 * and EndXmlRead passes the attribute array to reader.Trim. A lazily built static XmlMember table
 * describes the same members, order and defaults for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    
    /// <summary>
    /// Describes the imaging settings that are applied on the video input of the device.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettings : XmlContract
    {
        
        /// <summary>
        /// Contract-typed members such as this one have no Specified flag; whatever reference is
        /// held here is handed to the writer as is.
        /// </summary>
        private BacklightCompensation backlightCompensationField;
        
        private float brightnessField;
        
        /// <summary>
        /// A float cannot be null, so this flag records whether Brightness takes part in XML at
        /// all. It is false on a new instance, so nothing is written until it is set, and reading a
        /// Brightness element sets it to true.
        /// </summary>
        private bool brightnessFieldSpecified;
        
        private float colorSaturationField;
        
        private bool colorSaturationFieldSpecified;
        
        private float contrastField;
        
        private bool contrastFieldSpecified;
        
        private Exposure exposureField;
        
        private FocusConfiguration focusField;
        
        private IrCutFilterMode irCutFilterField;
        
        private bool irCutFilterFieldSpecified;
        
        private float sharpnessField;
        
        private bool sharpnessFieldSpecified;
        
        private WideDynamicRange wideDynamicRangeField;
        
        private WhiteBalance whiteBalanceField;
        
        private ImagingSettingsExtension extensionField;
        
        /// <summary>
        /// Holds every attribute on the element, because ReadXmlAttribute claims every attribute it
        /// is given; WriteXmlAttributes writes them back out unchanged.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        
        /// <summary>
        /// The Order values 0 to 10 match both the sequence in WriteXmlContent and the order
        /// numbers in BuildXmlMembers; renumbering one without the others would make them disagree
        /// on element order.
        /// </summary>
        [XmlElement(Order=0)]
        public BacklightCompensation BacklightCompensation
        {
            get
            {
                return this.backlightCompensationField;
            }
            set
            {
                this.backlightCompensationField = value;
            }
        }

        /// <summary>
        /// The setter does not touch BrightnessSpecified. Setting Brightness = 50 alone writes
        /// nothing; BrightnessSpecified must also be set to true before the element appears in the
        /// output.
        /// </summary>
        [XmlElement(Order=1)]
        public float Brightness
        {
            get
            {
                return this.brightnessField;
            }
            set
            {
                this.brightnessField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML, and the NameSpecified pattern is the one
        /// XmlSerializer uses to decide whether the Brightness value is emitted.
        /// </summary>
        [XmlIgnore()]
        public bool BrightnessSpecified
        {
            get
            {
                return this.brightnessFieldSpecified;
            }
            set
            {
                this.brightnessFieldSpecified = value;
            }
        }
        
        [XmlElement(Order=2)]
        public float ColorSaturation
        {
            get
            {
                return this.colorSaturationField;
            }
            set
            {
                this.colorSaturationField = value;
            }
        }

        [XmlIgnore()]
        public bool ColorSaturationSpecified
        {
            get
            {
                return this.colorSaturationFieldSpecified;
            }
            set
            {
                this.colorSaturationFieldSpecified = value;
            }
        }
        
        [XmlElement(Order=3)]
        public float Contrast
        {
            get
            {
                return this.contrastField;
            }
            set
            {
                this.contrastField = value;
            }
        }

        [XmlIgnore()]
        public bool ContrastSpecified
        {
            get
            {
                return this.contrastFieldSpecified;
            }
            set
            {
                this.contrastFieldSpecified = value;
            }
        }
        
        [XmlElement(Order=4)]
        public Exposure Exposure
        {
            get
            {
                return this.exposureField;
            }
            set
            {
                this.exposureField = value;
            }
        }
        
        [XmlElement(Order=5)]
        public FocusConfiguration Focus
        {
            get
            {
                return this.focusField;
            }
            set
            {
                this.focusField = value;
            }
        }
        
        /// <summary>
        /// Without its flag, the enum's default value cannot be told apart from a value set on
        /// purpose. For that reason IrCutFilterSpecified, and not the value, decides whether the
        /// element is written.
        /// </summary>
        [XmlElement(Order=6)]
        public IrCutFilterMode IrCutFilter
        {
            get
            {
                return this.irCutFilterField;
            }
            set
            {
                this.irCutFilterField = value;
            }
        }

        [XmlIgnore()]
        public bool IrCutFilterSpecified
        {
            get
            {
                return this.irCutFilterFieldSpecified;
            }
            set
            {
                this.irCutFilterFieldSpecified = value;
            }
        }
        
        [XmlElement(Order=7)]
        public float Sharpness
        {
            get
            {
                return this.sharpnessField;
            }
            set
            {
                this.sharpnessField = value;
            }
        }

        [XmlIgnore()]
        public bool SharpnessSpecified
        {
            get
            {
                return this.sharpnessFieldSpecified;
            }
            set
            {
                this.sharpnessFieldSpecified = value;
            }
        }

        [XmlElement(Order=8)]
        public WideDynamicRange WideDynamicRange
        {
            get
            {
                return this.wideDynamicRangeField;
            }
            set
            {
                this.wideDynamicRangeField = value;
            }
        }
        
        [XmlElement(Order=9)]
        public WhiteBalance WhiteBalance
        {
            get
            {
                return this.whiteBalanceField;
            }
            set
            {
                this.whiteBalanceField = value;
            }
        }
        
        [XmlElement(Order=10)]
        public ImagingSettingsExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// XmlAnyAttribute maps unknown attributes here for XmlSerializer, and the hand-written
        /// read and write paths use the same array.
        /// </summary>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// These two names tell the XmlContract base which schema type and namespace this class
        /// represents; the namespace matches the one checked for every child element.
        /// </summary>
        protected override string XmlTypeName { get { return "ImagingSettings"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Only the captured extra attributes are written; the class defines no attributes of its
        /// own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Elements are written in schema order, 0 to 10. Moving a line would change the element
        /// order in the output and break agreement with the Order attributes and the member table.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Contract members are passed to WriteElement with no Specified check. The last two
            // arguments carry the schema type namespace and name, which differ from the element
            // name for Focus (FocusConfiguration) and Extension (ImagingSettingsExtension).
            writer.WriteElement("http://www.onvif.org/ver10/schema", @"BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", @"BacklightCompensation");
            // Brightness is written only when its flag is set, so a value of 0 with the flag
            // cleared produces no element, while 0 with the flag set produces one.
            if (this.brightnessFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", @"Brightness", writer.ToXml(this.brightnessField));
            }
            if (this.colorSaturationFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", @"ColorSaturation", writer.ToXml(this.colorSaturationField));
            }
            if (this.contrastFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", @"Contrast", writer.ToXml(this.contrastField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", @"Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", @"Exposure");
            writer.WriteElement("http://www.onvif.org/ver10/schema", @"Focus", this.focusField, "http://www.onvif.org/ver10/schema", @"FocusConfiguration");
            if (this.irCutFilterFieldSpecified)
            {
                // The enum goes through EnumXml.ToXml rather than writer.ToXml, so its text form
                // comes from the shared enum mapping used again by ParseIrCutFilterMode on the way
                // back in.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", @"IrCutFilter", EnumXml.ToXml(this.irCutFilterField));
            }
            if (this.sharpnessFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", @"Sharpness", writer.ToXml(this.sharpnessField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", @"WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", @"WideDynamicRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", @"WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", @"WhiteBalance");
            writer.WriteElement("http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, "http://www.onvif.org/ver10/schema", @"ImagingSettingsExtension");
        }

        /// <summary>
        /// Returns true for every attribute, so each one is taken here and ends up in anyAttrField.
        /// The field is passed by ref, so Append may replace the array with a new one.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "BacklightCompensation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The factory lets ReadElementObject create the nested contract to fill. A
                        // repeated BacklightCompensation element replaces the earlier object
                        // instead of merging with it.
                        this.backlightCompensationField = reader.ReadElementObject<BacklightCompensation>(() => new BacklightCompensation());
                        return true;
                    }
                    break;
                case "Brightness":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The element text is converted with reader.ToSingle, and the flag is set
                        // so the value will be written again on output. A later duplicate element
                        // overwrites the earlier value.
                        this.brightnessField = reader.ToSingle(reader.ReadElementText());
                        this.brightnessFieldSpecified = true;
                        return true;
                    }
                    break;
                case "ColorSaturation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.colorSaturationField = reader.ToSingle(reader.ReadElementText());
                        this.colorSaturationFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Contrast":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.contrastField = reader.ToSingle(reader.ReadElementText());
                        this.contrastFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Exposure":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.exposureField = reader.ReadElementObject<Exposure>(() => new Exposure());
                        return true;
                    }
                    break;
                case "Focus":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.focusField = reader.ReadElementObject<FocusConfiguration>(() => new FocusConfiguration());
                        return true;
                    }
                    break;
                case "IrCutFilter":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The enum text is mapped back through EnumXml, the same mapping the write
                        // path uses, and the flag is raised just as for the float members.
                        this.irCutFilterField = EnumXml.ParseIrCutFilterMode(reader.ReadElementText());
                        this.irCutFilterFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Sharpness":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.sharpnessField = reader.ToSingle(reader.ReadElementText());
                        this.sharpnessFieldSpecified = true;
                        return true;
                    }
                    break;
                case "WideDynamicRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.wideDynamicRangeField = reader.ReadElementObject<WideDynamicRange>(() => new WideDynamicRange());
                        return true;
                    }
                    break;
                case "WhiteBalance":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.whiteBalanceField = reader.ReadElementObject<WhiteBalance>(() => new WhiteBalance());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject<ImagingSettingsExtension>(() => new ImagingSettingsExtension());
                        return true;
                    }
                    break;
            }
            
            // Reached for unknown names and for known names in a foreign namespace. The element is
            // left unhandled by this class.
            return false;
        }

        /// <summary>
        /// Once reading ends, the attribute array built up by Append is passed by ref to
        /// reader.Trim, which may replace it.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim<XmlAttribute>(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized builds the table on the first call and returns the
        /// stored array afterwards. If first calls race, BuildXmlMembers may run more than once,
        /// but only one array is stored and returned.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        /// <summary>
        /// Every instance returns the same shared static list, so the table must not be changed
        /// through it.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Supplies a fresh, empty instance for generic code that reads by the member table; all
        /// Specified flags start false.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ImagingSettings();

        /// <summary>
        /// Builds twelve descriptors: the eleven elements with order numbers 0 to 10, plus AnyAttr.
        /// Each one carries typed get and set lambdas. Only the float and enum members have
        /// Specified accessors; the others pass null. Floats default to 0f, IrCutFilter defaults to
        /// IrCutFilterMode.ON and carries EnumXml.ValuesOfIrCutFilterMode, contracts get
        /// new-instance factories, and AnyAttr supplies an empty array and a sized-array factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
            => [
                new XmlMember("BacklightCompensation", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.BacklightCompensation), typeof(global::SharpOnvifCommon.Onvif.BacklightCompensation), XmlValueKind.Contract, false, "BacklightCompensation", "http://www.onvif.org/ver10/schema", 0, true, (o) => ((ImagingSettings)o).BacklightCompensation, (o, v) => ((ImagingSettings)o).BacklightCompensation = (global::SharpOnvifCommon.Onvif.BacklightCompensation)v, null, null, () => new global::SharpOnvifCommon.Onvif.BacklightCompensation(), () => new global::SharpOnvifCommon.Onvif.BacklightCompensation()),
                new XmlMember("Brightness", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Brightness", "http://www.onvif.org/ver10/schema", 1, true, o => ((ImagingSettings)o).Brightness, (o, v) => ((ImagingSettings)o).Brightness = (float)v, o => ((ImagingSettings)o).BrightnessSpecified, (o, v) => ((ImagingSettings)o).BrightnessSpecified = v, () => 0f, () => 0f),
                new XmlMember("ColorSaturation", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "ColorSaturation", "http://www.onvif.org/ver10/schema", 2, true, o => ((ImagingSettings)o).ColorSaturation, (o, v) => ((ImagingSettings)o).ColorSaturation = (float)v, o => ((ImagingSettings)o).ColorSaturationSpecified, (o, v) => ((ImagingSettings)o).ColorSaturationSpecified = v, () => 0f, () => 0f),
                new XmlMember("Contrast", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Contrast", "http://www.onvif.org/ver10/schema", 3, true, o => ((ImagingSettings)o).Contrast, (o, v) => ((ImagingSettings)o).Contrast = (float)v, o => ((ImagingSettings)o).ContrastSpecified, (o, v) => ((ImagingSettings)o).ContrastSpecified = v, () => 0f, () => 0f),
                new XmlMember("Exposure", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.Exposure), typeof(global::SharpOnvifCommon.Onvif.Exposure), XmlValueKind.Contract, false, "Exposure", "http://www.onvif.org/ver10/schema", 4, true, (o) => ((ImagingSettings)o).Exposure, (o, v) => ((ImagingSettings)o).Exposure = (global::SharpOnvifCommon.Onvif.Exposure)v, null, null, () => new global::SharpOnvifCommon.Onvif.Exposure(), () => new global::SharpOnvifCommon.Onvif.Exposure()),
                new XmlMember("Focus", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FocusConfiguration), typeof(global::SharpOnvifCommon.Onvif.FocusConfiguration), XmlValueKind.Contract, false, "Focus", "http://www.onvif.org/ver10/schema", 5, true, (o) => ((ImagingSettings)o).Focus, (o, v) => ((ImagingSettings)o).Focus = (global::SharpOnvifCommon.Onvif.FocusConfiguration)v, null, null, () => new global::SharpOnvifCommon.Onvif.FocusConfiguration(), () => new global::SharpOnvifCommon.Onvif.FocusConfiguration()),
                new XmlMember("IrCutFilter", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.IrCutFilterMode), typeof(global::SharpOnvifCommon.Onvif.IrCutFilterMode), XmlValueKind.Enum, false, "IrCutFilter", "http://www.onvif.org/ver10/schema", 6, true, (o) => ((ImagingSettings)o).IrCutFilter, (o, v) => ((ImagingSettings)o).IrCutFilter = (global::SharpOnvifCommon.Onvif.IrCutFilterMode)v, (o) => ((ImagingSettings)o).IrCutFilterSpecified, (o, v) => ((ImagingSettings)o).IrCutFilterSpecified = v, () => global::SharpOnvifCommon.Onvif.IrCutFilterMode.ON, () => global::SharpOnvifCommon.Onvif.IrCutFilterMode.ON, null, EnumXml.ValuesOfIrCutFilterMode, null, null),
                new XmlMember("Sharpness", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Sharpness", "http://www.onvif.org/ver10/schema", 7, true, o => ((ImagingSettings)o).Sharpness, (o, v) => ((ImagingSettings)o).Sharpness = (float)v, o => ((ImagingSettings)o).SharpnessSpecified, (o, v) => ((ImagingSettings)o).SharpnessSpecified = v, () => 0f, () => 0f),
                new XmlMember("WideDynamicRange", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.WideDynamicRange), typeof(global::SharpOnvifCommon.Onvif.WideDynamicRange), XmlValueKind.Contract, false, "WideDynamicRange", "http://www.onvif.org/ver10/schema", 8, true, (o) => ((ImagingSettings)o).WideDynamicRange, (o, v) => ((ImagingSettings)o).WideDynamicRange = (global::SharpOnvifCommon.Onvif.WideDynamicRange)v, null, null, () => new global::SharpOnvifCommon.Onvif.WideDynamicRange(), () => new global::SharpOnvifCommon.Onvif.WideDynamicRange()),
                new XmlMember("WhiteBalance", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.WhiteBalance), typeof(global::SharpOnvifCommon.Onvif.WhiteBalance), XmlValueKind.Contract, false, "WhiteBalance", "http://www.onvif.org/ver10/schema", 9, true, (o) => ((ImagingSettings)o).WhiteBalance, (o, v) => ((ImagingSettings)o).WhiteBalance = (global::SharpOnvifCommon.Onvif.WhiteBalance)v, null, null, () => new global::SharpOnvifCommon.Onvif.WhiteBalance(), () => new global::SharpOnvifCommon.Onvif.WhiteBalance()),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.ImagingSettingsExtension), typeof(global::SharpOnvifCommon.Onvif.ImagingSettingsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 10, true, (o) => ((ImagingSettings)o).Extension, (o, v) => ((ImagingSettings)o).Extension = (global::SharpOnvifCommon.Onvif.ImagingSettingsExtension)v, null, null, () => new global::SharpOnvifCommon.Onvif.ImagingSettingsExtension(), () => new global::SharpOnvifCommon.Onvif.ImagingSettingsExtension()),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((ImagingSettings)o).AnyAttr, (o, v) => ((ImagingSettings)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n])
            ];

        
        /// <summary>
        /// Null until GetXmlMembers first runs, then shared by every ImagingSettings instance for
        /// the life of the process.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
    }
}
