/*
 * Holds one set of imaging parameters in the ver10 schema namespace and maps it to and from XML
 * through the XmlContract overrides at the end of the class. WriteXmlContent emits child elements
 * in the same sequence as the Order values 0 to 10. ReadXmlElement dispatches each incoming child
 * by local name and namespace, and ReadXmlAttribute collects every attribute. Four floats and the
 * IR cut filter mode each pair with a Specified flag shared by both sides: the writer emits the
 * element only when the flag is true, and the reader sets the flag whenever it parses the element.
 * EndXmlRead hands the collected attribute array to reader.Trim by reference.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettings20 : XmlContract {
        
        /// <summary>
        /// Complex members like this one have no Specified flag. They are written through
        /// writer.WriteElement with their element name and schema type name, and read by
        /// ReadElementObject into a fresh BacklightCompensation20.
        /// </summary>
        private BacklightCompensation20 backlightCompensationField;
        
        /// <summary>
        /// Brightness, ColorSaturation, Contrast and Sharpness are floats, so the default of 0
        /// cannot mark absence. The paired Specified field decides whether the element is written
        /// at all.
        /// </summary>
        private float brightnessField;
        
        /// <summary>
        /// ReadXmlElement sets this to true whenever a Brightness element is parsed. Code that
        /// assigns Brightness must also set BrightnessSpecified, or WriteXmlContent omits the
        /// element. Example: Brightness = 50 with the flag still false produces no Brightness
        /// element.
        /// </summary>
        private bool brightnessFieldSpecified;
        
        private float colorSaturationField;
        
        private bool colorSaturationFieldSpecified;
        
        private float contrastField;
        
        private bool contrastFieldSpecified;
        
        private Exposure20 exposureField;
        
        /// <summary>
        /// The element is named Focus, but WriteElement is given FocusConfiguration20 as its schema
        /// type name.
        /// </summary>
        private FocusConfiguration20 focusField;
        
        /// <summary>
        /// This enum value goes through EnumXml: ToXml on write and ParseIrCutFilterMode on read.
        /// Like the floats, it is written only when irCutFilterFieldSpecified is true.
        /// </summary>
        private IrCutFilterMode irCutFilterField;
        
        private bool irCutFilterFieldSpecified;
        
        private float sharpnessField;
        
        private bool sharpnessFieldSpecified;
        
        private WideDynamicRange20 wideDynamicRangeField;
        
        private WhiteBalance20 whiteBalanceField;
        
        private ImagingSettingsExtension20 extensionField;
        
        /// <summary>
        /// Collects attributes of any name and namespace. ReadXmlAttribute appends every attribute
        /// here, and WriteXmlAttributes passes the array back to the writer.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BacklightCompensation20 BacklightCompensation {
            get {
                return this.backlightCompensationField;
            }
            set {
                this.backlightCompensationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Brightness {
            get {
                return this.brightnessField;
            }
            set {
                this.brightnessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BrightnessSpecified {
            // The flag is never serialized itself; WriteXmlContent only reads it to decide whether
            // Brightness is written.
            get {
                return this.brightnessFieldSpecified;
            }
            set {
                this.brightnessFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float ColorSaturation {
            get {
                return this.colorSaturationField;
            }
            set {
                this.colorSaturationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ColorSaturationSpecified {
            get {
                return this.colorSaturationFieldSpecified;
            }
            set {
                this.colorSaturationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float Contrast {
            get {
                return this.contrastField;
            }
            set {
                this.contrastField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContrastSpecified {
            get {
                return this.contrastFieldSpecified;
            }
            set {
                this.contrastFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Exposure20 Exposure {
            get {
                return this.exposureField;
            }
            set {
                this.exposureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public FocusConfiguration20 Focus {
            get {
                return this.focusField;
            }
            set {
                this.focusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public IrCutFilterMode IrCutFilter {
            get {
                return this.irCutFilterField;
            }
            set {
                this.irCutFilterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrCutFilterSpecified {
            get {
                return this.irCutFilterFieldSpecified;
            }
            set {
                this.irCutFilterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public float Sharpness {
            get {
                return this.sharpnessField;
            }
            set {
                this.sharpnessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SharpnessSpecified {
            get {
                return this.sharpnessFieldSpecified;
            }
            set {
                this.sharpnessFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public WideDynamicRange20 WideDynamicRange {
            get {
                return this.wideDynamicRangeField;
            }
            set {
                this.wideDynamicRangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public WhiteBalance20 WhiteBalance {
            get {
                return this.whiteBalanceField;
            }
            set {
                this.whiteBalanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ImagingSettingsExtension20 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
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
        /// This name and namespace pair is the same one that ImagingSettings20's parents pass as
        /// the last two arguments to WriteElement, as this class does for its own Extension with
        /// ImagingSettingsExtension20.
        /// </summary>
        protected override string XmlTypeName => "ImagingSettings20";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The class defines no named attributes, so only the collected anyAttrField is handed to
        /// the writer.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Elements are emitted in the order of the properties' Order values, so moving a line
        /// changes the sequence in the output XML. The six complex members go through WriteElement
        /// unconditionally, while the five value members are guarded by their Specified flags.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BacklightCompensation", this.backlightCompensationField, "http://www.onvif.org/ver10/schema", "BacklightCompensation20");
            // Example: with only ContrastSpecified true, these three guarded blocks produce just a
            // Contrast element, placed between BacklightCompensation and Exposure.
            if (this.brightnessFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Brightness", writer.ToXml(this.brightnessField));
            }
            if (this.colorSaturationFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ColorSaturation", writer.ToXml(this.colorSaturationField));
            }
            if (this.contrastFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Contrast", writer.ToXml(this.contrastField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Exposure", this.exposureField, "http://www.onvif.org/ver10/schema", "Exposure20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Focus", this.focusField, "http://www.onvif.org/ver10/schema", "FocusConfiguration20");
            if (this.irCutFilterFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IrCutFilter", EnumXml.ToXml(this.irCutFilterField));
            }
            if (this.sharpnessFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Sharpness", writer.ToXml(this.sharpnessField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WideDynamicRange", this.wideDynamicRangeField, "http://www.onvif.org/ver10/schema", "WideDynamicRange20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WhiteBalance", this.whiteBalanceField, "http://www.onvif.org/ver10/schema", "WhiteBalance20");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension20");
        }

        /// <summary>
        /// Every attribute, whatever its name or namespace, is appended to anyAttrField and
        /// reported as handled by returning true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each case matches both the local name and the ver10 schema namespace. An element named
        /// Brightness in another namespace therefore falls to the default branch. Input order is
        /// free, and a repeated element overwrites the earlier value, so the last occurrence wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "BacklightCompensation" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.backlightCompensationField = reader.ReadElementObject(() => new BacklightCompensation20());
                    return true;
                case "Brightness" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The text is parsed with reader.ToSingle before the flag is set, so the flag
                    // becomes true only after parsing has returned a value.
                    this.brightnessField = reader.ToSingle(reader.ReadElementText());
                    this.brightnessFieldSpecified = true;
                    return true;
                case "ColorSaturation" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.colorSaturationField = reader.ToSingle(reader.ReadElementText());
                    this.colorSaturationFieldSpecified = true;
                    return true;
                case "Contrast" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.contrastField = reader.ToSingle(reader.ReadElementText());
                    this.contrastFieldSpecified = true;
                    return true;
                case "Exposure" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.exposureField = reader.ReadElementObject(() => new Exposure20());
                    return true;
                case "Focus" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.focusField = reader.ReadElementObject(() => new FocusConfiguration20());
                    return true;
                case "IrCutFilter" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The text is parsed through EnumXml.ParseIrCutFilterMode, the counterpart of
                    // EnumXml.ToXml used when writing.
                    this.irCutFilterField = EnumXml.ParseIrCutFilterMode(reader.ReadElementText());
                    this.irCutFilterFieldSpecified = true;
                    return true;
                case "Sharpness" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.sharpnessField = reader.ToSingle(reader.ReadElementText());
                    this.sharpnessFieldSpecified = true;
                    return true;
                case "WideDynamicRange" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.wideDynamicRangeField = reader.ReadElementObject(() => new WideDynamicRange20());
                    return true;
                case "WhiteBalance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.whiteBalanceField = reader.ReadElementObject(() => new WhiteBalance20());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new ImagingSettingsExtension20());
                    return true;
                // This class keeps no open element list, so an unrecognized child is not stored
                // here; returning false leaves it unhandled by this class.
                default:
                    return false;
            }
        }

        /// <summary>
        /// The array is passed by reference so that Trim can replace it after the appends made
        /// while reading attributes.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
