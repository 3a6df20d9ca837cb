/*
 * Models the imaging capabilities a device reports as ranges (FloatRange) and option objects in
 * the ONVIF schema namespace, and reads and writes them as XML through the XmlContract hooks.
 * ImagingOptions20 holds the core members and links to ImagingOptions20Extension through its
 * Extension child. That class links on to Extension2, Extension3 and Extension4 the same way, and
 * each level reads its own Extension element into an object of the next class. When writing,
 * WriteXmlAttributes and WriteXmlContent emit members in the sequence given by the Order
 * attributes on the properties. When reading, ReadXmlAttribute and ReadXmlElement handle the
 * attribute or element the reader is on, and EndXmlRead trims the arrays that those methods grew
 * with Append.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml;
    using System.Xml.Serialization;


    /// <summary>
    /// Most members are nested XmlContract objects or FloatRange values. IrCutFilterModes is a
    /// repeated enum element, and AnyAttr keeps every attribute found on this element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20 : XmlContract
    {
        
        private BacklightCompensationOptions20 backlightCompensationField;
        
        private FloatRange brightnessField;
        
        private FloatRange colorSaturationField;
        
        private FloatRange contrastField;
        
        private ExposureOptions20 exposureField;
        
        private FocusOptions20 focusField;
        
        /// <summary>
        /// Each IrCutFilterModes child read from XML adds one entry in document order, so a
        /// document listing three modes yields a three-element array.
        /// </summary>
        private IrCutFilterMode[] irCutFilterModesField;
        
        private FloatRange sharpnessField;
        
        private WideDynamicRangeOptions20 wideDynamicRangeField;
        
        private WhiteBalanceOptions20 whiteBalanceField;
        
        private ImagingOptions20Extension extensionField;
        
        /// <summary>
        /// Receives every attribute on the element during reading, because ReadXmlAttribute accepts
        /// them all. WriteXmlAttributes writes them back through WriteAnyAttributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        /// With XmlElement on an array, XmlSerializer writes each item as its own sibling
        /// IrCutFilterModes element rather than inside a wrapper element, and WriteXmlContent
        /// produces the same flat shape.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IrCutFilterModes", Order=6)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        /// This is the only attribute member, so every attribute of the element, whatever its name,
        /// is kept here rather than in a named property.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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
        /// Type name reported to the XmlContract base. It must match the string used as the type
        /// name when this object is written as a child, as in the WriteElement calls elsewhere in
        /// this document.
        /// </summary>
        protected override string XmlTypeName => "ImagingOptions20";

        /// <summary>
        /// Must agree with the Namespace given in the XmlTypeAttribute on the class.
        /// </summary>
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The type has no named attributes, so the only attributes written are the collected ones.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes children in the same sequence as the Order values 0 through 10 on the properties,
        /// so reordering these calls changes element order in the output. Nested objects go through
        /// WriteElement along with their schema type name, while the enum array is written as plain
        /// text elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensationOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Brightness", this.brightnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorSaturation", this.colorSaturationField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Contrast", this.contrastField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "ExposureOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusOptions20");
            // A null array writes nothing. Otherwise each mode becomes one IrCutFilterModes
            // element holding the EnumXml.ToXml text, so two modes give two sibling elements
            // between Focus and Sharpness.
            if (this.irCutFilterModesField != null)
                for (int i = 0; i < this.irCutFilterModesField.Length; i++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilterModes", EnumXml.ToXml(this.irCutFilterModesField[i]));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Sharpness", this.sharpnessField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRangeOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalanceOptions20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension");
        }

        /// <summary>
        /// Returns true for every attribute after appending it, so no attribute is left out of
        /// anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatches on the local name and then requires the ONVIF schema namespace. A known name
        /// in any other namespace breaks out of the switch and reaches return false. Children may
        /// arrive in any order. A repeated single-valued element overwrites the value read earlier,
        /// while IrCutFilterModes accumulates.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "BacklightCompensation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory lambda tells ReadElementObject which concrete type to
                        // populate from the element's content.
                        this.backlightCompensationField = reader.ReadElementObject(() => new BacklightCompensationOptions20());
                        return true;
                    }
                    break;
                case "Brightness":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.brightnessField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "ColorSaturation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.colorSaturationField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Contrast":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.contrastField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Exposure":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.exposureField = reader.ReadElementObject(() => new ExposureOptions20());
                        return true;
                    }
                    break;
                case "Focus":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.focusField = reader.ReadElementObject(() => new FocusOptions20());
                        return true;
                    }
                    break;
                case "IrCutFilterModes":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Parses the element text with EnumXml.ParseIrCutFilterMode and appends
                        // the result, so repeated elements build up the array in document order.
                        reader.Append(ref this.irCutFilterModesField, EnumXml.ParseIrCutFilterMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Sharpness":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.sharpnessField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "WideDynamicRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.wideDynamicRangeField = reader.ReadElementObject(() => new WideDynamicRangeOptions20());
                        return true;
                    }
                    break;
                case "WhiteBalance":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.whiteBalanceField = reader.ReadElementObject(() => new WhiteBalanceOptions20());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension());
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names outside the schema namespace; in both
            // cases nothing is stored on this object.
            return false;
        }

        /// <summary>
        /// Trims both arrays that ReadXmlAttribute and ReadXmlElement grow with Append. Any new
        /// array field filled through Append needs a matching Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.irCutFilterModesField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// First extension level. It holds ImageStabilization, the next level in Extension, and an open
    /// list of arbitrary child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20Extension : XmlContract
    {
        
        /// <summary>
        /// Holds every child element that is not ImageStabilization or Extension in the schema
        /// namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private ImageStabilizationOptions imageStabilizationField;
        
        private ImagingOptions20Extension2 extensionField;



        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImageStabilizationOptions ImageStabilization
        {
            get
            {
                return this.imageStabilizationField;
            }
            set
            {
                this.imageStabilizationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ImagingOptions20Extension2 Extension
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

        protected override string XmlTypeName => "ImagingOptions20Extension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the arbitrary elements first, matching Order 0 on Any, and then the two named
        /// members. Reading does not enforce order, so arbitrary elements that appeared after the
        /// named ones are written back ahead of them.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ImageStabilization", this.imageStabilizationField, "http://www.onvif.org/ver10/schema", "ImageStabilizationOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension2");
        }

        /// <summary>
        /// Unlike Extension2 and Extension3, this method never returns false. An unhandled name, or
        /// a known name in another namespace, breaks out of the switch and is stored through
        /// ReadAnyElement. For example, an ImageStabilization element in a different namespace ends
        /// up in Any, not in ImageStabilization.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ImageStabilization":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.imageStabilizationField = reader.ReadElementObject(() => new ImageStabilizationOptions());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension2());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// anyField is the only array grown with Append at this level, so it is the only one
        /// trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// Second extension level. It holds the IR cut filter auto adjustment options, links to
    /// ImagingOptions20Extension3, and has no catch-all member.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20Extension2 : XmlContract
    {
        
        private IrCutFilterAutoAdjustmentOptions irCutFilterAutoAdjustmentField;
        
        private ImagingOptions20Extension3 extensionField;




        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IrCutFilterAutoAdjustmentOptions IrCutFilterAutoAdjustment
        {
            get
            {
                return this.irCutFilterAutoAdjustmentField;
            }
            set
            {
                this.irCutFilterAutoAdjustmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImagingOptions20Extension3 Extension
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

        protected override string XmlTypeName => "ImagingOptions20Extension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Order 0 then 1, the same as the Order attributes on the two properties.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustment", this.irCutFilterAutoAdjustmentField, "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustmentOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension3");
        }

        /// <summary>
        /// Anything other than the two named children in the schema namespace returns false and is
        /// not stored here. No array is built at this level, so the class has no EndXmlRead
        /// override.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "IrCutFilterAutoAdjustment":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.irCutFilterAutoAdjustmentField = reader.ReadElementObject(() => new IrCutFilterAutoAdjustmentOptions());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension3());
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Third extension level. It holds tone compensation, defogging and noise reduction options and
    /// links to ImagingOptions20Extension4.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20Extension3 : XmlContract
    {
        
        private ToneCompensationOptions toneCompensationOptionsField;
        
        private DefoggingOptions defoggingOptionsField;
        
        private NoiseReductionOptions noiseReductionOptionsField;
        
        private ImagingOptions20Extension4 extensionField;




        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ToneCompensationOptions ToneCompensationOptions
        {
            get
            {
                return this.toneCompensationOptionsField;
            }
            set
            {
                this.toneCompensationOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DefoggingOptions DefoggingOptions
        {
            get
            {
                return this.defoggingOptionsField;
            }
            set
            {
                this.defoggingOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NoiseReductionOptions NoiseReductionOptions
        {
            get
            {
                return this.noiseReductionOptionsField;
            }
            set
            {
                this.noiseReductionOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ImagingOptions20Extension4 Extension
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

        protected override string XmlTypeName => "ImagingOptions20Extension3";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Here each element name equals its schema type name, for example ToneCompensationOptions
        /// of type ToneCompensationOptions, whereas ImagingOptions20 uses element names such as
        /// Focus for type FocusOptions20.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ToneCompensationOptions", this.toneCompensationOptionsField, "http://www.onvif.org/ver10/schema", "ToneCompensationOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "DefoggingOptions", this.defoggingOptionsField, "http://www.onvif.org/ver10/schema", "DefoggingOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "NoiseReductionOptions", this.noiseReductionOptionsField, "http://www.onvif.org/ver10/schema", "NoiseReductionOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingOptions20Extension4");
        }

        /// <summary>
        /// Same dispatch as Extension2: the name must match and the namespace must be the schema
        /// namespace, and everything else returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "ToneCompensationOptions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.toneCompensationOptionsField = reader.ReadElementObject(() => new ToneCompensationOptions());
                        return true;
                    }
                    break;
                case "DefoggingOptions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.defoggingOptionsField = reader.ReadElementObject(() => new DefoggingOptions());
                        return true;
                    }
                    break;
                case "NoiseReductionOptions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.noiseReductionOptionsField = reader.ReadElementObject(() => new NoiseReductionOptions());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new ImagingOptions20Extension4());
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Last extension level in the chain, holding only arbitrary child elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingOptions20Extension4 : XmlContract
    {
        
        private System.Xml.XmlElement[] anyField;


        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "ImagingOptions20Extension4";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Whatever was collected is written back through WriteAny, and there are no named members
        /// to interleave with it.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every child element is appended to anyField and true is returned, with no check of name
        /// or namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the array that ReadXmlElement filled through Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}
