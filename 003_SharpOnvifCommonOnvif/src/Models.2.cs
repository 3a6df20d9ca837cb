/*
 * Holds ONVIF schema data types (vectors, vehicle descriptions, video analytics configuration and
 * streams, video attributes and decoder options), each mapping its fields to and from XML by
 * overriding the XmlContract hooks. Attributes are emitted by WriteXmlAttributes and child
 * elements by WriteXmlContent, in the fixed order given by the Order values on the properties.
 * Reading dispatches each attribute or child element by local name and namespace URI to
 * ReadXmlAttribute or ReadXmlElement, and EndXmlRead finishes the object. Where a type has Any or
 * AnyAttr arrays, unrecognised nodes are grown into them one at a time with reader.Append, passed
 * to reader.Trim at the end, and written back on output.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Two-component vector carried entirely in unqualified x and y attributes; it has no child
    /// content and no extension arrays, so any other attribute is reported as unhandled.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Vector : SharpOnvifCommon.Xml.XmlContract {
        
        private float xField;
        
        private float yField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }

        /// <summary>
        /// Schema type identity reported to the XmlContract base; the namespace matches the
        /// XmlTypeAttribute on the class.
        /// </summary>
        protected override string XmlTypeName { get { return "Vector"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Both attributes are always written, even when a value is still the default 0, because a
        /// float field has no unset state here; each value is converted with writer.ToXml first.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "x", writer.ToXml(this.xField));
            writer.WriteAttributeString(null, "y", writer.ToXml(this.yField));
        }

        /// <summary>
        /// Returns true only for an unqualified attribute named x or y, after parsing its text with
        /// reader.ToSingle; a prefixed x or y (non-empty NamespaceUri) breaks out of the switch and
        /// returns false like any other name, leaving the object unchanged.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "x":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.xField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "y":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.yField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// One-component vector: a float x plus a space attribute typed as anyURI, both held as
    /// unqualified attributes with no child content.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Vector1D : SharpOnvifCommon.Xml.XmlContract {
        
        private float xField;
        
        private string spaceField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string space {
            get {
                return this.spaceField;
            }
            set {
                this.spaceField = value;
            }
        }

        protected override string XmlTypeName { get { return "Vector1D"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// x goes through writer.ToXml, while space is written as the raw stored string with no
        /// conversion, including when it is null.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "x", writer.ToXml(this.xField));
            writer.WriteAttributeString(null, "space", this.spaceField);
        }

        /// <summary>
        /// Mirrors the write side: x is parsed as a float, space is kept verbatim; both must be
        /// unqualified, and every other attribute returns false.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "x":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.xField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "space":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.spaceField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Two-component vector like Vector, plus the same anyURI space attribute as Vector1D; all
    /// three values live in unqualified attributes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Vector2D : SharpOnvifCommon.Xml.XmlContract {
        
        private float xField;
        
        private float yField;
        
        private string spaceField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string space {
            get {
                return this.spaceField;
            }
            set {
                this.spaceField = value;
            }
        }

        protected override string XmlTypeName { get { return "Vector2D"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes x, y, then space; x and y always appear, and space is passed exactly as stored.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "x", writer.ToXml(this.xField));
            writer.WriteAttributeString(null, "y", writer.ToXml(this.yField));
            writer.WriteAttributeString(null, "space", this.spaceField);
        }

        /// <summary>
        /// Each recognised name is accepted only without a namespace; for example an attribute
        /// y="-0.5" sets yField to -0.5f and returns true, while a namespaced y or an unknown name
        /// returns false and changes nothing.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "x":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.xField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "y":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.yField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    break;
                case "space":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.spaceField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Describes a vehicle through four optional child objects, each read and written as a nested
    /// contract, with open-ended extension elements and attributes kept alongside.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VehicleInfo : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Type, Brand and Model share the StringLikelihood element type, so only the element name
        /// tells them apart when reading.
        /// </summary>
        private StringLikelihood typeField;
        
        private StringLikelihood brandField;
        
        private StringLikelihood modelField;
        
        private ColorDescriptor colorField;
        
        /// <summary>
        /// Child elements this class does not recognise, kept in arrival order and written back
        /// after Color so they stay last in the sequence.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Every attribute on the element ends up here, since this class defines no attributes of
        /// its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public StringLikelihood Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StringLikelihood Brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public StringLikelihood Model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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

        protected override string XmlTypeName { get { return "VehicleInfo"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Only the captured extra attributes exist to write; there are no typed attributes.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Order matters: Type, Brand, Model, Color, then the extension elements, matching the
        /// Order values on the properties; reordering these calls would change the element sequence
        /// on output.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Type", this.typeField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Brand", this.brandField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Model", this.modelField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every attribute unconditionally: each is read with ReadAnyAttribute and appended
        /// to anyAttrField, and true is returned so no attribute is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Known names in the ONVIF schema namespace build a fresh object through
        /// ReadElementObject, and a repeated Type element simply replaces the earlier one. Anything
        /// else, including a known name in another namespace, falls out of the switch and is
        /// captured into anyField, so this method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory lambda hands ReadElementObject a new StringLikelihood to
                        // fill, so each read produces its own instance.
                        this.typeField = reader.ReadElementObject(() => { return new StringLikelihood(); });
                        return true;
                    }
                    break;
                case "Brand":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.brandField = reader.ReadElementObject(() => { return new StringLikelihood(); });
                        return true;
                    }
                    break;
                case "Model":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.modelField = reader.ReadElementObject(() => { return new StringLikelihood(); });
                        return true;
                    }
                    break;
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.colorField = reader.ReadElementObject(() => { return new ColorDescriptor(); });
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once the element has been read; both arrays filled through Append are passed to
        /// reader.Trim, the same finishing step each class here applies to every array it appends
        /// to.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Extends ConfigurationEntity with analytics engine and rule engine settings; each hook defers
    /// to the base class at a fixed point so inherited attributes and elements keep their place.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAnalyticsConfiguration : ConfigurationEntity {
        
        private AnalyticsEngineConfiguration analyticsEngineConfigurationField;
        
        private RuleEngineConfiguration ruleEngineConfigurationField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnalyticsEngineConfiguration AnalyticsEngineConfiguration {
            get {
                return this.analyticsEngineConfigurationField;
            }
            set {
                this.analyticsEngineConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public RuleEngineConfiguration RuleEngineConfiguration {
            get {
                return this.ruleEngineConfigurationField;
            }
            set {
                this.ruleEngineConfigurationField = value;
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

        protected override string XmlTypeName { get { return "VideoAnalyticsConfiguration"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Base attributes are written before the captured extra attributes.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Inherited child elements are written first, then this class's two engine elements, then
        /// extensions; moving the base call would emit the engine elements ahead of the inherited
        /// ones and break the sequence order.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration", this.analyticsEngineConfigurationField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RuleEngineConfiguration", this.ruleEngineConfigurationField, "http://www.onvif.org/ver10/schema", "RuleEngineConfiguration");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// The base class gets first claim on every attribute, and only what it declines is stored
        /// in anyAttrField; because that fallback always returns true, no attribute leaves this
        /// method unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (base.ReadXmlAttribute(reader))
                return true;

            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Checks run in this order: this class's two elements in the ONVIF namespace, then the
        /// base class's elements, then extension capture. An unknown element therefore reaches
        /// anyField only after ConfigurationEntity has declined it, and the method always returns
        /// true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AnalyticsEngineConfiguration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.analyticsEngineConfigurationField = reader.ReadElementObject(() => { return new AnalyticsEngineConfiguration(); });
                        return true;
                    }
                    break;
                case "RuleEngineConfiguration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.ruleEngineConfigurationField = reader.ReadElementObject(() => { return new RuleEngineConfiguration(); });
                        return true;
                    }
                    break;
            }
            if (base.ReadXmlElement(reader))
                return true;

            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// The base class finishes its own read before this class trims its two extension arrays.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Holds a mixed sequence of Frame, Extension and unrecognised elements in document order, as
    /// two parallel arrays: the objects themselves and an ItemsChoiceType1 tag naming the kind of
    /// each.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAnalyticsStream : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// After a read each entry is a Frame, a VideoAnalyticsStreamExtension or an XmlElement;
        /// since the type is object[], a caller setting Items directly can store other types too.
        /// </summary>
        private object[] itemsField;
        
        /// <summary>
        /// Parallel to itemsField: entry i tags item i. ReadXmlElement appends to both arrays for
        /// every child, so their lengths match after a read.
        /// </summary>
        private ItemsChoiceType1[] itemsElementNameField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Extension", typeof(VideoAnalyticsStreamExtension), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Frame", typeof(Frame), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        protected override string XmlTypeName { get { return "VideoAnalyticsStream"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Walks the items in order and picks the element name from each item's runtime type, not
        /// from ItemsElementName, so the tag array plays no part in writing. An entry of any other
        /// type, or a null entry, matches none of the checks and writes nothing, and a null array
        /// writes no content. For items [Frame, XmlElement, Frame] the output is Frame, the raw
        /// element, then Frame, keeping the read order.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (itemsField != null)
            {
                for (int i = 0; i < itemsField.Length; i++)
                {
                    if (itemsField[i] is Frame)
                    {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "Frame", (Frame)itemsField[i], "http://www.onvif.org/ver10/schema", "Frame");
                        continue;
                    }
                    if (itemsField[i] is VideoAnalyticsStreamExtension)
                    {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", (VideoAnalyticsStreamExtension)itemsField[i], "http://www.onvif.org/ver10/schema", "VideoAnalyticsStreamExtension");
                        continue;
                    }
                    // Unrecognised elements were stored as XmlElement on read, so they go out raw
                    // through XmlElement.WriteTo on writer.Xml rather than through WriteElement.
                    if (itemsField[i] is System.Xml.XmlElement)
                    {
                        ((System.Xml.XmlElement)itemsField[i]).WriteTo(writer.Xml);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Every child is accepted and appended, so arrival order is kept across kinds. For
        /// example, children Frame, a foreign Foo, then Extension give itemsField [Frame,
        /// XmlElement, VideoAnalyticsStreamExtension] and itemsElementNameField [Frame, Item,
        /// Extension]. A Frame or Extension in another namespace falls through to the generic
        /// branch and is tagged Item.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Frame":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.itemsField, reader.ReadElementObject(() => { return new Frame(); }));
                        // The tag is appended right after its item; skipping one would shift every
                        // later tag against its object.
                        reader.Append(ref this.itemsElementNameField, ItemsChoiceType1.Frame);
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.itemsField, reader.ReadElementObject(() => { return new VideoAnalyticsStreamExtension(); }));
                        reader.Append(ref this.itemsElementNameField, ItemsChoiceType1.Extension);
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.itemsField, reader.ReadAnyElement());
            reader.Append(ref this.itemsElementNameField, ItemsChoiceType1.Item);
            return true;
        }

        /// <summary>
        /// Both parallel arrays are trimmed together, as they were appended together.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.itemsField);
            reader.Trim(ref this.itemsElementNameField);
        }
    }
    
    /// <summary>
    /// Pure extension holder: every child element, whatever its name or namespace, is kept as an
    /// XmlElement and written back unchanged in the same order; it overrides no attribute hook.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAnalyticsStreamExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "VideoAnalyticsStreamExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so no child is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// Describes a video stream's bitrate, size, encoding and frame rate as simple-text child
    /// elements, of which only Bitrate is optional.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAttributes : SharpOnvifCommon.Xml.XmlContract {
        
        private int bitrateField;

        /// <summary>
        /// Tracks whether Bitrate is present; an int cannot be null, so without this flag a missing
        /// Bitrate and a Bitrate of 0 would look the same. Reading sets it and writing checks it.
        /// </summary>
        private bool bitrateFieldSpecified;

        private int widthField;
        
        private int heightField;
        
        private string encodingField;
        
        private float framerateField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Bitrate {
            get {
                return this.bitrateField;
            }
            set {
                this.bitrateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BitrateSpecified {
            get {
                return this.bitrateFieldSpecified;
            }
            set {
                this.bitrateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public float Framerate {
            get {
                return this.framerateField;
            }
            set {
                this.framerateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=5)]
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

        protected override string XmlTypeName { get { return "VideoAttributes"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Bitrate is written only when BitrateSpecified is true, while Width, Height, Encoding and
        /// Framerate are always written, so an unset Width goes out as 0. For example Width=1280,
        /// Height=720, Framerate=25 with the flag false yields Width, Height, Encoding and
        /// Framerate elements and no Bitrate.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.bitrateFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(this.bitrateField));
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Width", writer.ToXml(this.widthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Height", writer.ToXml(this.heightField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Framerate", writer.ToXml(this.framerateField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every attribute into anyAttrField, since no typed attributes are defined.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each known element is parsed from its text: Bitrate, Width and Height with
        /// reader.ToInt32, Framerate with reader.ToSingle, and Encoding kept as text. Reading
        /// Bitrate also raises the Specified flag, which lets a later write emit it again. Unknown
        /// names and known names in another namespace are all appended to anyField, so the method
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Bitrate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.bitrateField = reader.ToInt32(reader.ReadElementText());
                        this.bitrateFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Width":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.widthField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Height":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.heightField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Encoding":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.encodingField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Framerate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.framerateField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Groups per-codec decoder options for JPEG, H.264 and MPEG-4 plus an extension object, each
    /// an optional nested contract, and keeps unknown attributes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoDecoderConfigurationOptions : SharpOnvifCommon.Xml.XmlContract {
        
        private JpegDecOptions jpegDecOptionsField;
        
        private H264DecOptions h264DecOptionsField;
        
        private Mpeg4DecOptions mpeg4DecOptionsField;
        
        private VideoDecoderConfigurationOptionsExtension extensionField;
        
        /// <summary>
        /// Unlike most types here there is no anyField, so unknown child elements are not stored by
        /// this class.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public JpegDecOptions JpegDecOptions {
            get {
                return this.jpegDecOptionsField;
            }
            set {
                this.jpegDecOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public H264DecOptions H264DecOptions {
            get {
                return this.h264DecOptionsField;
            }
            set {
                this.h264DecOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Mpeg4DecOptions Mpeg4DecOptions {
            get {
                return this.mpeg4DecOptionsField;
            }
            set {
                this.mpeg4DecOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VideoDecoderConfigurationOptionsExtension Extension {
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

        protected override string XmlTypeName { get { return "VideoDecoderConfigurationOptions"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the three codec option objects and then Extension, in the Order given on the
        /// properties; there is no WriteAny call because no extension elements are kept.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "JpegDecOptions", this.jpegDecOptionsField, "http://www.onvif.org/ver10/schema", "JpegDecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "H264DecOptions", this.h264DecOptionsField, "http://www.onvif.org/ver10/schema", "H264DecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Mpeg4DecOptions", this.mpeg4DecOptionsField, "http://www.onvif.org/ver10/schema", "Mpeg4DecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "VideoDecoderConfigurationOptionsExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Only the four known elements in the ONVIF namespace are consumed; any other child, or a
        /// known name from another namespace, returns false and is left unhandled by this class.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "JpegDecOptions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.jpegDecOptionsField = reader.ReadElementObject(() => { return new JpegDecOptions(); });
                        return true;
                    }
                    break;
                case "H264DecOptions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.h264DecOptionsField = reader.ReadElementObject(() => { return new H264DecOptions(); });
                        return true;
                    }
                    break;
                case "Mpeg4DecOptions":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.mpeg4DecOptionsField = reader.ReadElementObject(() => { return new Mpeg4DecOptions(); });
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => { return new VideoDecoderConfigurationOptionsExtension(); });
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only the attribute array is built with Append here, so it is the only one trimmed.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Like VideoAnalyticsStreamExtension, holds every child element as an XmlElement and writes
    /// them back in order; it has no typed members.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoDecoderConfigurationOptionsExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "VideoDecoderConfigurationOptionsExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so any child of this element, regardless of name or namespace, ends
        /// up in anyField.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}
