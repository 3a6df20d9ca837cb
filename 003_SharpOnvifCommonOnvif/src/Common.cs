/*
 * Maps three ONVIF schema types (an IPv4 interface set-configuration, an IPv6 configuration and
 * its extension) onto classes derived from XmlContract that write and read their own XML. Writing
 * runs through WriteXmlContent, plus WriteXmlAttributes where extra attributes are kept, emitting
 * child elements in the schema Order. Reading calls ReadXmlElement or ReadXmlAttribute once per
 * node, gathering repeated elements into arrays with reader.Append, and ends with EndXmlRead,
 * which passes each of those arrays to reader.Trim. Each class also exposes a static XmlMember
 * table, built lazily, that describes the same members through getter and setter lambdas, and a
 * factory for empty instances.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Settings for an IPv4 interface. Enabled and DHCP are optional in the XML and carry Specified
    /// flags, while Manual is a repeated element that produces no output when its array is null or
    /// empty.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class IPv4NetworkInterfaceSetConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Backing value for Enabled. It is written only when enabledFieldSpecified is true, so a
        /// value with the flag clear produces no Enabled element at all.
        /// </summary>
        private bool enabledField;
        
        /// <summary>
        /// ReadXmlElement sets this to true when it reads an Enabled element. Assigning Enabled
        /// through its property leaves the flag alone, so a caller must also set EnabledSpecified
        /// for the value to be written.
        /// </summary>
        private bool enabledFieldSpecified;
        
        /// <summary>
        /// Each entry becomes one Manual element. A null array and a zero-length array both write
        /// nothing.
        /// </summary>
        private PrefixedIPv4Address[] manualField;
        
        /// <summary>
        /// Follows the same Specified-flag rule as Enabled: it is written only when
        /// dHCPFieldSpecified is true, and reading a DHCP element sets that flag.
        /// </summary>
        private bool dHCPField;
        
        private bool dHCPFieldSpecified;
        /// <summary>
        /// Member table shared by every instance of this type. It is filled on the first call to
        /// GetXmlMembers and reused after that.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this out of the XML itself. Its only role is to decide whether Enabled
        /// is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledSpecified {
            get {
                return this.enabledFieldSpecified;
            }
            set {
                this.enabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Manual", Order=1)]
        public PrefixedIPv4Address[] Manual {
            get {
                return this.manualField;
            }
            set {
                this.manualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool DHCP {
            get {
                return this.dHCPField;
            }
            set {
                this.dHCPField = value;
            }
        }
        
        /// <summary>
        /// Works like EnabledSpecified, but for DHCP: DHCP is written only when this is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DHCPSpecified {
            get {
                return this.dHCPFieldSpecified;
            }
            set {
                this.dHCPFieldSpecified = value;
            }
        }
        /// <summary>
        /// The type name and namespace reported to the XmlContract base. They match the namespace
        /// in the class's XmlTypeAttribute.
        /// </summary>
        protected override string XmlTypeName
        {
            get { return "IPv4NetworkInterfaceSetConfiguration"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Emits children in schema order Enabled, Manual, DHCP, matching the Order values on the
        /// properties and in the member table. Example: Enabled=true with EnabledSpecified=true,
        /// two Manual entries and DHCPSpecified=false writes Enabled, Manual, Manual and no DHCP
        /// element.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.enabledFieldSpecified) {
                // writer.ToXml converts the bool to its XML text before it is written as element
                // content.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
            }
            if ((this.manualField != null)) {
                for (int i = 0; (i < this.manualField.Length); i = (i + 1)) {
                    // Each array entry is written as its own Manual element. The
                    // PrefixedIPv4Address type name and namespace are passed along with the
                    // element name.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", this.manualField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv4Address");
                }
            }
            if (this.dHCPFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", writer.ToXml(this.dHCPField));
            }
        }

        /// <summary>
        /// Called once per child element. It matches the local name first and then requires the
        /// ONVIF schema namespace. On a match it consumes the element and returns true. An unknown
        /// name, or a known name in another namespace (break falls through to return false),
        /// returns false and leaves every field unchanged, so the caller decides what to do with
        /// that element.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "Enabled":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                // Reading a boolean also sets its Specified flag, so a value that was read in is
                // written out again on the next serialization.
                this.enabledField = reader.ToBoolean(reader.ReadElementText());
                this.enabledFieldSpecified = true;
                return true;
            case "Manual":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                // Each Manual element is read into a new PrefixedIPv4Address and passed to
                // reader.Append, with the array given by reference. This runs once per Manual
                // element, so repeated elements are gathered into the one array in document order.
                reader.Append(ref this.manualField, reader.ReadElementObject(() => new PrefixedIPv4Address()));
                return true;
            case "DHCP":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                this.dHCPField = reader.ToBoolean(reader.ReadElementText());
                this.dHCPFieldSpecified = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after the children have been read and passes the array built by Append to
        /// reader.Trim. Treat Manual as final only after this step.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.manualField);
        }

        /// <summary>
        /// Builds the table once through LazyInitializer.EnsureInitialized and returns the stored
        /// array after that. If threads race on the first call, BuildXmlMembers may run more than
        /// once, but only one result is stored and every caller gets that one.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Instance access to the same static table, so all instances share one list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new empty instance with every field at its default and no Specified flag set.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new IPv4NetworkInterfaceSetConfiguration();
        }

        /// <summary>
        /// Describes each serialized member as an XmlMember: its name, kind, property and item
        /// types, value kind, element name, namespace and order (0 to 2, matching the
        /// XmlElementAttribute Order values). Lambdas cast the XmlContract back to this class to
        /// get and set each property. Only the two booleans supply accessors for their Specified
        /// flags. Manual passes null there and instead supplies an empty-array factory, an item
        /// factory and an array factory sized by n.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Enabled", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Enabled", "http://www.onvif.org/ver10/schema", 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv4NetworkInterfaceSetConfiguration)(object)o).Enabled, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv4NetworkInterfaceSetConfiguration)(object)o).Enabled = (bool)v;
                        }, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv4NetworkInterfaceSetConfiguration)(object)o).EnabledSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => {
                            ((IPv4NetworkInterfaceSetConfiguration)(object)o).EnabledSpecified = v;
                        }, () => (object)false, () => (object)false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Manual", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PrefixedIPv4Address[]), typeof(PrefixedIPv4Address), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "Manual", "http://www.onvif.org/ver10/schema", 1, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv4NetworkInterfaceSetConfiguration)(object)o).Manual, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv4NetworkInterfaceSetConfiguration)(object)o).Manual = (PrefixedIPv4Address[])v;
                        }, null, null, () => new PrefixedIPv4Address[0], () => new PrefixedIPv4Address(), (int n) => new PrefixedIPv4Address[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("DHCP", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "DHCP", "http://www.onvif.org/ver10/schema", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv4NetworkInterfaceSetConfiguration)(object)o).DHCP, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv4NetworkInterfaceSetConfiguration)(object)o).DHCP = (bool)v;
                        }, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv4NetworkInterfaceSetConfiguration)(object)o).DHCPSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => {
                            ((IPv4NetworkInterfaceSetConfiguration)(object)o).DHCPSpecified = v;
                        }, () => (object)false, () => (object)false, null, null, null, null)
            };
        }
    }
    
    /// <summary>
    /// IPv6 settings: an optional AcceptRouterAdvert flag, a DHCP mode enum without a Specified
    /// flag, four repeated address lists, an optional Extension and any extra attributes on the
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class IPv6Configuration : SharpOnvifCommon.Xml.XmlContract {
        
        private bool acceptRouterAdvertField;
        
        /// <summary>
        /// ReadXmlElement sets this to true when it reads AcceptRouterAdvert. AcceptRouterAdvert is
        /// written only while this is true.
        /// </summary>
        private bool acceptRouterAdvertFieldSpecified;
        
        /// <summary>
        /// The enum value for the DHCP element. It has no Specified flag, so WriteXmlContent always
        /// emits it, even if it was never assigned.
        /// </summary>
        private IPv6DHCPConfiguration dHCPField;
        
        /// <summary>
        /// Manual, LinkLocal, FromDHCP and FromRA each hold zero or more addresses and are written
        /// as repeated elements in that order. A null or empty array writes nothing for that list.
        /// </summary>
        private PrefixedIPv6Address[] manualField;
        
        private PrefixedIPv6Address[] linkLocalField;
        
        private PrefixedIPv6Address[] fromDHCPField;
        
        private PrefixedIPv6Address[] fromRAField;
        
        /// <summary>
        /// Passed to writer.WriteElement without a null check. What happens when it is null is up
        /// to the writer.
        /// </summary>
        private IPv6ConfigurationExtension extensionField;
        
        /// <summary>
        /// Attributes found on this element. ReadXmlAttribute collects them and WriteXmlAttributes
        /// writes them back.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool AcceptRouterAdvert {
            get {
                return this.acceptRouterAdvertField;
            }
            set {
                this.acceptRouterAdvertField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcceptRouterAdvertSpecified {
            get {
                return this.acceptRouterAdvertFieldSpecified;
            }
            set {
                this.acceptRouterAdvertFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IPv6DHCPConfiguration DHCP {
            get {
                return this.dHCPField;
            }
            set {
                this.dHCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Manual", Order=2)]
        public PrefixedIPv6Address[] Manual {
            get {
                return this.manualField;
            }
            set {
                this.manualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LinkLocal", Order=3)]
        public PrefixedIPv6Address[] LinkLocal {
            get {
                return this.linkLocalField;
            }
            set {
                this.linkLocalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FromDHCP", Order=4)]
        public PrefixedIPv6Address[] FromDHCP {
            get {
                return this.fromDHCPField;
            }
            set {
                this.fromDHCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FromRA", Order=5)]
        public PrefixedIPv6Address[] FromRA {
            get {
                return this.fromRAField;
            }
            set {
                this.fromRAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public IPv6ConfigurationExtension Extension {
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
        protected override string XmlTypeName
        {
            get { return "IPv6Configuration"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes the collected extra attributes on this element. It is the only attribute output
        /// this type produces.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes in the order AcceptRouterAdvert, DHCP, Manual, LinkLocal, FromDHCP, FromRA,
        /// Extension, which matches Order 0 to 6. The optional flag and the lists are conditional,
        /// but DHCP and Extension are always passed to the writer.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.acceptRouterAdvertFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "AcceptRouterAdvert", writer.ToXml(this.acceptRouterAdvertField));
            }
            // EnumXml.ToXml gives the text form of the enum value. It is the counterpart of
            // EnumXml.ParseIPv6DHCPConfiguration, which the read path uses.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DHCP", SharpOnvifCommon.Onvif.EnumXml.ToXml(this.dHCPField));
            if ((this.manualField != null)) {
                for (int i = 0; (i < this.manualField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Manual", this.manualField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
                }
            }
            if ((this.linkLocalField != null)) {
                for (int i = 0; (i < this.linkLocalField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "LinkLocal", this.linkLocalField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
                }
            }
            if ((this.fromDHCPField != null)) {
                for (int i = 0; (i < this.fromDHCPField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "FromDHCP", this.fromDHCPField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
                }
            }
            if ((this.fromRAField != null)) {
                for (int i = 0; (i < this.fromRAField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "FromRA", this.fromRAField[i], "http://www.onvif.org/ver10/schema", "PrefixedIPv6Address");
                }
            }
            // Extension is written with its own type name and namespace. No null check is made
            // first.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IPv6ConfigurationExtension");
        }

        /// <summary>
        /// Accepts every attribute, whatever its name or namespace. Each one is read with
        /// ReadAnyAttribute and appended to anyAttrField, and the method always returns true,
        /// reporting it as handled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Same matching scheme as the IPv4 type. Example: a FromRA element in the schema namespace
        /// adds one PrefixedIPv6Address to fromRAField, while the same local name in another
        /// namespace returns false and changes nothing.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "AcceptRouterAdvert":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                this.acceptRouterAdvertField = reader.ToBoolean(reader.ReadElementText());
                this.acceptRouterAdvertFieldSpecified = true;
                return true;
            case "DHCP":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                // Parses the element text into the enum through EnumXml. There is no Specified
                // flag to set. What unrecognized text produces depends on that parser.
                this.dHCPField = SharpOnvifCommon.Onvif.EnumXml.ParseIPv6DHCPConfiguration(reader.ReadElementText());
                return true;
            case "Manual":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                reader.Append(ref this.manualField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
                return true;
            case "LinkLocal":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                reader.Append(ref this.linkLocalField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
                return true;
            case "FromDHCP":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                reader.Append(ref this.fromDHCPField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
                return true;
            case "FromRA":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                reader.Append(ref this.fromRAField, reader.ReadElementObject(() => new PrefixedIPv6Address()));
                return true;
            case "Extension":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                // A single Extension element replaces any earlier value instead of being gathered
                // into an array.
                this.extensionField = reader.ReadElementObject(() => new IPv6ConfigurationExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Trims the four address arrays and the attribute array, which are the five fields filled
        /// through Append while reading. dHCPField and extensionField hold single values and have
        /// no step here.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.manualField);
            reader.Trim(ref this.linkLocalField);
            reader.Trim(ref this.fromDHCPField);
            reader.Trim(ref this.fromRAField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Lazily builds and caches this type's own table, in the same way as the IPv4 type.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new empty IPv6Configuration.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new IPv6Configuration();
        }

        /// <summary>
        /// Eight entries in write order. DHCP uses XmlValueKind.Enum, has Auto in both of its
        /// default lambdas, supplies the enum's values from EnumXml, and has no Specified
        /// accessors. Extension supplies new IPv6ConfigurationExtension instances as its defaults.
        /// AnyAttr is listed with kind AnyAttribute, an empty name, a null namespace and order 0,
        /// and it supplies no item factory.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("AcceptRouterAdvert", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "AcceptRouterAdvert", "http://www.onvif.org/ver10/schema", 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).AcceptRouterAdvert, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).AcceptRouterAdvert = (bool)v;
                        }, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).AcceptRouterAdvertSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => {
                            ((IPv6Configuration)(object)o).AcceptRouterAdvertSpecified = v;
                        }, () => (object)false, () => (object)false, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("DHCP", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IPv6DHCPConfiguration), typeof(IPv6DHCPConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "DHCP", "http://www.onvif.org/ver10/schema", 1, false, (SharpOnvifCommon.Xml.XmlContract o) => (object)((IPv6Configuration)(object)o).DHCP, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).DHCP = (IPv6DHCPConfiguration)v;
                        }, null, null, () => (object)IPv6DHCPConfiguration.Auto, () => (object)IPv6DHCPConfiguration.Auto, null, () => EnumXml.ValuesOfIPv6DHCPConfiguration(), null, null),
                new SharpOnvifCommon.Xml.XmlMember("Manual", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PrefixedIPv6Address[]), typeof(PrefixedIPv6Address), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "Manual", "http://www.onvif.org/ver10/schema", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).Manual, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).Manual = (PrefixedIPv6Address[])v;
                        }, null, null, () => new PrefixedIPv6Address[0], () => new PrefixedIPv6Address(), (int n) => new PrefixedIPv6Address[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("LinkLocal", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PrefixedIPv6Address[]), typeof(PrefixedIPv6Address), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "LinkLocal", "http://www.onvif.org/ver10/schema", 3, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).LinkLocal, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).LinkLocal = (PrefixedIPv6Address[])v;
                        }, null, null, () => new PrefixedIPv6Address[0], () => new PrefixedIPv6Address(), (int n) => new PrefixedIPv6Address[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("FromDHCP", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PrefixedIPv6Address[]), typeof(PrefixedIPv6Address), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "FromDHCP", "http://www.onvif.org/ver10/schema", 4, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).FromDHCP, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).FromDHCP = (PrefixedIPv6Address[])v;
                        }, null, null, () => new PrefixedIPv6Address[0], () => new PrefixedIPv6Address(), (int n) => new PrefixedIPv6Address[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("FromRA", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PrefixedIPv6Address[]), typeof(PrefixedIPv6Address), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "FromRA", "http://www.onvif.org/ver10/schema", 5, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).FromRA, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).FromRA = (PrefixedIPv6Address[])v;
                        }, null, null, () => new PrefixedIPv6Address[0], () => new PrefixedIPv6Address(), (int n) => new PrefixedIPv6Address[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IPv6ConfigurationExtension), typeof(IPv6ConfigurationExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 6, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).Extension, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).Extension = (IPv6ConfigurationExtension)v;
                        }, null, null, () => new IPv6ConfigurationExtension(), () => new IPv6ConfigurationExtension(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6Configuration)(object)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6Configuration)(object)o).AnyAttr = (System.Xml.XmlAttribute[])v;
                        }, null, null, () => new System.Xml.XmlAttribute[0], null, (int n) => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
    
    /// <summary>
    /// Extension point that keeps every child element as a raw XmlElement instead of mapping it to
    /// typed members.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class IPv6ConfigurationExtension : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Child elements gathered during reading in document order. WriteXmlContent hands them
        /// back to writer.WriteAny.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        protected override string XmlTypeName
        {
            get { return "IPv6ConfigurationExtension"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Hands all stored elements to writer.WriteAny. No fixed schema elements are written.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Takes every child element regardless of its name or namespace. It reads each one as an
        /// XmlElement, appends it, and returns true, so this type never reports an element as
        /// unhandled.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the array gathered by Append to reader.Trim once the children have been read.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new IPv6ConfigurationExtension();
        }

        /// <summary>
        /// A single AnyElement member with an empty name, a null namespace and order 0. It has
        /// empty-array and sized-array factories but no item factory.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((IPv6ConfigurationExtension)(object)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => {
                            ((IPv6ConfigurationExtension)(object)o).Any = (System.Xml.XmlElement[])v;
                        }, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null)
            };
        }
    }
}
