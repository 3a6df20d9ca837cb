/*
 * Maps the ONVIF schema NetworkProtocol type and its extension to and from XML through the
 * XmlContract hooks. On write, WriteXmlAttributes emits the stored extra attributes, and
 * WriteXmlContent emits Name, Enabled, each Port and Extension in schema order. On read,
 * ReadXmlAttribute and ReadXmlElement fill the fields one attribute or child element at a time,
 * and repeated Port elements are appended to an array. EndXmlRead then calls Trim on the arrays
 * built that way. A static XmlMember table, built once and shared by all instances, describes the
 * same members with getters, setters and factories.
 */
#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif
{
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkProtocol : XmlContract
    {
        
        private NetworkProtocolType nameField;
        
        private bool enabledField;
        
        private int[] portField;
        
        private NetworkProtocolExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Cached member table for the whole type; it stays null until GetXmlMembers first runs
        /// BuildXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public NetworkProtocolType Name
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
        
        /// <summary>
        /// Each array entry becomes its own Port element, and both null and an empty array produce
        /// no Port element on write.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Port", Order=2)]
        public int[] Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public NetworkProtocolExtension Extension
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
        /// Holds attributes on the element that have no matching property; WriteXmlAttributes
        /// passes them back to the writer.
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

        protected override string XmlTypeName { get { return "NetworkProtocol"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Name and Enabled are written on every call, so an instance whose properties were
            // never set still emits the default values of nameField and enabledField.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", EnumXml.ToXml(nameField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(enabledField));
            // Writes one Port element per array entry, in array order. For Port = {80, 8080} this
            // writes two Port elements, first 80 and then 8080, and a null array writes none.
            if (portField != null) { for (int _i = 0; _i < portField.Length; _i++) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Port", writer.ToXml(portField[_i])); } }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkProtocolExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute reaching this hook is kept, so the method returns true without
            // looking at the attribute's name.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case first checks the schema namespace. A matching local name in any other
            // namespace breaks out of the switch and the method returns false, leaving that
            // element unconsumed here.
            switch (reader.LocalName)
            {
                case "Name": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    nameField = EnumXml.ParseNetworkProtocolType(reader.ReadElementText());
                    return true;
                case "Enabled": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    enabledField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "Port": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    // Repeated Port elements grow portField one value at a time: reading
                    // <Port>80</Port><Port>443</Port> appends 80 then 443, which keeps document
                    // order.
                    reader.Append(ref portField, reader.ToInt32(reader.ReadElementText()));
                    return true;
                case "Extension": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                    // The nested Extension element is parsed by a fresh NetworkProtocolExtension
                    // supplied by the factory lambda.
                    extensionField = reader.ReadElementObject(() => new NetworkProtocolExtension());
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all attributes and children are read. It trims the two arrays grown by
            // Append, while the single-valued fields need no final step.
            reader.Trim(ref portField); reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// After first use the ?? returns the cached table without synchronization. On first use
        /// EnsureInitialized may let racing threads each run BuildXmlMembers, but only one
        /// resulting array is stored and returned to all of them.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() { return (s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers)); }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() => new NetworkProtocol();

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries follow the order WriteXmlContent uses, and the numbers 0 to 3 match the
            // Order values on the element properties. AnyAttr is listed with an empty name and no
            // namespace.
            return new XmlMember[]
            {
                new XmlMember("Name", XmlMemberKind.Element, typeof(NetworkProtocolType), typeof(NetworkProtocolType), XmlValueKind.Enum, false, "Name", "http://www.onvif.org/ver10/schema", 0, false, o => ((NetworkProtocol)o).Name, (o, v) => ((NetworkProtocol)o).Name = (NetworkProtocolType)v, null, null, () => NetworkProtocolType.HTTP, () => NetworkProtocolType.HTTP, null, () => EnumXml.ValuesOfNetworkProtocolType(), null, null),
                new XmlMember("Enabled", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Enabled", "http://www.onvif.org/ver10/schema", 1, false, o => ((NetworkProtocol)o).Enabled, (o, v) => ((NetworkProtocol)o).Enabled = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new XmlMember("Port", XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, true, "Port", "http://www.onvif.org/ver10/schema", 2, false, o => ((NetworkProtocol)o).Port, (o, v) => ((NetworkProtocol)o).Port = (int[])v, null, null, () => new int[0], () => 0, n => new int[n], null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkProtocolExtension), typeof(NetworkProtocolExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((NetworkProtocol)o).Extension, (o, v) => ((NetworkProtocol)o).Extension = (NetworkProtocolExtension)v, null, null, () => new NetworkProtocolExtension(), () => new NetworkProtocolExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((NetworkProtocol)o).AnyAttr, (o, v) => ((NetworkProtocol)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkProtocolExtension : XmlContract
    {
        
        /// <summary>
        /// Collects every child element of an Extension, whatever its name or namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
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

        protected override string XmlTypeName { get { return "NetworkProtocolExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Unlike NetworkProtocol, this hook never returns false: any child element is read as
            // a raw element and appended to anyField.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims the array grown by the Append calls above once reading ends.
            reader.Trim(ref anyField);
        }

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() { return (s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers)); }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() => new NetworkProtocolExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NetworkProtocolExtension)o).Any, (o, v) => ((NetworkProtocolExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            };
        }
    }
}
#pragma warning restore 1591
