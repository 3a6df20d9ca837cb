/*
 * Models a set of imaging settings in the ONVIF schema namespace and reads and writes them as XML
 * through the XmlContract hooks. The float and enum members are value types, so each has a paired
 * Specified flag that decides whether its element is written, and reading an element sets its
 * flag. Nested settings objects are handed to their own contracts through WriteElement and
 * ReadElementObject, and every attribute on the element is collected into AnyAttr.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml;
    using System.Xml.Serialization;


    /// <summary>
    /// Unlike ImagingOptions20, which holds ranges, this class holds single values. The float and
    /// IrCutFilterMode members cannot be null, so a bool field beside each one records whether it
    /// is present.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettings : XmlContract
    {
        
        private BacklightCompensation backlightCompensationField;
        
        /// <summary>
        /// Defaults to 0 with brightnessFieldSpecified false, so a new object writes no Brightness
        /// element.
        /// </summary>
        private float brightnessField;

        private bool brightnessFieldSpecified;
        
        private float colorSaturationField;

        private bool colorSaturationFieldSpecified;
        
        private float contrastField;

        private bool contrastFieldSpecified;
        
        private Exposure exposureField;
        
        private FocusConfiguration focusField;
        
        /// <summary>
        /// A single mode, in contrast to the array of modes in ImagingOptions20. It is written only
        /// when irCutFilterFieldSpecified is true.
        /// </summary>
        private IrCutFilterMode irCutFilterField;

        private bool irCutFilterFieldSpecified;
        
        private float sharpnessField;

        private bool sharpnessFieldSpecified;
        
        private WideDynamicRange wideDynamicRangeField;
        
        private WhiteBalance whiteBalanceField;
        
        private ImagingSettingsExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        /// Setting this property does not set BrightnessSpecified. Callers must set both, or the
        /// value is dropped on write: Brightness = 50 with the flag still false produces no
        /// Brightness element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        /// XmlIgnore keeps the flag out of XmlSerializer output. In WriteXmlContent it decides
        /// whether the Brightness element is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
        
        /// <summary>
        /// Same rule as Brightness: ColorSaturationSpecified must also be true for the value to be
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        /// Assigning a mode here does not mark it present; IrCutFilterSpecified has to be set as
        /// well.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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

        protected override string XmlTypeName => "ImagingSettings";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only the collected attributes are written, because the type has no named attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes elements in Order 0 through 10. Optional scalars are skipped when their flag is
        /// false, so an object with only ContrastSpecified true writes Contrast but no Brightness,
        /// ColorSaturation, IrCutFilter or Sharpness element. Nested objects are always passed to
        /// WriteElement without a check here.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensation");
            // writer.ToXml turns the float into element text, and ReadXmlElement parses it back
            // with reader.ToSingle.
            if (this.brightnessFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Brightness", writer.ToXml(this.brightnessField));
            if (this.colorSaturationFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ColorSaturation", writer.ToXml(this.colorSaturationField));
            if (this.contrastFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Contrast", writer.ToXml(this.contrastField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "Exposure");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusConfiguration");
            // EnumXml.ToXml produces the text that EnumXml.ParseIrCutFilterMode reads back in
            // ReadXmlElement.
            if (this.irCutFilterFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilter", EnumXml.ToXml(this.irCutFilterField));
            if (this.sharpnessFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Sharpness", writer.ToXml(this.sharpnessField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalance");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension");
        }

        /// <summary>
        /// Every attribute is appended and accepted, so anyAttrField receives all of them.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches by local name and then by the schema namespace, and returns false otherwise.
        /// Children may come in any order, and a repeated element overwrites the value read before
        /// it.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "BacklightCompensation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.backlightCompensationField = reader.ReadElementObject(() => new BacklightCompensation());
                        return true;
                    }
                    break;
                case "Brightness":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The flag is set only after ToSingle returns, so if parsing throws, the
                        // flag keeps its previous state. Once set, a value read from XML is
                        // written out again on the next serialization.
                        this.brightnessField = reader.ToSingle(reader.ReadElementText());
                        this.brightnessFieldSpecified = true;
                        return true;
                    }
                    break;
                case "ColorSaturation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.colorSaturationField = reader.ToSingle(reader.ReadElementText());
                        this.colorSaturationFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Contrast":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.contrastField = reader.ToSingle(reader.ReadElementText());
                        this.contrastFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Exposure":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.exposureField = reader.ReadElementObject(() => new Exposure());
                        return true;
                    }
                    break;
                case "Focus":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.focusField = reader.ReadElementObject(() => new FocusConfiguration());
                        return true;
                    }
                    break;
                case "IrCutFilter":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The enum is parsed before its flag is set, in the same order as the
                        // float members.
                        this.irCutFilterField = EnumXml.ParseIrCutFilterMode(reader.ReadElementText());
                        this.irCutFilterFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Sharpness":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.sharpnessField = reader.ToSingle(reader.ReadElementText());
                        this.sharpnessFieldSpecified = true;
                        return true;
                    }
                    break;
                case "WideDynamicRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.wideDynamicRangeField = reader.ReadElementObject(() => new WideDynamicRange());
                        return true;
                    }
                    break;
                case "WhiteBalance":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.whiteBalanceField = reader.ReadElementObject(() => new WhiteBalance());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new ImagingSettingsExtension());
                        return true;
                    }
                    break;
            }
            // Unknown names and known names outside the schema namespace end here and change
            // nothing on this object.
            return false;
        }

        /// <summary>
        /// anyAttrField is the only array grown with Append in this class, so it is the only one
        /// trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
