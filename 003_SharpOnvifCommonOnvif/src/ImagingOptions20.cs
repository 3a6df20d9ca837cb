/*
 * Holds the imaging option ranges and modes as a data contract in the ONVIF schema namespace, and
 * reads and writes it as XML by hand through the XmlContract overrides rather than by reflection.
 * Ten nested option objects are single child elements, the IR cut filter modes are a repeated
 * element of enum text, and any attributes the type does not declare are kept as raw XmlAttribute
 * objects. While reading, elements and attributes are dispatched one at a time into the fields,
 * the two arrays grow one entry per item, and EndXmlRead trims both arrays afterward. A lazily
 * built static table describes the same twelve members, with accessors and factories, for code
 * that works from metadata instead of these overrides.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlType and XmlElement attributes describe the same shape for XmlSerializer; the
    /// hand-written overrides below must be kept in step with them, including the element order.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20 : XmlContract
    {
        /// <summary>
        /// Each backing field stays null until a setter or the reader assigns it; nothing here
        /// creates default instances.
        /// </summary>
        private BacklightCompensationOptions20 backlightCompensationField;

        private FloatRange brightnessField;

        private FloatRange colorSaturationField;

        private FloatRange contrastField;

        private ExposureOptions20 exposureField;

        private FocusOptions20 focusField;

        /// <summary>
        /// Grows by one entry per IrCutFilterModes element read, via reader.Append, and stays null
        /// if no such element appears.
        /// </summary>
        private IrCutFilterMode[] irCutFilterModesField;

        private FloatRange sharpnessField;

        private WideDynamicRangeOptions20 wideDynamicRangeField;

        private WhiteBalanceOptions20 whiteBalanceField;

        private ImagingOptions20Extension extensionField;

        /// <summary>
        /// Receives every attribute met while reading, because ReadXmlAttribute accepts all of
        /// them.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        /// <summary>
        /// The Order values 0 to 10 give the schema sequence, and WriteXmlContent and
        /// BuildXmlMembers list the members in that same order.
        /// </summary>
        [XmlElement(Order = 0)]
        public BacklightCompensationOptions20 BacklightCompensation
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

        [XmlElement(Order = 1)]
        public FloatRange Brightness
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

        [XmlElement(Order = 2)]
        public FloatRange ColorSaturation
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

        [XmlElement(Order = 3)]
        public FloatRange Contrast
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

        [XmlElement(Order = 4)]
        public ExposureOptions20 Exposure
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

        [XmlElement(Order = 5)]
        public FocusOptions20 Focus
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
        /// The name on the attribute makes each array entry its own sibling element named
        /// IrCutFilterModes, with no wrapper element around the list.
        /// </summary>
        [XmlElement("IrCutFilterModes", Order = 6)]
        public IrCutFilterMode[] IrCutFilterModes
        {
            get
            {
                return this.irCutFilterModesField;
            }
            set
            {
                this.irCutFilterModesField = value;
            }
        }

        [XmlElement(Order = 7)]
        public FloatRange Sharpness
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

        [XmlElement(Order = 8)]
        public WideDynamicRangeOptions20 WideDynamicRange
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

        [XmlElement(Order = 9)]
        public WhiteBalanceOptions20 WhiteBalance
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

        [XmlElement(Order = 10)]
        public ImagingOptions20Extension Extension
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
        /// Collects attributes that match no declared member, so they can be written back
        /// unchanged.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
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
        /// These names identify the contract's own schema type to the base class, separate from the
        /// element names of its children.
        /// </summary>
        protected override string XmlTypeName { get { return "ImagingOptions20"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes every stored unknown attribute back onto the element; no declared attributes
        /// exist on this type.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The order of these calls is the element order in the output and must follow the Order
        /// values, so a new member has to be inserted at its schema position and not appended. Each
        /// nested object goes out with its element name plus its schema type name and namespace.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensationOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Brightness", this.brightnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorSaturation", this.colorSaturationField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Contrast", this.contrastField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "ExposureOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusOptions20");
            // Both a null array and an empty array produce no IrCutFilterModes elements, so
            // reading either back leaves the field null on a fresh instance.
            if (this.irCutFilterModesField != null)
            {
                for (int i = 0; i < this.irCutFilterModesField.Length; i++)
                {
                    // Each mode becomes one text element, converted to its XML token by
                    // EnumXml.ToXml, so an array of two modes writes two sibling elements.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilterModes", EnumXml.ToXml(this.irCutFilterModesField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Sharpness", this.sharpnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRangeOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalanceOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension");
        }

        /// <summary>
        /// Always returns true, so every attribute is stored in anyAttrField and none is reported
        /// as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on both local name and namespace; an element with a known name in any other
        /// namespace falls through to break and returns false, just like an unknown name.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "BacklightCompensation":
                    // The double negation is a plain equality test on the schema namespace.
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // ReadElementObject gets a factory for a new nested contract instead of an
                        // existing instance, so a second BacklightCompensation element replaces
                        // the first and the last one wins.
                        this.backlightCompensationField = reader.ReadElementObject(() => new BacklightCompensationOptions20());
                        return true;
                    }
                    break;
                case "Brightness":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // The other FloatRange members read in the same way, and the element name
                        // alone decides which field receives the new object.
                        this.brightnessField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "ColorSaturation":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.colorSaturationField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Contrast":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.contrastField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Exposure":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.exposureField = reader.ReadElementObject(() => new ExposureOptions20());
                        return true;
                    }
                    break;
                case "Focus":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.focusField = reader.ReadElementObject(() => new FocusOptions20());
                        return true;
                    }
                    break;
                case "IrCutFilterModes":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // Unlike the single-valued members, repeated elements accumulate: three
                        // IrCutFilterModes elements give a three-entry array in document order.
                        // Each element's text is parsed by EnumXml.ParseIrCutFilterMode before it
                        // is appended.
                        reader.Append(ref this.irCutFilterModesField, EnumXml.ParseIrCutFilterMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Sharpness":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.sharpnessField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "WideDynamicRange":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.wideDynamicRangeField = reader.ReadElementObject(() => new WideDynamicRangeOptions20());
                        return true;
                    }
                    break;
                case "WhiteBalance":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.whiteBalanceField = reader.ReadElementObject(() => new WhiteBalanceOptions20());
                        return true;
                    }
                    break;
                case "Extension":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // Extension is read as one more nested contract in the same namespace and
                        // is replaced, not merged, when it repeats.
                        this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension());
                        return true;
                    }
                    break;
            }
            // Returning false leaves the unmatched element to the caller; this method stores
            // nothing for it.
            return false;
        }

        /// <summary>
        /// Runs after all children and attributes have been read, and applies reader.Trim to the
        /// two arrays that Append built up item by item.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.irCutFilterModesField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Shared by all instances and filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// The null-coalescing check skips LazyInitializer once the table exists. Under a race,
        /// BuildXmlMembers may run more than once, but EnsureInitialized stores only one array and
        /// every caller gets that one.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers
                ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the same static table, so the per-instance property costs nothing
        /// after the first call.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns an empty instance with all fields null, ready for the reader to fill.
        /// </summary>
        public override XmlContract CreateXmlInstance() { return new ImagingOptions20(); }

        /// <summary>
        /// Builds one XmlMember per public property: eleven element entries whose order numbers 0
        /// to 10 match the XmlElement attributes, and one AnyAttribute entry. Each entry carries a
        /// typed getter and setter that cast the object to ImagingOptions20, and nested contracts
        /// get factories that build a new instance.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // Only the IrCutFilterModes and AnyAttr entries set the flag after the value kind to
            // true, and they alone supply array factories taking a length n. IrCutFilterModes also
            // supplies IrCutFilterMode.ON as its item default and EnumXml.ValuesOfIrCutFilterMode
            // for its values. AnyAttr has an empty name and a null namespace, since it matches
            // attributes of any name.
            return new XmlMember[]
            {
new XmlMember("BacklightCompensation", XmlMemberKind.Element, typeof(BacklightCompensationOptions20), typeof(BacklightCompensationOptions20), XmlValueKind.Contract, false, "BacklightCompensation", "http://www.onvif.org/ver10/schema", 0, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).BacklightCompensation, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).BacklightCompensation = (global::SharpOnvifCommon.Onvif.BacklightCompensationOptions20)v, null, null, () => new BacklightCompensationOptions20(), () => new BacklightCompensationOptions20(), null, null, null, null),
new XmlMember("Brightness", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Brightness", "http://www.onvif.org/ver10/schema", 1, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Brightness, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Brightness = (global::SharpOnvifCommon.Onvif.FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
new XmlMember("ColorSaturation", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "ColorSaturation", "http://www.onvif.org/ver10/schema", 2, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).ColorSaturation, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).ColorSaturation = (global::SharpOnvifCommon.Onvif.FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
new XmlMember("Contrast", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Contrast", "http://www.onvif.org/ver10/schema", 3, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Contrast, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Contrast = (global::SharpOnvifCommon.Onvif.FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
new XmlMember("Exposure", XmlMemberKind.Element, typeof(ExposureOptions20), typeof(ExposureOptions20), XmlValueKind.Contract, false, "Exposure", "http://www.onvif.org/ver10/schema", 4, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Exposure, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Exposure = (global::SharpOnvifCommon.Onvif.ExposureOptions20)v, null, null, () => new ExposureOptions20(), () => new ExposureOptions20(), null, null, null, null),
new XmlMember("Focus", XmlMemberKind.Element, typeof(FocusOptions20), typeof(FocusOptions20), XmlValueKind.Contract, false, "Focus", "http://www.onvif.org/ver10/schema", 5, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Focus, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Focus = (global::SharpOnvifCommon.Onvif.FocusOptions20)v, null, null, () => new FocusOptions20(), () => new FocusOptions20(), null, null, null, null),
new XmlMember("IrCutFilterModes", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.IrCutFilterMode[]), typeof(global::SharpOnvifCommon.Onvif.IrCutFilterMode), XmlValueKind.Enum, true, "IrCutFilterModes", "http://www.onvif.org/ver10/schema", 6, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).IrCutFilterModes, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).IrCutFilterModes = (global::SharpOnvifCommon.Onvif.IrCutFilterMode[])v, null, null, () => new global::SharpOnvifCommon.Onvif.IrCutFilterMode[0], () => global::SharpOnvifCommon.Onvif.IrCutFilterMode.ON, n => new global::SharpOnvifCommon.Onvif.IrCutFilterMode[n], () => EnumXml.ValuesOfIrCutFilterMode(), null, null),
new XmlMember("Sharpness", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Sharpness", "http://www.onvif.org/ver10/schema", 7, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Sharpness, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Sharpness = (global::SharpOnvifCommon.Onvif.FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
new XmlMember("WideDynamicRange", XmlMemberKind.Element, typeof(WideDynamicRangeOptions20), typeof(WideDynamicRangeOptions20), XmlValueKind.Contract, false, "WideDynamicRange", "http://www.onvif.org/ver10/schema", 8, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).WideDynamicRange, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).WideDynamicRange = (global::SharpOnvifCommon.Onvif.WideDynamicRangeOptions20)v, null, null, () => new WideDynamicRangeOptions20(), () => new WideDynamicRangeOptions20(), null, null, null, null),
new XmlMember("WhiteBalance", XmlMemberKind.Element, typeof(WhiteBalanceOptions20), typeof(WhiteBalanceOptions20), XmlValueKind.Contract, false, "WhiteBalance", "http://www.onvif.org/ver10/schema", 9, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).WhiteBalance, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).WhiteBalance = (global::SharpOnvifCommon.Onvif.WhiteBalanceOptions20)v, null, null, () => new WhiteBalanceOptions20(), () => new WhiteBalanceOptions20(), null, null, null, null),
new XmlMember("Extension", XmlMemberKind.Element, typeof(ImagingOptions20Extension), typeof(ImagingOptions20Extension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 10, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Extension, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).Extension = (global::SharpOnvifCommon.Onvif.ImagingOptions20Extension)v, null, null, () => new ImagingOptions20Extension(), () => new ImagingOptions20Extension(), null, null, null, null),
new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).AnyAttr, (o, v) => ((global::SharpOnvifCommon.Onvif.ImagingOptions20)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, n => new global::System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
}
