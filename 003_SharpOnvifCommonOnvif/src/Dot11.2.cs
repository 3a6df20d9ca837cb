/*
 * Maps four ONVIF schema types for network interfaces to and from XML by overriding the
 * XmlContract read and write hooks: wireless link status, an IEEE 802.1X configuration, its
 * extension, and a wired IEEE 802.3 configuration. Optional enum values in Dot11Status are paired
 * with Specified flags, and those flags decide whether the values are written. Reading a value
 * sets its flag. Repeated children and catch-all attributes are gathered with Append while reading
 * and handed to Trim in EndXmlRead. Dot11Status and Dot3Configuration keep every unknown child
 * element, while Dot1XConfiguration turns unknown ones away by returning false.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// This type contains information about the parameters associated with a wireless network.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11Status : XmlContract
    {
        
        /// <summary>
        /// Raw SSID bytes. The property declares the XML Schema hexBinary type, which encodes each
        /// byte as two hex digits, so a 4-byte SSID takes up 8 characters of element text.
        /// </summary>
        private byte[] sSIDField;
        
        private string bSSIDField;
        
        private Dot11Cipher pairCipherField;
        
        /// <summary>
        /// Presence flag for pairCipherField. The writer emits PairCipher only when this is true,
        /// so setting PairCipher alone without PairCipherSpecified leaves it out of the output.
        /// </summary>
        private bool pairCipherFieldSpecified;
        
        private Dot11Cipher groupCipherField;
        
        /// <summary>
        /// Same rule as the pair cipher flag, applied to GroupCipher.
        /// </summary>
        private bool groupCipherFieldSpecified;
        
        private Dot11SignalStrength signalStrengthField;
        
        /// <summary>
        /// Same rule again, applied to SignalStrength.
        /// </summary>
        private bool signalStrengthFieldSpecified;
        
        private string activeConfigAliasField;
        
        /// <summary>
        /// Receives every child element that ReadXmlElement does not match to a known field,
        /// including a known name in a foreign namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Service Set Identifier (SSID). It is the primary name attached to an IEEE 802.11 wireless local area network.
        /// </summary>
        [XmlElement(Order=0, DataType="hexBinary")]
        public byte[] SSID
        {
            get
            {
                return this.sSIDField;
            }
            set
            {
                this.sSIDField = value;
            }
        }
        
        /// <summary>
        /// The Basic Service Set Identification (BSSID) identify a particular Access Point/Wireless Router.
        /// </summary>
        [XmlElement(Order=1)]
        public string BSSID
        {
            get
            {
                return this.bSSIDField;
            }
            set
            {
                this.bSSIDField = value;
            }
        }
        
        /// <summary>
        /// List of pair-wise cipher suites e.g.CCMP, TKIP, Any, Extension
        /// </summary>
        [XmlElement(Order=2)]
        public Dot11Cipher PairCipher
        {
            get
            {
                return this.pairCipherField;
            }
            set
            {
                this.pairCipherField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool PairCipherSpecified
        {
            get
            {
                return this.pairCipherFieldSpecified;
            }
            set
            {
                this.pairCipherFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// List of group cipher suites e.g.CCMP, TKIP, Any, Extension
        /// </summary>
        [XmlElement(Order=3)]
        public Dot11Cipher GroupCipher
        {
            get
            {
                return this.groupCipherField;
            }
            set
            {
                this.groupCipherField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool GroupCipherSpecified
        {
            get
            {
                return this.groupCipherFieldSpecified;
            }
            set
            {
                this.groupCipherFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=4)]
        public Dot11SignalStrength SignalStrength
        {
            get
            {
                return this.signalStrengthField;
            }
            set
            {
                this.signalStrengthField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool SignalStrengthSpecified
        {
            get
            {
                return this.signalStrengthFieldSpecified;
            }
            set
            {
                this.signalStrengthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Name assigned to dot11 configuration used for current association. Should match the Alias in Deveice -> Dot11Capabilities -> Dot11Configuration field.
        /// </summary>
        [XmlElement(Order=5)]
        public string ActiveConfigAlias
        {
            get
            {
                return this.activeConfigAliasField;
            }
            set
            {
                this.activeConfigAliasField = value;
            }
        }
        
        /// <summary>
        /// Extension point expansion
        /// </summary>
        [XmlAnyElement(Order=6)]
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
        /// Extension point expansion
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
            get { return "Dot11Status"; }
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
        /// The elements are written in Order 0 to 6. SSID and BSSID are always written. The three
        /// enum elements are written only when their flag is set. ActiveConfigAlias comes next, and
        /// the unknown elements collected in anyField go last.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The byte array is converted to text through the writer's ToHexString before it is
            // written; ReadXmlElement reverses this with FromHexString.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SSID", writer.ToHexString(this.sSIDField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "BSSID", this.bSSIDField);
            // The enum field always holds some value, so the flag, not the field, records whether
            // the element was present. For example, if a status is read without a PairCipher
            // element, the flag stays false and the element is not written back out.
            if (this.pairCipherFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PairCipher", EnumXml.ToXml(this.pairCipherField));
            }
            if (this.groupCipherFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "GroupCipher", EnumXml.ToXml(this.groupCipherField));
            }
            if (this.signalStrengthFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SignalStrength", EnumXml.ToXml(this.signalStrengthField));
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ActiveConfigAlias", this.activeConfigAliasField);
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Known names in the schema namespace set their fields. Any element that does not match,
        /// either by name or by namespace, leaves the switch and falls through to the catch-all
        /// below.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SSID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Converts the hexBinary text back to bytes. This is the counterpart of
                        // ToHexString in WriteXmlContent.
                        this.sSIDField = reader.FromHexString(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "BSSID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.bSSIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "PairCipher":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Setting the flag together with the value keeps a read-then-write round
                        // trip from dropping the element.
                        this.pairCipherField = EnumXml.ParseDot11Cipher(reader.ReadElementText());
                        this.pairCipherFieldSpecified = true;
                        return true;
                    }
                    break;
                case "GroupCipher":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.groupCipherField = EnumXml.ParseDot11Cipher(reader.ReadElementText());
                        this.groupCipherFieldSpecified = true;
                        return true;
                    }
                    break;
                case "SignalStrength":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.signalStrengthField = EnumXml.ParseDot11SignalStrength(reader.ReadElementText());
                        this.signalStrengthFieldSpecified = true;
                        return true;
                    }
                    break;
                case "ActiveConfigAlias":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.activeConfigAliasField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // Unknown children are kept in anyField instead of being rejected, so this method
            // returns true for every element it is given.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Both arrays were grown one item at a time with Append, so both go to Trim once reading
        /// ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
    
    /// <summary>
    /// A structure holding TLS configuration information for access networks secured with both IEEE 802.1X and TLS, for example IEEE 802.1X EAP/TLS.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot1XConfiguration : XmlContract
    {
        
        private string dot1XConfigurationTokenField;
        
        private string identityField;
        
        private string anonymousIDField;
        
        /// <summary>
        /// A plain int with no Specified flag. It is always written, and it reads as 0 if the
        /// EAPMethod element never appears.
        /// </summary>
        private int eAPMethodField;
        
        /// <summary>
        /// Repeated token elements, one array entry per CACertificateID in document order. A null
        /// array writes none.
        /// </summary>
        private string[] cACertificateIDField;
        
        private EAPMethodConfiguration eAPMethodConfigurationField;
        
        private Dot1XConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Token that indicates identifier of this Dot1X configuration.
        /// </summary>
        [XmlElement(Order=0)]
        public string Dot1XConfigurationToken
        {
            get
            {
                return this.dot1XConfigurationTokenField;
            }
            set
            {
                this.dot1XConfigurationTokenField = value;
            }
        }
        
        /// <summary>
        /// Contains Identity corresponding to this configuration. (Also referred to as the User Name)
        /// </summary>
        [XmlElement(Order=1)]
        public string Identity
        {
            get
            {
                return this.identityField;
            }
            set
            {
                this.identityField = value;
            }
        }
        
        /// <summary>
        /// Contains Anonymous Id corresponding to this configuration.
        /// </summary>
        [XmlElement(Order=2)]
        public string AnonymousID
        {
            get
            {
                return this.anonymousIDField;
            }
            set
            {
                this.anonymousIDField = value;
            }
        }
        
        /// <summary>
        /// A URI that shall be set to one of the IEEE 802.1X EAPMethodTypes. Eg: IANA protocol number 25 (http://www.iana.org/assignments/protocol-numbers ) corresponding to Extensible Authentication Protocol (EAP); EAP-TLS is defined in RFC 2716 Will make a string annotation equivalent to the value for the specific EAP method consistent with the IEEE 802.1X Registry.
        /// </summary>
        [XmlElement(Order=3)]
        public int EAPMethod
        {
            get
            {
                return this.eAPMethodField;
            }
            set
            {
                this.eAPMethodField = value;
            }
        }
        
        /// <summary>
        /// List of Tokens of certificate IDs that should be used by the PAE authenticating entity for 802.1X communication with Authentication Server. Ref. <EAPMethod> also.
        /// </summary>
        [XmlElement("CACertificateID", Order=4, DataType="token")]
        public string[] CACertificateID
        {
            get
            {
                return this.cACertificateIDField;
            }
            set
            {
                this.cACertificateIDField = value;
            }
        }
        
        /// <summary>
        /// List of EAP method configurations
        /// </summary>
        [XmlElement(Order=5)]
        public EAPMethodConfiguration EAPMethodConfiguration
        {
            get
            {
                return this.eAPMethodConfigurationField;
            }
            set
            {
                this.eAPMethodConfigurationField = value;
            }
        }
        
        /// <summary>
        /// Extension point expansion
        /// </summary>
        [XmlElement(Order=6)]
        public Dot1XConfigurationExtension Extension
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
        /// Extension point expansion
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
            get { return "Dot1XConfiguration"; }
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
        /// The elements follow Order 0 to 6. The three strings and EAPMethod are written
        /// unconditionally, then one CACertificateID per array entry, then the two nested objects
        /// under their schema type names.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot1XConfigurationToken", this.dot1XConfigurationTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Identity", this.identityField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnonymousID", this.anonymousIDField);
            // The int is turned into text by the writer's ToXml. ReadXmlElement turns it back with
            // reader.ToInt32.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EAPMethod", writer.ToXml(this.eAPMethodField));
            if ((this.cACertificateIDField != null))
            {
                for (int i = 0; (i < this.cACertificateIDField.Length); i = (i + 1))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "CACertificateID", this.cACertificateIDField[i]);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EAPMethodConfiguration", this.eAPMethodConfigurationField, "http://www.onvif.org/ver10/schema", "EAPMethodConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "Dot1XConfigurationExtension");
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Each known name must also be in the schema namespace. CACertificateID appends to a list,
        /// while the other fields are overwritten by a repeat. Elements that do not match return
        /// false instead of being stored, because this type has no catch-all element array.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Dot1XConfigurationToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.dot1XConfigurationTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Identity":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.identityField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "AnonymousID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.anonymousIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "EAPMethod":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The element text is parsed with reader.ToInt32. How text that is not an
                        // integer is handled depends on that method.
                        this.eAPMethodField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "CACertificateID":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Append adds one certificate token per element. For example, three
                        // CACertificateID elements give a three-entry array, which is then trimmed
                        // in EndXmlRead.
                        reader.Append(ref this.cACertificateIDField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "EAPMethodConfiguration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Reads the nested EAP method configuration into a freshly created
                        // instance, which then applies its own element and attribute rules.
                        this.eAPMethodConfigurationField = reader.ReadElementObject(delegate () { return new EAPMethodConfiguration(); });
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.extensionField = reader.ReadElementObject(delegate () { return new Dot1XConfigurationExtension(); });
                        return true;
                    }
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Trims the certificate list and the attribute array, the two arrays this class fills with
        /// Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.cACertificateIDField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// This type contains IEEE802.1X extension
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot1XConfigurationExtension : XmlContract
    {
        /// <summary>
        /// Holds every child of the extension. This class has no attribute array and does not
        /// override ReadXmlAttribute.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Extension point expansion
        /// </summary>
        [XmlAnyElement(Order = 0)]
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
            get { return "Dot1XConfigurationExtension"; }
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
        /// Accepts any child element whatever its name or namespace, so no element inside the
        /// extension is reported as unrecognised.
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
    /// This type contains IEEE802.3 related configuration and can be extended by device specific configurations.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot3Configuration : XmlContract
    {
        /// <summary>
        /// Vendor-specific content. The class defines no named fields, so every child element lands
        /// here.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Every attribute on the element, appended by ReadXmlAttribute and written back by
        /// WriteXmlAttributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// List of vendor specific IEEE802.3 based configuration.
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

        /// <summary>
        /// IEEE802.3 vendor specific attributes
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
            get { return "Dot3Configuration"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every child is appended to anyField and the method returns true. The wired configuration
        /// therefore round-trips unknown content without interpreting it.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes both catch-all arrays, grown by Append during reading, to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
