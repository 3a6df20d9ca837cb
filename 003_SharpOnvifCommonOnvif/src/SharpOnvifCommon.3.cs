/*
 * Defines hand-written XML contracts for a handful of ONVIF types: AAC decoder options, absolute
 * focus and its option ranges, face accessories, action engine event payloads and active
 * connection figures. Each class derives from XmlContract and overrides its hooks to write and
 * read its own attributes and child elements, while the XmlSerializer attributes on the properties
 * record the same element order. On write, captured attributes go out first, then the known
 * children in schema order, then any raw extension elements. On read, each child is dispatched on
 * local name and then namespace into a private backing field; unmatched children go to an Any
 * array where the class has one. EndXmlRead then passes the arrays built by Append to reader.Trim,
 * and Specified flags decide whether optional value-type elements are written.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Decoder options held as two integer lists plus open extension content. Each list is written
    /// inside a wrapper element with one Items child per value, and it is read back from the same
    /// shape. For example, a Bitrate array of {64, 128} becomes
    /// &lt;Bitrate&gt;&lt;Items&gt;64&lt;/Items&gt;&lt;Items&gt;128&lt;/Items&gt;&lt;/Bitrate&gt;.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AACDecOptions : XmlContract {
        
        /// <summary>
        /// Reading grows this array one value at a time through Append. When it is null, the
        /// Bitrate wrapper is left out on write; an empty but non-null array still writes an empty
        /// Bitrate wrapper.
        /// </summary>
        private int[] bitrateField;
        
        /// <summary>
        /// Follows the same rules as bitrateField, under the SampleRateRange wrapper.
        /// </summary>
        private int[] sampleRateRangeField;
        
        /// <summary>
        /// Holds every child element that matches neither wrapper, so it can be written back after
        /// the two lists. This includes a Bitrate or SampleRateRange element in a namespace other
        /// than the ONVIF schema one.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Holds every attribute handed to ReadXmlAttribute; WriteXmlAttributes writes them back
        /// out.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
        public int[] Bitrate {
            get {
                return this.bitrateField;
            }
            set {
                this.bitrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
        public int[] SampleRateRange {
            get {
                return this.sampleRateRangeField;
            }
            set {
                this.sampleRateRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
        /// XmlTypeName and XmlTypeNamespace report the schema type to XmlContract; the namespace
        /// repeats the one in the class's XmlTypeAttribute.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "AACDecOptions";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Writes Bitrate, then SampleRateRange, then the extension elements, following the Order
        /// values on the properties. Reading does not depend on this order.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if ((this.bitrateField != null)) {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "Bitrate");
                // Each integer is turned into text by writer.ToXml and written as its own Items
                // element inside the open wrapper, which WriteEndElement then closes.
                for (int i = 0; (i < this.bitrateField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.bitrateField[i]));
                }
                writer.WriteEndElement();
            }
            if ((this.sampleRateRangeField != null)) {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateRange");
                for (int i = 0; (i < this.sampleRateRangeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.sampleRateRangeField[i]));
                }
                writer.WriteEndElement();
            }
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Keeps every attribute it is given and returns true for each one, so no attribute
        /// reaching this hook is turned away.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Matches on local name first and checks the namespace second. A known name in a foreign
        /// namespace breaks out of the switch and is stored as a raw element rather than parsed as
        /// a list.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Bitrate":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // ReadWrappedArray runs the lambda for the Items children of the wrapper.
                        // Each element's text is parsed with ToInt32 and appended, so
                        // <Bitrate><Items>8</Items><Items>16</Items></Bitrate> leaves bitrateField
                        // holding {8, 16}.
                        reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref this.bitrateField, reader.ToInt32(reader.ReadElementText()))); // int
                        return true;
                    }
                    break;
                case "SampleRateRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref this.sampleRateRangeField, reader.ToInt32(reader.ReadElementText()))); // int
                        return true;
                    }
                    break;
            }
            // Every element not consumed by a case above lands here, which is why this method
            // returns true for every element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Hands every array built by Append to reader.Trim once reading is done, including both
        /// integer lists as well as the two extension arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.bitrateField);
            reader.Trim(ref this.sampleRateRangeField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Target focus position with an optional speed. The class has no Any array, so unknown
    /// children are not captured and are instead reported back by returning false.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AbsoluteFocus : XmlContract {
        
        /// <summary>
        /// Written on every call to WriteXmlContent with no flag guarding it, so a position that
        /// was never set goes out as 0.
        /// </summary>
        private float positionField;
        
        private float speedField;
        
        /// <summary>
        /// Decides whether Speed is written. Setting Speed alone does not raise it, so new
        /// AbsoluteFocus { Position = 0.5f, Speed = 1f } writes only Position until SpeedSpecified
        /// is also set to true.
        /// </summary>
        private bool speedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedSpecified {
            get {
                return this.speedFieldSpecified;
            }
            set {
                this.speedFieldSpecified = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "AbsoluteFocus";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        /// <summary>
        /// Position is emitted unconditionally and Speed only under its flag. A reader of this
        /// output must therefore treat Speed as optional.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(this.positionField));
            if (this.speedFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(this.speedField));
            }
        }
        /// <summary>
        /// Either child may come first. If Position is absent from the input, positionField keeps
        /// whatever value the instance already held.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Position":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.positionField = reader.ToSingle(reader.ReadElementText()); // float
                        return true;
                    }
                    break;
                case "Speed":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.speedField = reader.ToSingle(reader.ReadElementText()); // float
                        // The flag is raised together with the value, so a Speed that was read is
                        // written again on output, even when the value is 0.
                        this.speedFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Unmatched names and foreign-namespace children end here with false, since this type
            // has nowhere to keep them.
            return false;
        }
    }
    
    /// <summary>
    /// Ranges that bound the absolute focus position and speed, each held as a nested FloatRange
    /// object.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AbsoluteFocusOptions : XmlContract {
        
        private FloatRange positionField;
        
        private FloatRange speedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FloatRange Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "AbsoluteFocusOptions";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            // Both ranges are passed to WriteElement with FloatRange's type name and namespace. No
            // Specified flag guards them, unlike AbsoluteFocus.Speed.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Position", this.positionField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed", this.speedField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Position":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // ReadElementObject takes a factory, so a fresh FloatRange is created for
                        // each element and assigned here. A second Position element in the input
                        // replaces the first rather than adding to it.
                        this.positionField = reader.ReadElementObject(() => new FloatRange()); // FloatRange
                        return true;
                    }
                    break;
                case "Speed":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.speedField = reader.ReadElementObject(() => new FloatRange()); // FloatRange
                        return true;
                    }
                    break;
            }
            // With no extension array in this class, any other child is reported back by returning
            // false.
            return false;
        }
    }
    
    /// <summary>
    /// Face accessories held as eight optional AccessoryDescription children, all in the humanface
    /// analytics namespace, followed by open extension content.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class Accessory : XmlContract {
        
        private AccessoryDescription opticalsField;
        
        private AccessoryDescription hatField;
        
        private AccessoryDescription maskField;
        
        private AccessoryDescription hijabField;
        
        private AccessoryDescription helmetField;
        
        private AccessoryDescription kerchiefField;
        
        private AccessoryDescription rightEyePatchField;
        
        private AccessoryDescription leftEyePatchField;
        
        /// <summary>
        /// Receives every child the switch does not match, including a known accessory name whose
        /// namespace is not humanface.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute passed to ReadXmlAttribute; WriteXmlAttributes writes them
        /// back.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AccessoryDescription Opticals {
            get {
                return this.opticalsField;
            }
            set {
                this.opticalsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AccessoryDescription Hat {
            get {
                return this.hatField;
            }
            set {
                this.hatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AccessoryDescription Mask {
            get {
                return this.maskField;
            }
            set {
                this.maskField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AccessoryDescription Hijab {
            get {
                return this.hijabField;
            }
            set {
                this.hijabField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AccessoryDescription Helmet {
            get {
                return this.helmetField;
            }
            set {
                this.helmetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AccessoryDescription Kerchief {
            get {
                return this.kerchiefField;
            }
            set {
                this.kerchiefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public AccessoryDescription RightEyePatch {
            get {
                return this.rightEyePatchField;
            }
            set {
                this.rightEyePatchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public AccessoryDescription LeftEyePatch {
            get {
                return this.leftEyePatchField;
            }
            set {
                this.leftEyePatchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=8)]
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
        protected override string XmlTypeName {
            get {
                return "Accessory";
            }
        }
        /// <summary>
        /// Unlike the ver10 schema types in this namespace block, this type and its children use
        /// the humanface analytics namespace for both element and type names.
        /// </summary>
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanface";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Writes the eight descriptions in the fixed sequence set by Order 0 to 7, then the
        /// extension elements that sit at Order 8.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Opticals", this.opticalsField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Hat", this.hatField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Mask", this.maskField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Hijab", this.hijabField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Helmet", this.helmetField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Kerchief", this.kerchiefField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "RightEyePatch", this.rightEyePatchField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "LeftEyePatch", this.leftEyePatchField, "http://www.onvif.org/ver20/analytics/humanface", "AccessoryDescription");
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Every case has the same shape: match the name, confirm the humanface namespace, then
        /// read a new AccessoryDescription into the field. A Hat element in the ver10 schema
        /// namespace fails the check and is appended to anyField instead.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Opticals":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.opticalsField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "Hat":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.hatField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "Mask":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.maskField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "Hijab":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.hijabField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "Helmet":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.helmetField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "Kerchief":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.kerchiefField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "RightEyePatch":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.rightEyePatchField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
                case "LeftEyePatch":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.leftEyePatchField = reader.ReadElementObject(() => new AccessoryDescription()); // AccessoryDescription
                        return true;
                    }
                    break;
            }
            // The fallback for every unmatched child, so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Only the two extension arrays are trimmed; each accessory field holds a single object
        /// that is assigned, not appended.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// One accessory: whether it is worn, its color and a free-text subtype, followed by open
    /// extension content.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class AccessoryDescription : XmlContract {
        
        private bool wearField;
        
        /// <summary>
        /// Guards the Wear element on write. Because bool defaults to false, this flag is what
        /// tells "not worn" apart from "not stated".
        /// </summary>
        private bool wearFieldSpecified;
        
        private ColorDescriptor colorField;
        
        private string subtypeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Wear {
            get {
                return this.wearField;
            }
            set {
                this.wearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WearSpecified {
            get {
                return this.wearFieldSpecified;
            }
            set {
                this.wearFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Subtype {
            get {
                return this.subtypeField;
            }
            set {
                this.subtypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
        protected override string XmlTypeName {
            get {
                return "AccessoryDescription";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanface";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Wear appears only when its flag is set. Color and Subtype are passed to the writer on
        /// every call.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.wearFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Wear", writer.ToXml(this.wearField));
            }
            // The Color element sits in the humanface namespace while its type, ColorDescriptor,
            // comes from the ver10 schema namespace. That is why the element and type namespace
            // pairs are passed separately.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // The string goes to WriteElementString as it is, with no ToXml conversion, unlike the
            // value-type fields.
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Subtype", this.subtypeField);
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Wear":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        // ToBoolean converts the element text. The flag is raised next so that a
                        // parsed false is still written back, rather than dropped as a default.
                        this.wearField = reader.ToBoolean(reader.ReadElementText()); // bool
                        this.wearFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Color":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        // The namespace checked is humanface, which matches how WriteXmlContent
                        // writes the element, not the ver10 schema namespace of its type.
                        this.colorField = reader.ReadElementObject(() => new ColorDescriptor()); // ColorDescriptor
                        return true;
                    }
                    break;
                case "Subtype":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                        // The raw element text is kept as the subtype with no further parsing.
                        this.subtypeField = reader.ReadElementText(); // string
                        return true;
                    }
                    break;
            }
            // Receives whatever the three cases did not claim, so every child is accepted.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Request, response and fault details typed from the SOAP envelope namespace, plus an
    /// extension object. The class accepts open attributes but has no open element array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ActionEngineEventPayload : XmlContract {
        
        private Envelope requestInfoField;
        
        private Envelope responseInfoField;
        
        private Fault faultField;
        
        private ActionEngineEventPayloadExtension extensionField;
        
        /// <summary>
        /// The only array in this class; it receives every attribute passed to ReadXmlAttribute.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Envelope RequestInfo {
            get {
                return this.requestInfoField;
            }
            set {
                this.requestInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Envelope ResponseInfo {
            get {
                return this.responseInfoField;
            }
            set {
                this.responseInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Fault Fault {
            get {
                return this.faultField;
            }
            set {
                this.faultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ActionEngineEventPayloadExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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
        protected override string XmlTypeName {
            get {
                return "ActionEngineEventPayload";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            // All four child elements are named in the ver10 schema namespace. RequestInfo,
            // ResponseInfo and Fault are typed from the SOAP 1.2 envelope namespace, while
            // Extension keeps a ver10 schema type.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RequestInfo", this.requestInfoField, "http://www.w3.org/2003/05/soap-envelope", "Envelope");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ResponseInfo", this.responseInfoField, "http://www.w3.org/2003/05/soap-envelope", "Envelope");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Fault", this.faultField, "http://www.w3.org/2003/05/soap-envelope", "Fault");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ActionEngineEventPayloadExtension");
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Dispatch checks the element namespace, ver10 schema, not the SOAP namespace of the type
        /// being built.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "RequestInfo":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.requestInfoField = reader.ReadElementObject(() => new Envelope()); // Envelope
                        return true;
                    }
                    break;
                case "ResponseInfo":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.responseInfoField = reader.ReadElementObject(() => new Envelope()); // Envelope
                        return true;
                    }
                    break;
                case "Fault":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Builds a new Fault object from the element's content and assigns it,
                        // replacing any earlier value.
                        this.faultField = reader.ReadElementObject(() => new Fault()); // Fault
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(() => new ActionEngineEventPayloadExtension()); // ActionEngineEventPayloadExtension
                        return true;
                    }
                    break;
            }
            // With no anyField, an unmatched child is not stored; false reports it back to the
            // caller.
            return false;
        }
        /// <summary>
        /// Only the attribute array is built through Append here, so it is the only one passed to
        /// Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Pure extension point with no named children: every element and every attribute it receives
    /// is kept raw and written back unchanged.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ActionEngineEventPayloadExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        protected override string XmlTypeName {
            get {
                return "ActionEngineEventPayloadExtension";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Writes only the captured elements; the attributes are handled separately by
        /// WriteXmlAttributes.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Takes every child without looking at its name or namespace, appends it to anyField and
        /// returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Current bitrate and frame rate figures, both written on every call, followed by open
    /// extension content.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ActiveConnection : XmlContract {
        
        /// <summary>
        /// Has no Specified flag, so a value that was never set is written as 0, the same as a
        /// measured zero.
        /// </summary>
        private float currentBitrateField;
        
        private float currentFpsField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float CurrentBitrate {
            get {
                return this.currentBitrateField;
            }
            set {
                this.currentBitrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float CurrentFps {
            get {
                return this.currentFpsField;
            }
            set {
                this.currentFpsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
        protected override string XmlTypeName {
            get {
                return "ActiveConnection";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// The two floats go out first through writer.ToXml, and the extension elements follow, in
        /// the Order values given on the properties.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CurrentBitrate", writer.ToXml(this.currentBitrateField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CurrentFps", writer.ToXml(this.currentFpsField));
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// The children may arrive in any order. A repeated CurrentBitrate or CurrentFps simply
        /// overwrites the value read earlier.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "CurrentBitrate":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The text is converted with ToSingle and stored directly; no flag records
                        // that the element was present.
                        this.currentBitrateField = reader.ToSingle(reader.ReadElementText()); // float
                        return true;
                    }
                    break;
                case "CurrentFps":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.currentFpsField = reader.ToSingle(reader.ReadElementText()); // float
                        return true;
                    }
                    break;
            }
            // A known name in a foreign namespace, or any other child, is kept as a raw element
            // instead of being parsed.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Passes both extension arrays, built by Append while reading, to reader.Trim after the
        /// last child.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
