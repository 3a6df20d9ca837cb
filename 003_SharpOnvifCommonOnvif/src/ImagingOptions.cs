/*
 * Holds a set of imaging capability ranges and options in the ONVIF schema namespace, and converts
 * it to and from XML through the XmlContract base-class hooks. Writing runs WriteXmlAttributes and
 * then WriteXmlContent, which emits the child elements in a fixed order matching the Order values
 * on the properties. Reading sends each child element through ReadXmlElement by local name and
 * namespace, and puts every attribute and every unmatched element into the extension arrays.
 * EndXmlRead then trims the three array fields. A shared XmlMember table, built lazily, describes
 * the same members for callers that work from metadata rather than these methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The namespace here must agree with XmlTypeNamespace below. The read and write methods repeat
    /// the same namespace literal for every element, so changing it means editing all of them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// This field and the other nested option objects stay null until they are set or read,
        /// because nothing in the class creates them on construction.
        /// </summary>
        private BacklightCompensationOptions backlightCompensationField;
        
        private FloatRange brightnessField;
        
        private FloatRange colorSaturationField;
        
        private FloatRange contrastField;
        
        private ExposureOptions exposureField;
        
        private FocusOptions focusField;
        
        /// <summary>
        /// Unlike the other options, this member is a repeated element. It uses one XML element per
        /// array entry, both when writing and when reading.
        /// </summary>
        private IrCutFilterMode[] irCutFilterModesField;
        
        private FloatRange sharpnessField;
        
        private WideDynamicRangeOptions wideDynamicRangeField;
        
        private WhiteBalanceOptions whiteBalanceField;
        
        /// <summary>
        /// Catch-all for child elements that no case in ReadXmlElement claims, including known
        /// names in a different namespace. They are written back after all named elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute read on this element, since ReadXmlAttribute recognises no
        /// attribute by name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Member table shared by all instances. It stays null until the first GetXmlMembers call
        /// builds it.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BacklightCompensationOptions BacklightCompensation {
            get {
                return this.backlightCompensationField;
            }
            set {
                this.backlightCompensationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange Brightness {
            get {
                return this.brightnessField;
            }
            set {
                this.brightnessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange ColorSaturation {
            get {
                return this.colorSaturationField;
            }
            set {
                this.colorSaturationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FloatRange Contrast {
            get {
                return this.contrastField;
            }
            set {
                this.contrastField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ExposureOptions Exposure {
            get {
                return this.exposureField;
            }
            set {
                this.exposureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public FocusOptions Focus {
            get {
                return this.focusField;
            }
            set {
                this.focusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IrCutFilterModes", Order=6)]
        public IrCutFilterMode[] IrCutFilterModes {
            get {
                return this.irCutFilterModesField;
            }
            set {
                this.irCutFilterModesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public FloatRange Sharpness {
            get {
                return this.sharpnessField;
            }
            set {
                this.sharpnessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public WideDynamicRangeOptions WideDynamicRange {
            get {
                return this.wideDynamicRangeField;
            }
            set {
                this.wideDynamicRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public WhiteBalanceOptions WhiteBalance {
            get {
                return this.whiteBalanceField;
            }
            set {
                this.whiteBalanceField = value;
            }
        }
        
        /// <summary>
        /// Order 10 places the extension elements after WhiteBalance, which is also where
        /// WriteXmlContent emits them.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=10)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Must match the name in the XmlTypeAttribute on the class, just as the namespace below
        /// must match its namespace.
        /// </summary>
        protected override string XmlTypeName { get { return "ImagingOptions"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Only the extension attributes are written, because the type declares no attributes of
        /// its own.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The calls follow the Order values 0 to 10, so moving a line reorders the output XML away
        /// from the sequence declared on the properties.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensationOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Brightness", this.brightnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorSaturation", this.colorSaturationField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Contrast", this.contrastField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "ExposureOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusOptions");
            // A null array writes nothing. An empty array also writes nothing, because the loop
            // body never runs.
            if ((this.irCutFilterModesField != null)) {
                for (int i = 0; (i < this.irCutFilterModesField.Length); i = (i + 1)) {
                    // Each entry becomes its own IrCutFilterModes element, with the enum converted
                    // by EnumXml.ToXml. For example, an array of two modes yields two sibling
                    // elements, placed between Focus and Sharpness.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilterModes", EnumXml.ToXml(this.irCutFilterModesField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Sharpness", this.sharpnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRangeOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalanceOptions");
            // Extension elements go last, after every named member.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Called for each attribute. Every attribute is appended to anyAttrField and true is
        /// returned, so no attribute is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Called once per child element. A case claims the element only when the namespace also
        /// matches; otherwise the break drops to the catch-all after the switch. For single-valued
        /// members a repeated element overwrites the field, so with two Brightness elements the
        /// second one wins.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "BacklightCompensation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // ReadElementObject gets a factory so it can create the nested object it
                        // fills. The result replaces any earlier value.
                        this.backlightCompensationField = reader.ReadElementObject<BacklightCompensationOptions>(() => new BacklightCompensationOptions());
                        return true;
                    }
                    break;
                case "Brightness":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.brightnessField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                        return true;
                    }
                    break;
                case "ColorSaturation":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.colorSaturationField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Contrast":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.contrastField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Exposure":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.exposureField = reader.ReadElementObject<ExposureOptions>(() => new ExposureOptions());
                        return true;
                    }
                    break;
                case "Focus":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.focusField = reader.ReadElementObject<FocusOptions>(() => new FocusOptions());
                        return true;
                    }
                    break;
                // Unlike the object members, this case accumulates values. Each element appends
                // one value parsed by EnumXml.ParseIrCutFilterMode from the element text, so three
                // IrCutFilterModes elements lead to three Append calls.
                case "IrCutFilterModes":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append<IrCutFilterMode>(ref this.irCutFilterModesField, EnumXml.ParseIrCutFilterMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Sharpness":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.sharpnessField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                        return true;
                    }
                    break;
                case "WideDynamicRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.wideDynamicRangeField = reader.ReadElementObject<WideDynamicRangeOptions>(() => new WideDynamicRangeOptions());
                        return true;
                    }
                    break;
                case "WhiteBalance":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.whiteBalanceField = reader.ReadElementObject<WhiteBalanceOptions>(() => new WhiteBalanceOptions());
                        return true;
                    }
                    break;
            }

            // Reached for unknown names and for known names in the wrong namespace. The element is
            // kept in anyField rather than skipped, and true is still returned.
            reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Only the fields filled through Append are passed to Trim. The single-valued fields need
        /// no end-of-read step.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.irCutFilterModesField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Reads the static field first, so later calls skip LazyInitializer. On the first call
        /// EnsureInitialized runs BuildXmlMembers and stores the array. If threads race, more than
        /// one array may be built, but every caller gets the one that was stored.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            XmlMember[] members = s_xmlMembers;
            if ((members == null)) {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }

            return members;
        }

        /// <summary>
        /// Instance view of the same static table, so every ImagingOptions instance returns the
        /// same array.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns a fresh instance with every field null, for callers that create the contract
        /// before reading into it.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ImagingOptions();
        }

        /// <summary>
        /// Builds one entry per public property, in the order of the element Order values, and the
        /// integer after the namespace repeats that Order. Array-valued members (IrCutFilterModes,
        /// Any, AnyAttr) pass true as the sixth argument and supply an (int n) array factory.
        /// Single contracts pass false and null in those places. Any and AnyAttr use an empty name
        /// and a null namespace. AnyAttr is the only entry with true right after its order value.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // IrCutFilterModes is the only entry of enum kind. Where the contract entries pass a
            // factory creating a new object, it passes one returning IrCutFilterMode.ON, and it
            // adds a delegate returning EnumXml.ValuesOfIrCutFilterMode(). Each getter and setter
            // lambda casts the contract to ImagingOptions, so it must only be called with
            // instances of this type.
            return new XmlMember[] {
                    new XmlMember("BacklightCompensation", XmlMemberKind.Element, typeof(BacklightCompensationOptions), typeof(BacklightCompensationOptions), XmlValueKind.Contract, false, "BacklightCompensation", "http://www.onvif.org/ver10/schema", 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).BacklightCompensation, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).BacklightCompensation = ((BacklightCompensationOptions)(v)), null, null, () => new BacklightCompensationOptions(), () => new BacklightCompensationOptions(), null, null, null, null),
                    new XmlMember("Brightness", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Brightness", "http://www.onvif.org/ver10/schema", 1, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).Brightness, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).Brightness = ((FloatRange)(v)), null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
                    new XmlMember("ColorSaturation", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "ColorSaturation", "http://www.onvif.org/ver10/schema", 2, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).ColorSaturation, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).ColorSaturation = ((FloatRange)(v)), null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
                    new XmlMember("Contrast", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Contrast", "http://www.onvif.org/ver10/schema", 3, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).Contrast, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).Contrast = ((FloatRange)(v)), null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
                    new XmlMember("Exposure", XmlMemberKind.Element, typeof(ExposureOptions), typeof(ExposureOptions), XmlValueKind.Contract, false, "Exposure", "http://www.onvif.org/ver10/schema", 4, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).Exposure, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).Exposure = ((ExposureOptions)(v)), null, null, () => new ExposureOptions(), () => new ExposureOptions(), null, null, null, null),
                    new XmlMember("Focus", XmlMemberKind.Element, typeof(FocusOptions), typeof(FocusOptions), XmlValueKind.Contract, false, "Focus", "http://www.onvif.org/ver10/schema", 5, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).Focus, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).Focus = ((FocusOptions)(v)), null, null, () => new FocusOptions(), () => new FocusOptions(), null, null, null, null),
                    new XmlMember("IrCutFilterModes", XmlMemberKind.Element, typeof(IrCutFilterMode[]), typeof(IrCutFilterMode), XmlValueKind.Enum, true, "IrCutFilterModes", "http://www.onvif.org/ver10/schema", 6, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).IrCutFilterModes, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).IrCutFilterModes = ((IrCutFilterMode[])(v)), null, null, () => new IrCutFilterMode[0], () => IrCutFilterMode.ON, (int n) => new IrCutFilterMode[n], () => EnumXml.ValuesOfIrCutFilterMode(), null, null),
                    new XmlMember("Sharpness", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Sharpness", "http://www.onvif.org/ver10/schema", 7, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).Sharpness, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).Sharpness = ((FloatRange)(v)), null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
                    new XmlMember("WideDynamicRange", XmlMemberKind.Element, typeof(WideDynamicRangeOptions), typeof(WideDynamicRangeOptions), XmlValueKind.Contract, false, "WideDynamicRange", "http://www.onvif.org/ver10/schema", 8, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).WideDynamicRange, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).WideDynamicRange = ((WideDynamicRangeOptions)(v)), null, null, () => new WideDynamicRangeOptions(), () => new WideDynamicRangeOptions(), null, null, null, null),
                    new XmlMember("WhiteBalance", XmlMemberKind.Element, typeof(WhiteBalanceOptions), typeof(WhiteBalanceOptions), XmlValueKind.Contract, false, "WhiteBalance", "http://www.onvif.org/ver10/schema", 9, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).WhiteBalance, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).WhiteBalance = ((WhiteBalanceOptions)(v)), null, null, () => new WhiteBalanceOptions(), () => new WhiteBalanceOptions(), null, null, null, null),
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 10, false, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).Any = ((System.Xml.XmlElement[])(v)), null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null),
                    new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((ImagingOptions)(o)).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((ImagingOptions)(o)).AnyAttr = ((System.Xml.XmlAttribute[])(v)), null, null, () => new System.Xml.XmlAttribute[0], null, (int n) => new System.Xml.XmlAttribute[n], null, null, null)};
        }
    }

}
