/*
 * Holds ONVIF schema data types for network capabilities, gateways, hosts and interfaces, and maps
 * each one's fields to and from XML in the ver10 schema namespace by overriding the XmlContract
 * hooks. On write, WriteXmlAttributes emits any captured extra attributes, and WriteXmlContent
 * emits the child elements in the same sequence as their XmlElement Order values. Optional
 * value-type fields are written only when their Specified flag is set. On read, ReadXmlAttribute
 * and ReadXmlElement receive one item at a time and match it by local name and namespace, and
 * repeating elements grow arrays through reader.Append. EndXmlRead then calls reader.Trim on each
 * such array. Nested Extension types are read and written recursively through ReadElementObject
 * and WriteElement, and the extension classes keep unmatched elements in an Any array so that
 * WriteAny can emit them again.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlType namespace here and the overrides below hard-code the same namespace string, so
    /// changing one means changing all of them.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilities : Xml.XmlContract
    {
        /// <summary>
        /// Each bool value in this class is paired with a Specified flag, and the value alone is
        /// never written: setting IPFilter to true while iPFilterFieldSpecified stays false leaves
        /// the IPFilter element out entirely.
        /// </summary>
        private bool iPFilterField;
        private bool iPFilterFieldSpecified;
        private bool zeroConfigurationField;
        private bool zeroConfigurationFieldSpecified;
        private bool iPVersion6Field;
        private bool iPVersion6FieldSpecified;
        private bool dynDNSField;
        private bool dynDNSFieldSpecified;
        /// <summary>
        /// The optional nested extension is handled as an object, not as a flag-controlled value.
        /// </summary>
        private NetworkCapabilitiesExtension extensionField;
        /// <summary>
        /// Collects every attribute found on the element. ReadXmlAttribute appends to this array
        /// and WriteXmlAttributes emits it back.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Order fixes this element's position for reflection-based serialization, and
        /// WriteXmlContent follows the same order by hand.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 0)]
        public bool IPFilter
        {
            get
            {
                return this.iPFilterField;
            }
            set
            {
                this.iPFilterField = value;
            }
        }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. Under the XmlSerializer naming
        /// convention, a property named IPFilterSpecified decides whether IPFilter is serialized,
        /// and WriteXmlContent applies the same rule by hand.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IPFilterSpecified
        {
            get
            {
                return this.iPFilterFieldSpecified;
            }
            set
            {
                this.iPFilterFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public bool ZeroConfiguration
        {
            get
            {
                return this.zeroConfigurationField;
            }
            set
            {
                this.zeroConfigurationField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool ZeroConfigurationSpecified
        {
            get
            {
                return this.zeroConfigurationFieldSpecified;
            }
            set
            {
                this.zeroConfigurationFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public bool IPVersion6
        {
            get
            {
                return this.iPVersion6Field;
            }
            set
            {
                this.iPVersion6Field = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool IPVersion6Specified
        {
            get
            {
                return this.iPVersion6FieldSpecified;
            }
            set
            {
                this.iPVersion6FieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 3)]
        public bool DynDNS
        {
            get
            {
                return this.dynDNSField;
            }
            set
            {
                this.dynDNSField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool DynDNSSpecified
        {
            get
            {
                return this.dynDNSFieldSpecified;
            }
            set
            {
                this.dynDNSFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 4)]
        public NetworkCapabilitiesExtension Extension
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
        [System.Xml.Serialization.XmlAnyAttribute()]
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
        /// These are overridden for the XmlContract base, and they match the class name and its
        /// XmlType namespace.
        /// </summary>
        protected override string XmlTypeName => "NetworkCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes only the captured extra attributes. Element content is produced separately by
        /// WriteXmlContent.
        /// </summary>
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Emits children in the order IPFilter, ZeroConfiguration, IPVersion6, DynDNS, Extension,
        /// matching Order values 0 to 4, so reordering these calls changes the element sequence.
        /// Each bool is gated on its flag, so a freshly constructed instance writes no bool
        /// elements at all.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            if (iPFilterFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPFilter", writer.ToXml(iPFilterField));
            }

            if (zeroConfigurationFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ZeroConfiguration", writer.ToXml(zeroConfigurationField));
            }

            if (iPVersion6FieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPVersion6", writer.ToXml(iPVersion6Field));
            }

            if (dynDNSFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "DynDNS", writer.ToXml(dynDNSField));
            }

            // Extension is passed without a null check, so WriteElement decides how a missing
            // extension is rendered. The last two arguments name the XML type of the nested
            // object.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkCapabilitiesExtension");
        }

        /// <summary>
        /// Accepts every attribute without inspecting its name and reports it as handled by
        /// returning true.
        /// </summary>
        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatches on local name first and then checks the namespace. A known name in another
        /// namespace returns false, as does any unknown name, and nothing is stored. Because
        /// matching is by name and not by position, elements are accepted in any order, and a
        /// repeated element overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "IPFilter":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    // Reading a value also marks it Specified, so a parsed object writes the
                    // element back even when its value is false.
                    this.iPFilterField = reader.ToBoolean(reader.ReadElementText());
                    this.iPFilterFieldSpecified = true;
                    return true;
                case "ZeroConfiguration":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.zeroConfigurationField = reader.ToBoolean(reader.ReadElementText());
                    this.zeroConfigurationFieldSpecified = true;
                    return true;
                case "IPVersion6":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.iPVersion6Field = reader.ToBoolean(reader.ReadElementText());
                    this.iPVersion6FieldSpecified = true;
                    return true;
                case "DynDNS":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.dynDNSField = reader.ToBoolean(reader.ReadElementText());
                    this.dynDNSFieldSpecified = true;
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    // The factory lambda supplies the instance that ReadElementObject fills, which
                    // lets the nested type parse its own children through its own overrides.
                    this.extensionField = reader.ReadElementObject<NetworkCapabilitiesExtension>(() => new NetworkCapabilitiesExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after all items are read and trims the attribute array that ReadXmlAttribute grew
        /// with Append. Every class here pairs each Append-filled array with one Trim call.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }
    }

    /// <summary>
    /// Extension block of NetworkCapabilities, holding an open Any slot, an optional
    /// Dot11Configuration flag and a further nested extension.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilitiesExtension : Xml.XmlContract
    {
        /// <summary>
        /// Gathers child elements that no case in ReadXmlElement claims. It is written first,
        /// matching Order 0, so captured elements come out ahead of Dot11Configuration on write
        /// even if they followed it on read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private bool dot11ConfigurationField;
        private bool dot11ConfigurationFieldSpecified;
        private NetworkCapabilitiesExtension2 extensionField;
        [System.Xml.Serialization.XmlAnyElement(Order = 0)]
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
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public bool Dot11Configuration
        {
            get
            {
                return this.dot11ConfigurationField;
            }
            set
            {
                this.dot11ConfigurationField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool Dot11ConfigurationSpecified
        {
            get
            {
                return this.dot11ConfigurationFieldSpecified;
            }
            set
            {
                this.dot11ConfigurationFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public NetworkCapabilitiesExtension2 Extension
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

        protected override string XmlTypeName => "NetworkCapabilitiesExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the open content first, then Dot11Configuration only when flagged, then the
        /// nested extension.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(anyField);
            if (dot11ConfigurationFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot11Configuration", writer.ToXml(dot11ConfigurationField));
            }

            // Written last, matching Order 2.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkCapabilitiesExtension2");
        }

        /// <summary>
        /// Unlike NetworkCapabilities, a namespace mismatch here breaks out of the switch instead
        /// of returning false. A Dot11Configuration element from another namespace therefore falls
        /// through to the catch-all and is kept in anyField. The method always returns true, so
        /// every child is consumed.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Dot11Configuration":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.dot11ConfigurationField = reader.ToBoolean(reader.ReadElementText());
                    this.dot11ConfigurationFieldSpecified = true;
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject<NetworkCapabilitiesExtension2>(() => new NetworkCapabilitiesExtension2());
                    return true;
            }
            // This catch-all handles unknown names and known names in a foreign namespace. For
            // example, an Extension element qualified with another namespace lands here, not in
            // extensionField.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }

    /// <summary>
    /// Final extension level, whose only content is the open Any array.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilitiesExtension2 : Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// The Namespace here applies to reflection-based serialization, while the hand-written
        /// ReadXmlElement captures children without checking any namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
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

        protected override string XmlTypeName => "NetworkCapabilitiesExtension2";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every child element is appended and reported as handled, so no element under this type
        /// is left unread.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }

    /// <summary>
    /// Gateway addresses, kept as two independent repeating lists of token strings.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkGateway : Xml.XmlContract
    {
        /// <summary>
        /// Both arrays stay null until the first matching element is read, and a null array writes
        /// no elements.
        /// </summary>
        private string[] iPv4AddressField;
        private string[] iPv6AddressField;
        /// <summary>
        /// Naming the element on an array property makes each item its own IPv4Address element,
        /// with no wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("IPv4Address", Order = 0, DataType = "token")]
        public string[] IPv4Address
        {
            get
            {
                return this.iPv4AddressField;
            }
            set
            {
                this.iPv4AddressField = value;
            }
        }
        [System.Xml.Serialization.XmlElement("IPv6Address", Order = 1, DataType = "token")]
        public string[] IPv6Address
        {
            get
            {
                return this.iPv6AddressField;
            }
            set
            {
                this.iPv6AddressField = value;
            }
        }

        protected override string XmlTypeName => "NetworkGateway";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// All IPv4 entries are written before any IPv6 entry, following Order 0 and 1. A null
        /// array is skipped, and an empty one writes nothing because the loop body never runs. For
        /// example, IPv4Address holding two strings and IPv6Address null produce exactly two
        /// IPv4Address elements.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            if (iPv4AddressField != null)
            {
                for (int iPv4AddressFieldItem_Idx = 0; iPv4AddressFieldItem_Idx < iPv4AddressField.Length; iPv4AddressFieldItem_Idx++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv4Address", iPv4AddressField[iPv4AddressFieldItem_Idx]);
                }
            }

            if (iPv6AddressField != null)
            {
                for (int iPv6AddressFieldItem_Idx = 0; iPv6AddressFieldItem_Idx < iPv6AddressField.Length; iPv6AddressFieldItem_Idx++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv6Address", iPv6AddressField[iPv6AddressFieldItem_Idx]);
                }
            }
        }

        /// <summary>
        /// Each matching element appends one string, so three IPv4Address elements yield a
        /// three-entry array in document order. Interleaved IPv4 and IPv6 elements are separated
        /// into their own arrays, and elements of other names or namespaces return false.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "IPv4Address":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    reader.Append(ref iPv4AddressField, reader.ReadElementText());
                    return true;
                case "IPv6Address":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    reader.Append(ref iPv6AddressField, reader.ReadElementText());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Trims both arrays grown by Append in ReadXmlElement once all children have been read.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref iPv4AddressField);
            reader.Trim(ref iPv6AddressField);
        }
    }

    /// <summary>
    /// Host address record: a host type, IPv4, IPv6 and DNS name strings, an extension, and open
    /// attributes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkHost : Xml.XmlContract
    {
        /// <summary>
        /// Type has no Specified flag, so it is always written, using the enum's default value if
        /// it was never set.
        /// </summary>
        private NetworkHostType typeField;
        /// <summary>
        /// These strings carry no Specified flag. Their absence is represented only by null, and
        /// they are passed to WriteElementString as they are.
        /// </summary>
        private string iPv4AddressField;
        private string iPv6AddressField;
        private string dNSnameField;
        private NetworkHostExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;
        [System.Xml.Serialization.XmlElement(Order = 0)]
        public NetworkHostType Type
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
        [System.Xml.Serialization.XmlElement(Order = 1, DataType = "token")]
        public string IPv4Address
        {
            get
            {
                return this.iPv4AddressField;
            }
            set
            {
                this.iPv4AddressField = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 2, DataType = "token")]
        public string IPv6Address
        {
            get
            {
                return this.iPv6AddressField;
            }
            set
            {
                this.iPv6AddressField = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 3, DataType = "token")]
        public string DNSname
        {
            get
            {
                return this.dNSnameField;
            }
            set
            {
                this.dNSnameField = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 4)]
        public NetworkHostExtension Extension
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
        [System.Xml.Serialization.XmlAnyAttribute()]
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

        protected override string XmlTypeName => "NetworkHost";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes all five children in Order 0 to 4 without any presence check, leaving it to the
        /// writer how null strings or a null extension are rendered.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // The enum goes through EnumXml in both directions, ToXml here and
            // ParseNetworkHostType when reading, so the two mappings have to stay consistent.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(typeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv4Address", iPv4AddressField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv6Address", iPv6AddressField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DNSname", dNSnameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkHostExtension");
        }

        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Uses the same name-then-namespace dispatch as NetworkCapabilities. Unknown or
        /// foreign-namespace elements return false and are not stored, and a later duplicate
        /// overwrites an earlier value.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Type":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    // EnumXml does the text conversion, so its handling of unrecognised text
                    // decides what an invalid Type element does.
                    this.typeField = EnumXml.ParseNetworkHostType(reader.ReadElementText());
                    return true;
                case "IPv4Address":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.iPv4AddressField = reader.ReadElementText();
                    return true;
                case "IPv6Address":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.iPv6AddressField = reader.ReadElementText();
                    return true;
                case "DNSname":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.dNSnameField = reader.ReadElementText();
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.extensionField = reader.ReadElementObject<NetworkHostExtension>(() => new NetworkHostExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the attribute array is filled by Append in this class, so only it is trimmed.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }
    }

    /// <summary>
    /// Extension of NetworkHost that only stores open content.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkHostExtension : Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        [System.Xml.Serialization.XmlAnyElement(Order = 0)]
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

        protected override string XmlTypeName => "NetworkHostExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Captures every child element unconditionally and reports it as handled.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }

    /// <summary>
    /// Connection settings with three required values and no presence flags.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceConnectionSetting : Xml.XmlContract
    {
        /// <summary>
        /// None of these fields has a Specified flag, so any field never set is written with its
        /// default: false, 0 and the default Duplex.
        /// </summary>
        private bool autoNegotiationField;
        private int speedField;
        private Duplex duplexField;
        [System.Xml.Serialization.XmlElement(Order = 0)]
        public bool AutoNegotiation
        {
            get
            {
                return this.autoNegotiationField;
            }
            set
            {
                this.autoNegotiationField = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public int Speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public Duplex Duplex
        {
            get
            {
                return this.duplexField;
            }
            set
            {
                this.duplexField = value;
            }
        }

        protected override string XmlTypeName => "NetworkInterfaceConnectionSetting";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the three elements unconditionally in Order 0 to 2. The bool and int go through
        /// writer.ToXml, and the enum goes through EnumXml.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoNegotiation", writer.ToXml(autoNegotiationField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(speedField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Duplex", EnumXml.ToXml(duplexField));
        }

        /// <summary>
        /// No EndXmlRead override is needed, because no field here is grown with Append. Unknown or
        /// foreign-namespace elements return false.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AutoNegotiation":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.autoNegotiationField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "Speed":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    // Speed is parsed with reader.ToInt32, and writer.ToXml on the same int is the
                    // reverse conversion.
                    this.speedField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Duplex":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.duplexField = EnumXml.ParseDuplex(reader.ReadElementText());
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Network interface extension holding open content, an interface type number, repeating Dot3
    /// and Dot11 configurations and a further extension.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceExtension : Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// InterfaceType is a required int that is written even when never set, so a fresh instance
        /// emits 0.
        /// </summary>
        private int interfaceTypeField;
        /// <summary>
        /// Dot3 and Dot11 are repeating elements collected into arrays through Append, one entry
        /// per element.
        /// </summary>
        private Dot3Configuration[] dot3Field;
        private Dot11Configuration[] dot11Field;
        private NetworkInterfaceExtension2 extensionField;
        [System.Xml.Serialization.XmlAnyElement(Order = 0)]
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
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public int InterfaceType
        {
            get
            {
                return this.interfaceTypeField;
            }
            set
            {
                this.interfaceTypeField = value;
            }
        }
        [System.Xml.Serialization.XmlElement("Dot3", Order = 2)]
        public Dot3Configuration[] Dot3
        {
            get
            {
                return this.dot3Field;
            }
            set
            {
                this.dot3Field = value;
            }
        }
        [System.Xml.Serialization.XmlElement("Dot11", Order = 3)]
        public Dot11Configuration[] Dot11
        {
            get
            {
                return this.dot11Field;
            }
            set
            {
                this.dot11Field = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 4)]
        public NetworkInterfaceExtension2 Extension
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

        protected override string XmlTypeName => "NetworkInterfaceExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Output order is open content, InterfaceType, every Dot3, every Dot11, then Extension,
        /// which follows Order values 0 to 4. Each array item is written as its own element
        /// together with its XML type name.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(anyField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceType", writer.ToXml(interfaceTypeField));
            if (dot3Field != null)
            {
                for (int dot3Field_Idx = 0; dot3Field_Idx < dot3Field.Length; dot3Field_Idx++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot3", dot3Field[dot3Field_Idx], "http://www.onvif.org/ver10/schema", "Dot3Configuration");
                }
            }

            if (dot11Field != null)
            {
                for (int dot11Field_Idx = 0; dot11Field_Idx < dot11Field.Length; dot11Field_Idx++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot11", dot11Field[dot11Field_Idx], "http://www.onvif.org/ver10/schema", "Dot11Configuration");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceExtension2");
        }

        /// <summary>
        /// As in NetworkCapabilitiesExtension, a known name in a foreign namespace breaks to the
        /// catch-all and is kept in anyField instead of being rejected. The method always returns
        /// true.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "InterfaceType":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.interfaceTypeField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Dot3":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // ReadElementObject builds one Dot3Configuration per element and Append adds
                    // it to the array, so two Dot3 elements yield a two-entry array in document
                    // order.
                    reader.Append(ref dot3Field, reader.ReadElementObject<Dot3Configuration>(() => new Dot3Configuration()));
                    return true;
                case "Dot11":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    reader.Append(ref dot11Field, reader.ReadElementObject<Dot11Configuration>(() => new Dot11Configuration()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject<NetworkInterfaceExtension2>(() => new NetworkInterfaceExtension2());
                    return true;
            }
            // Reached both for unknown names and for namespace mismatches.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims all three Append-filled arrays. A new repeating field added to ReadXmlElement
        /// would need its own Trim call here to match the pattern.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref dot3Field);
            reader.Trim(ref dot11Field);
        }
    }

    /// <summary>
    /// Last extension level for network interfaces, holding only open content.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceExtension2 : Xml.XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        [System.Xml.Serialization.XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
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

        protected override string XmlTypeName => "NetworkInterfaceExtension2";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every child element is stored in anyField and reported as handled.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }

    /// <summary>
    /// Basic interface description: name, hardware address and an optional MTU.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceInfo : Xml.XmlContract
    {
        private string nameField;
        private string hwAddressField;
        /// <summary>
        /// MTU is optional. mTUFieldSpecified decides whether it is written, and reading an MTU
        /// element sets the flag.
        /// </summary>
        private int mTUField;
        private bool mTUFieldSpecified;
        [System.Xml.Serialization.XmlElement(Order = 0)]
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
        [System.Xml.Serialization.XmlElement(Order = 1, DataType = "token")]
        public string HwAddress
        {
            get
            {
                return this.hwAddressField;
            }
            set
            {
                this.hwAddressField = value;
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public int MTU
        {
            get
            {
                return this.mTUField;
            }
            set
            {
                this.mTUField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool MTUSpecified
        {
            get
            {
                return this.mTUFieldSpecified;
            }
            set
            {
                this.mTUFieldSpecified = value;
            }
        }

        protected override string XmlTypeName => "NetworkInterfaceInfo";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Name and HwAddress are written unconditionally, but MTU is written only when flagged, so
        /// an MTU of 1500 set without MTUSpecified is dropped from the output.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", nameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "HwAddress", hwAddressField);
            if (mTUFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "MTU", writer.ToXml(mTUField));
            }
        }

        /// <summary>
        /// Unknown or foreign-namespace elements return false. No arrays are filled here, so there
        /// is no EndXmlRead override.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.nameField = reader.ReadElementText();
                    return true;
                case "HwAddress":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    this.hwAddressField = reader.ReadElementText();
                    return true;
                case "MTU":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") return false;
                    // The value is parsed with ToInt32 and flagged Specified in the same step, so
                    // an MTU read as 0 is still written back.
                    this.mTUField = reader.ToInt32(reader.ReadElementText());
                    this.mTUFieldSpecified = true;
                    return true;
            }
            return false;
        }
    }
}
