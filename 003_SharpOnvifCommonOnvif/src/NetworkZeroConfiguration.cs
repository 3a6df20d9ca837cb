/*
 * Maps the ONVIF schema NetworkZeroConfiguration type and its extension to and from XML through
 * the XmlContract hooks. NetworkZeroConfiguration writes InterfaceToken, Enabled, each Addresses
 * string and Extension in schema order, reads them back element by element, and collects unknown
 * attributes in AnyAttr. Its extension keeps unrecognised child elements, a list of further
 * NetworkZeroConfiguration objects under Additional, and a second-level Extension, so one
 * configuration can nest others. Repeated elements are appended to arrays while reading, and
 * EndXmlRead trims those arrays afterwards. Each class has its own lazily built, shared XmlMember
 * table.
 */
#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif
{
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfiguration : XmlContract
    {
        
        private string interfaceTokenField;
        
        private bool enabledField;
        
        /// <summary>
        /// Each entry becomes a separate Addresses element, and the DataType on the property marks
        /// the values as XML tokens.
        /// </summary>
        private string[] addressesField;
        
        private NetworkZeroConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared per-type member table, filled on the first call to GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string InterfaceToken
        {
            get
            {
                return this.interfaceTokenField;
            }
            set
            {
                this.interfaceTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Addresses", Order=2, DataType="token")]
        public string[] Addresses
        {
            get
            {
                return this.addressesField;
            }
            set
            {
                this.addressesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public NetworkZeroConfigurationExtension Extension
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

        /// <summary>
        /// Type name and namespace for this contract; the namespace matches the one in the XmlType
        /// attribute on the class.
        /// </summary>
        protected override string XmlTypeName { get { return "NetworkZeroConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // InterfaceToken goes out as raw string text with no conversion, unlike Enabled, which
            // passes through writer.ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceToken", interfaceTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(enabledField));
            // Writes one Addresses element per string, in array order. With two addresses the
            // output holds two sibling Addresses elements, and a null array writes none.
            if (addressesField != null) { for (int _i = 0; _i < addressesField.Length; _i++) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Addresses", addressesField[_i]); } }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkZeroConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted and appended, so the method returns true for any
            // attribute.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Known names are matched only in the ONVIF schema namespace. For example, an
            // InterfaceToken element in another namespace breaks out of the switch and makes the
            // method return false.
            switch (reader.LocalName)
            {
                case "InterfaceToken": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    // The element text is stored as read, with no trimming or token normalization
                    // in this method.
                    interfaceTokenField = reader.ReadElementText();
                    return true;
                case "Enabled": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    enabledField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "Addresses": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    // Each Addresses element adds one string, so a sequence of them rebuilds the
                    // array in document order.
                    reader.Append(ref addressesField, reader.ReadElementText());
                    return true;
                case "Extension": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    extensionField = reader.ReadElementObject(() => new NetworkZeroConfigurationExtension());
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Called once reading ends, to trim both arrays that were grown by Append.
            reader.Trim(ref addressesField); reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Returns the cached table directly after the first call. EnsureInitialized handles the
        /// first call, so concurrent callers end up with one shared array even if BuildXmlMembers
        /// runs more than once.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() { return (s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers)); }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() => new NetworkZeroConfiguration();

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries mirror WriteXmlContent order, with Order values 0 to 3 on the element
            // members. The InterfaceToken entry passes null where the bool, array and contract
            // entries pass lambdas that create default values.
            return new XmlMember[]
            {
                new XmlMember("InterfaceToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "InterfaceToken", "http://www.onvif.org/ver10/schema", 0, false, o => ((NetworkZeroConfiguration)o).InterfaceToken, (o, v) => ((NetworkZeroConfiguration)o).InterfaceToken = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Enabled", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Enabled", "http://www.onvif.org/ver10/schema", 1, false, o => ((NetworkZeroConfiguration)o).Enabled, (o, v) => ((NetworkZeroConfiguration)o).Enabled = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new XmlMember("Addresses", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "Addresses", "http://www.onvif.org/ver10/schema", 2, true, o => ((NetworkZeroConfiguration)o).Addresses, (o, v) => ((NetworkZeroConfiguration)o).Addresses = (string[])v, null, null, () => new string[0], null, n => new string[n], null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkZeroConfigurationExtension), typeof(NetworkZeroConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((NetworkZeroConfiguration)o).Extension, (o, v) => ((NetworkZeroConfiguration)o).Extension = (NetworkZeroConfigurationExtension)v, null, null, () => new NetworkZeroConfigurationExtension(), () => new NetworkZeroConfigurationExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((NetworkZeroConfiguration)o).AnyAttr, (o, v) => ((NetworkZeroConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfigurationExtension : XmlContract
    {
        
        /// <summary>
        /// Receives every child element that ReadXmlElement does not match by name and namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Further zero-configuration entries, each a full NetworkZeroConfiguration with its own
        /// Extension, so the structure can nest as deep as the XML supplies.
        /// </summary>
        private NetworkZeroConfiguration[] additionalField;
        
        private NetworkZeroConfigurationExtension2 extensionField;
        
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        
        [System.Xml.Serialization.XmlElementAttribute("Additional", Order=1)]
        public NetworkZeroConfiguration[] Additional
        {
            get
            {
                return this.additionalField;
            }
            set
            {
                this.additionalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NetworkZeroConfigurationExtension2 Extension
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

        protected override string XmlTypeName { get { return "NetworkZeroConfigurationExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Unknown elements are written first, before Additional and Extension. After a read
            // and write, any unknown element that stood after Additional in the input therefore
            // moves ahead of it.
            writer.WriteAny(anyField);
            // Each Additional entry becomes one Additional element, passed to WriteElement with
            // the NetworkZeroConfiguration type name, and a null array writes none.
            if (additionalField != null) { for (int _i = 0; _i < additionalField.Length; _i++) { writer.WriteElement("http://www.onvif.org/ver10/schema", "Additional", additionalField[_i], "http://www.onvif.org/ver10/schema", "NetworkZeroConfiguration"); } }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkZeroConfigurationExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Only Additional and Extension in the schema namespace are matched, and the switch
            // has no other cases.
            switch (reader.LocalName)
            {
                case "Additional": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    // Each Additional element is parsed by a new NetworkZeroConfiguration from the
                    // factory, and the result is appended to additionalField in document order.
                    reader.Append(ref additionalField, reader.ReadElementObject(() => new NetworkZeroConfiguration()));
                    return true;
                case "Extension": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    extensionField = reader.ReadElementObject(() => new NetworkZeroConfigurationExtension2());
                    return true;
            }
            // Any other child is kept as a raw element, so this method always returns true. That
            // includes an Additional or Extension element in a different namespace that broke out
            // of the switch.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims the two arrays built up by Append; the single Extension field needs no
            // trimming.
            reader.Trim(ref anyField); reader.Trim(ref additionalField);
        }

        /// <summary>
        /// Same lazy pattern as NetworkZeroConfiguration: the cached array after first use, and
        /// EnsureInitialized before that.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() { return (s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers)); }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() => new NetworkZeroConfigurationExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // Three entries in write order: Any with Order 0 and an empty name, then Additional at
            // 1 and Extension at 2 in the schema namespace.
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NetworkZeroConfigurationExtension)o).Any, (o, v) => ((NetworkZeroConfigurationExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("Additional", XmlMemberKind.Element, typeof(NetworkZeroConfiguration[]), typeof(NetworkZeroConfiguration), XmlValueKind.Contract, true, "Additional", "http://www.onvif.org/ver10/schema", 1, true, o => ((NetworkZeroConfigurationExtension)o).Additional, (o, v) => ((NetworkZeroConfigurationExtension)o).Additional = (NetworkZeroConfiguration[])v, null, null, () => new NetworkZeroConfiguration[0], () => new NetworkZeroConfiguration(), n => new NetworkZeroConfiguration[n], null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkZeroConfigurationExtension2), typeof(NetworkZeroConfigurationExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((NetworkZeroConfigurationExtension)o).Extension, (o, v) => ((NetworkZeroConfigurationExtension)o).Extension = (NetworkZeroConfigurationExtension2)v, null, null, () => new NetworkZeroConfigurationExtension2(), () => new NetworkZeroConfigurationExtension2(), null, null, null, null),
            };
        }
    }
}
#pragma warning restore 1591
