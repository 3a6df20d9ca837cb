/*
 * Maps several types from the ONVIF schema namespace to and from XML through overrides of the
 * XmlContract hooks: a duration range, dynamic DNS information and its extension, an EAP method
 * configuration, an electronic flip setting, and the list of supported flip modes. Each class
 * keeps its data in private fields and exposes them as properties carrying XmlSerializer
 * attributes. The same fields are also written and read by hand in the overrides. Writing emits
 * attributes from the catch-all attribute array, then child elements in the order given by the
 * Order attributes. Reading takes one attribute or child element per call, collects repeated items
 * with Append, and passes those arrays to Trim in EndXmlRead once reading ends.
 */
namespace SharpOnvifCommon.Onvif {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// The DurationRange describes an range from the minimum to the maximum of elapsed time.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DurationRange : XmlContract {
        
        /// <summary>
        /// Holds the lexical text of an xs:duration as a string. Nothing parses or range-checks it,
        /// so a value such as PT5S is kept and written back exactly as received, and Min is not
        /// checked against Max.
        /// </summary>
        private string minField;
        
        private string maxField;
        
        /// <summary>
        /// The beginning of the range.
        /// </summary>
        [XmlElement(Order=0, DataType="duration")]
        public string Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        /// <summary>
        /// The end of the range.
        /// </summary>
        [XmlElement(Order=1, DataType="duration")]
        public string Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        /// <summary>
        /// Element type name and namespace reported to XmlContract; the namespace repeats the one
        /// in the XmlType attribute and every element URI below.
        /// </summary>
        protected override string XmlTypeName {
            get { return "DurationRange"; }
        }
        
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        /// <summary>
        /// Min is written before Max, matching Order 0 and 1 on the properties. Both strings pass
        /// straight through with no conversion.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Min", this.minField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Max", this.maxField);
        }
        
        /// <summary>
        /// An element is taken only when both its local name and its namespace match. A Min or Max
        /// in any other namespace breaks out of the switch and returns false, leaving the field
        /// untouched. A repeated Min or Max overwrites the earlier value, so the last one read
        /// wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Min":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.minField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Max":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.maxField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
    
    /// <summary>
    /// A type containing dynamic DNS(DDNS) information including the type of the DDNS service (Dynamic, Static or ZeroConfigured), the domain name to be registered to a given DDNS service, and a Time To Live value to control the data caching in clients.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DynamicDNSInformation : XmlContract
    {
        
        /// <summary>
        /// An enum with no companion Specified flag, so it is written even if Type was never set or
        /// read; in that case it holds the enum's default value.
        /// </summary>
        private DynamicDNSType typeField;
        
        private string nameField;
        
        private string tTLField;
        
        private DynamicDNSInformationExtension extensionField;
        
        /// <summary>
        /// Collects every attribute on the element, because ReadXmlAttribute accepts all of them;
        /// WriteXmlAttributes writes the array back.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// This element indicates the type of DDNS- Dynamic, Static or ZeroConfigured.
        /// </summary>
        [XmlElement(Order=0)]
        public DynamicDNSType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// Configured dynamic DNS name, which only appears when the DDNSType is DDNSStaticazType . The dynamic DNS name is registered with the fully specified IP address. The IP address cannot be changed.
        /// </summary>
        [XmlElement(Order=1, DataType="token")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// The TTL (Time To Live) value configures a caching policy externally.
        /// </summary>
        [XmlElement(Order=2, DataType="duration")]
        public string TTL
        {
            get
            {
                return this.tTLField;
            }
            set
            {
                this.tTLField = value;
            }
        }
        
        /// <summary>
        /// For future extensions.
        /// </summary>
        [XmlElement(Order=3)]
        public DynamicDNSInformationExtension Extension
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
        /// For future extensions.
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
        
        protected override string XmlTypeName
        {
            get { return "DynamicDNSInformation"; }
        }
        
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Type, Name, TTL and Extension are written in Order 0 to 3. Type goes through
        /// EnumXml.ToXml every time, with no presence check. Extension is passed with its element
        /// name and its schema type name, DynamicDNSInformationExtension.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TTL", this.tTLField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "DynamicDNSInformationExtension");
        }
        
        /// <summary>
        /// Accepts every attribute regardless of name or namespace and appends it to anyAttrField,
        /// so this override always reports the attribute as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Type":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The element text becomes an enum value through
                        // EnumXml.ParseDynamicDNSType. What happens with text it does not
                        // recognise depends on that method.
                        this.typeField = EnumXml.ParseDynamicDNSType(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Name":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.nameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "TTL":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.tTLField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The delegate supplies a fresh DynamicDNSInformationExtension for
                        // ReadElementObject to fill. A second Extension element replaces the first
                        // instead of merging with it.
                        this.extensionField = reader.ReadElementObject(delegate () { return new DynamicDNSInformationExtension(); });
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Runs after the attributes have been appended one by one and hands anyAttrField to Trim.
        /// It is the only place this class passes that array on once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// A type containing dynamic DNS(DDNS) extension.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DynamicDNSInformationExtension : XmlContract
    {
        
        /// <summary>
        /// Holds every child element of the extension. ReadXmlElement stores them all here in the
        /// order they arrive.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Extension point expansion
        /// </summary>
        [XmlAnyElement(Order=0)]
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
        
        protected override string XmlTypeName
        {
            get { return "DynamicDNSInformationExtension"; }
        }
        
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Takes any child element, whatever its name or namespace, appends it to anyField and
        /// returns true. This means no child of an extension is ever reported as unrecognised.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
    
    /// <summary>
    /// A structure holding information about EAP method configuration.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class EAPMethodConfiguration : XmlContract {
        
        /// <summary>
        /// Nested object read through ReadElementObject and written with WriteElement under the
        /// schema type name TLSConfiguration.
        /// </summary>
        private TLSConfiguration tLSConfigurationField;
        
        private string passwordField;
        
        private EapMethodExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Contains TLS configuration for EAP-TLS authentication.
        /// </summary>
        [XmlElement(Order=0)]
        public TLSConfiguration TLSConfiguration {
            get {
                return this.tLSConfigurationField;
            }
            set {
                this.tLSConfigurationField = value;
            }
        }
        
        /// <summary>
        /// Subscriber's password. Used with some of the legacy authentication methods, for example EAP_PEAP_MSCHAPv2. If used with EAP-TLS, the password is to be used to decrypt the PEM private key file to get the private key for TLS exchange.
        /// </summary>
        [XmlElement(Order=1)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <summary>
        /// For future extensions.
        /// </summary>
        [XmlElement(Order=2)]
        public EapMethodExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// For future extensions.
        /// </summary>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName {
            get { return "EAPMethodConfiguration"; }
        }
        
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes TLSConfiguration, Password and Extension in Order 0 to 2. Password is written as
        /// plain element text, with no encoding beyond what WriteElementString applies.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TLSConfiguration", this.tLSConfigurationField, "http://www.onvif.org/ver10/schema", "TLSConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Password", this.passwordField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "EapMethodExtension");
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Matches the three known elements in the schema namespace. Anything else, including a
        /// known name in another namespace, returns false and changes no field. Object-valued
        /// elements each get a new instance from their factory delegate.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "TLSConfiguration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.tLSConfigurationField = reader.ReadElementObject(delegate () { return new TLSConfiguration(); });
                        return true;
                    }
                    break;
                case "Password":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.passwordField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(delegate () { return new EapMethodExtension(); });
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Configuration of Electronic Flipping. Used to automatically rotate the image 180 degrees depending on the mounting configuration.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class EFlip : XmlContract
    {
        
        /// <summary>
        /// Single mode value. Unlike the list in EFlipOptions, a repeated Mode element overwrites
        /// it.
        /// </summary>
        private EFlipMode modeField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Filled by ReadXmlAttribute with every attribute on the element and written back
        /// unchanged.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// E-flip mode.
        /// </summary>
        [XmlElement(Order=0)]
        public EFlipMode Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }
        
        /// <summary>
        /// Extensions
        /// </summary>
        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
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
        
        /// <summary>
        /// Extensions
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
        
        protected override string XmlTypeName
        {
            get { return "EFlip"; }
        }
        
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Mode is written first through EnumXml.ToXml, followed by any extension elements
        /// collected in anyField.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Only Mode in the schema namespace sets modeField. Every other child element, including a
        /// Mode in a different namespace, is appended to anyField, so this override always returns
        /// true. The reader does not apply the namespace filter that the Any property's
        /// XmlAnyElement attribute names.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "Mode") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                this.modeField = EnumXml.ParseEFlipMode(reader.ReadElementText());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Both the extension elements and the attributes were built with Append, so both arrays go
        /// to Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// Supported rotation modes of the E-Flip feature.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class EFlipOptions : XmlContract
    {
        
        /// <summary>
        /// One entry per Mode child, kept in document order. For example, two Mode elements give a
        /// two-entry array, and the writer turns them back into two Mode elements in the same
        /// order.
        /// </summary>
        private EFlipMode[] modeField;
        
        private EFlipOptionsExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Supported modes
        /// </summary>
        [XmlElement("Mode", Order=0)]
        public EFlipMode[] Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }
        
        /// <summary>
        /// Extensions
        /// </summary>
        [XmlElement(Order=1)]
        public EFlipOptionsExtension Extension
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
        /// Extensions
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
        
        protected override string XmlTypeName
        {
            get { return "EFlipOptions"; }
        }
        
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// A null mode array writes no Mode elements at all. Each entry is converted separately
        /// with EnumXml.ToXml. Extension follows the modes to match Order 1.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if ((this.modeField != null))
            {
                for (int i = 0; (i < this.modeField.Length); i = (i + 1))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "EFlipOptionsExtension");
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Each Mode in the schema namespace is parsed and appended, so repeats build a list
        /// instead of overwriting. An Extension replaces any earlier one. Other elements return
        /// false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        reader.Append(ref this.modeField, EnumXml.ParseEFlipMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.extensionField = reader.ReadElementObject(delegate () { return new EFlipOptionsExtension(); });
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Trims the mode list built by Append in ReadXmlElement, along with the attribute array.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
