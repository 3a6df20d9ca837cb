/*
 * Data contracts for ONVIF schema network types: a host address record, its extension, link
 * settings of an interface, and an interface extension. Each class keeps its values in
 * XmlSerializer-attributed properties and also serializes itself by hand through the IXmlWriter
 * and IXmlReader overrides. Writing emits child elements in the same sequence as the properties'
 * Order values. Reading dispatches on each child's local name, checks that it sits in the ONVIF
 * schema namespace, and stores the parsed value in the backing field. Arrays are grown with
 * reader.Append while reading and passed to reader.Trim in EndXmlRead, and every class exposes a
 * lazily built static table of XmlMember descriptors, one per property.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Describes a network host by a kind plus an IPv4 address, an IPv6 address or a DNS name; the
    /// three address strings are independent fields, and nothing here ties the Type value to which
    /// of them is filled.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkHost : XmlContract
{
        
        /// <summary>
        /// A value type, so a new host already holds the enum's default value, and WriteXmlContent
        /// emits a Type element whether or not it was ever set.
        /// </summary>
        private NetworkHostType typeField;
        
        private string iPv4AddressField;
        
        private string iPv6AddressField;
        
        private string dNSnameField;
        
        private NetworkHostExtension extensionField;
        
        /// <summary>
        /// Holds the attributes found on the NetworkHost element; it is filled one attribute at a
        /// time by ReadXmlAttribute and handed to WriteAnyAttributes when writing.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

  [System.Xml.Serialization.XmlElementAttribute(Order=0)]
  public NetworkHostType Type {
      get {
          return this.typeField;
      }
      set {
          this.typeField = value;
      }
  }

  /// <summary>
  /// DataType token describes the schema type for XmlSerializer; the hand-written reader below
  /// stores whatever ReadElementText returns without further checks.
  /// </summary>
  [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="token")]
  public string IPv4Address {
      get {
          return this.iPv4AddressField;
      }
      set {
          this.iPv4AddressField = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="token")]
  public string IPv6Address {
      get {
          return this.iPv6AddressField;
      }
      set {
          this.iPv6AddressField = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="token")]
  public string DNSname {
      get {
          return this.dNSnameField;
      }
      set {
          this.dNSnameField = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=4)]
  public NetworkHostExtension Extension {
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

        protected override string XmlTypeName { get { return "NetworkHost"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Emits only the wildcard attributes, because the class declares no named attributes of
        /// its own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes the five children in the Order sequence 0 to 4, turning the enum into its schema
        /// text with EnumXml.ToXml and writing the extension as a nested NetworkHostExtension
        /// contract.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(typeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv4Address", iPv4AddressField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv6Address", iPv6AddressField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DNSname", dNSnameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkHostExtension");
        }

        /// <summary>
        /// Treats every attribute as a wildcard one: each is read, appended to anyAttrField and
        /// answered with true, so no attribute is refused here.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches a child by local name first and namespace second; an unknown name, or a known
        /// name in another namespace, falls through to return false. For example, a Type element in
        /// the ONVIF schema namespace sets typeField via ParseNetworkHostType, while the same name
        /// in a foreign namespace returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Type":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // A repeated Type element overwrites the earlier value; the other
                    // single-valued cases follow the same last-one-wins rule.
                    typeField = EnumXml.ParseNetworkHostType(reader.ReadElementText());
                    return true;
                case "IPv4Address":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    iPv4AddressField = reader.ReadElementText();
                    return true;
                case "IPv6Address":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    iPv6AddressField = reader.ReadElementText();
                    return true;
                case "DNSname":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    dNSnameField = reader.ReadElementText();
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // The extension is created through a factory so the nested contract reads its
                    // own children; any extension read earlier is replaced.
                    extensionField = reader.ReadElementObject(() => new NetworkHostExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Finishes the attribute array built by Append; every array filled during a read in this
        /// file is passed to Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Shared by all instances and left null until GetXmlMembers first runs.
        /// </summary>
        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The ?? skips the LazyInitializer call once the table exists; if threads race on
            // first use, EnsureInitialized may run BuildXmlMembers more than once but publishes a
            // single array, so every caller gets the same table.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns a blank instance, so code holding only an XmlContract can create another object
        /// of the same concrete type.
        /// </summary>
        public override XmlContract CreateXmlInstance() { return new NetworkHost(); }

        /// <summary>
        /// One descriptor per property, with indexes matching the Order values. Type and Extension
        /// get default factories (NetworkHostType.IPv4 and a new NetworkHostExtension), while
        /// AnyAttr has an empty name, a null namespace, an empty-array factory and a sized-array
        /// factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[6]
            {
new XmlMember("Type", XmlMemberKind.Element, typeof(NetworkHostType), typeof(NetworkHostType), XmlValueKind.Enum, false, "Type", "http://www.onvif.org/ver10/schema", 0, false, o => (object) ((NetworkHost) o).Type, (o, v) => ((NetworkHost) o).Type = (NetworkHostType) v, null, null, () => (object) NetworkHostType.IPv4, () => (object) NetworkHostType.IPv4, null, () => EnumXml.ValuesOfNetworkHostType(), null, null),
new XmlMember("IPv4Address", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "IPv4Address", "http://www.onvif.org/ver10/schema", 1, true, o => ((NetworkHost) o).IPv4Address, (o, v) => ((NetworkHost) o).IPv4Address = (string) v, null, null, null, null, null, null, null, null),
new XmlMember("IPv6Address", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "IPv6Address", "http://www.onvif.org/ver10/schema", 2, true, o => ((NetworkHost) o).IPv6Address, (o, v) => ((NetworkHost) o).IPv6Address = (string) v, null, null, null, null, null, null, null, null),
new XmlMember("DNSname", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "DNSname", "http://www.onvif.org/ver10/schema", 3, true, o => ((NetworkHost) o).DNSname, (o, v) => ((NetworkHost) o).DNSname = (string) v, null, null, null, null, null, null, null, null),
new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkHostExtension), typeof(NetworkHostExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true, o => ((NetworkHost) o).Extension, (o, v) => ((NetworkHost) o).Extension = (NetworkHostExtension) v, null, null, () => new NetworkHostExtension(), () => new NetworkHostExtension(), null, null, null, null),
new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((NetworkHost) o).AnyAttr, (o, v) => ((NetworkHost) o).AnyAttr = (System.Xml.XmlAttribute[]) v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }

}

    /// <summary>
    /// Extension point of NetworkHost that carries nothing but wildcard elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkHostExtension : XmlContract
{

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

        protected override string XmlTypeName { get { return "NetworkHostExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes the collected elements through WriteAny, since this class has no named children.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Accepts every child element regardless of name or namespace: each is read as a raw
        /// element, appended to anyField and answered with true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }

        static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Same lazily built, shared descriptor table as in NetworkHost.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new NetworkHostExtension(); }

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[1]
            {
new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NetworkHostExtension) o).Any, (o, v) => ((NetworkHostExtension) o).Any = (System.Xml.XmlElement[]) v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null)
            };
        }

}
    
    /// <summary>
    /// Link settings for an interface: an auto-negotiation flag, a speed value and a duplex mode.
    /// All three are value types, so each always holds a value and is always written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceConnectionSetting : XmlContract
{
        
        private bool autoNegotiationField;
        
        /// <summary>
        /// Parsed with reader.ToInt32, so it spans the 32-bit signed range with no further limit
        /// here; 0 is both the field default and the default in the member table.
        /// </summary>
        private int speedField;
        
        private Duplex duplexField;

  [System.Xml.Serialization.XmlElementAttribute(Order=0)]
  public bool AutoNegotiation {
      get {
          return this.autoNegotiationField;
      }
      set {
          this.autoNegotiationField = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=1)]
  public int Speed {
      get {
          return this.speedField;
      }
      set {
          this.speedField = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=2)]
  public Duplex Duplex {
      get {
          return this.duplexField;
      }
      set {
          this.duplexField = value;
      }
  }
        protected override string XmlTypeName { get { return "NetworkInterfaceConnectionSetting"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes the three elements unconditionally in order 0 to 2; the bool and int go through
        /// writer.ToXml for their text, and Duplex goes through EnumXml.ToXml.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoNegotiation", writer.ToXml(autoNegotiationField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(speedField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Duplex", EnumXml.ToXml(duplexField));
        }

        /// <summary>
        /// Each known name in the ONVIF schema namespace is converted from its element text; for
        /// example, Speed text "100" becomes 100 through ToInt32. Unknown names and known names in
        /// other namespaces return false, as in NetworkHost.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AutoNegotiation":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    autoNegotiationField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "Speed":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    speedField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Duplex":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    duplexField = EnumXml.ParseDuplex(reader.ReadElementText());
                    return true;
            }
            return false;
        }

        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new NetworkInterfaceConnectionSetting(); }

        /// <summary>
        /// Defaults in the table are false, 0 and Duplex.Full, and the Duplex descriptor also gets
        /// a factory that returns EnumXml.ValuesOfDuplex().
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[3]
            {
new XmlMember("AutoNegotiation", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "AutoNegotiation", "http://www.onvif.org/ver10/schema", 0, false, o => (object) ((NetworkInterfaceConnectionSetting) o).AutoNegotiation, (o, v) => ((NetworkInterfaceConnectionSetting) o).AutoNegotiation = (bool) v, null, null, () => (object) false, () => (object) false, null, null, null, null),
new XmlMember("Speed", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Speed", "http://www.onvif.org/ver10/schema", 1, false, o => (object) ((NetworkInterfaceConnectionSetting) o).Speed, (o, v) => ((NetworkInterfaceConnectionSetting) o).Speed = (int) v, null, null, () => (object) 0, () => (object) 0, null, null, null, null),
new XmlMember("Duplex", XmlMemberKind.Element, typeof(Duplex), typeof(Duplex), XmlValueKind.Enum, false, "Duplex", "http://www.onvif.org/ver10/schema", 2, false, o => (object) ((NetworkInterfaceConnectionSetting) o).Duplex, (o, v) => ((NetworkInterfaceConnectionSetting) o).Duplex = (Duplex) v, null, null, () => (object) Duplex.Full, () => (object) Duplex.Full, null, () => EnumXml.ValuesOfDuplex(), null, null)
            };
        }

}
    
    /// <summary>
    /// Extension of a network interface holding an integer interface type, any number of Dot3 and
    /// Dot11 configurations, a further NetworkInterfaceExtension2 and wildcard elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceExtension : XmlContract
{
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Kept as a plain int; the reader converts its text with ToInt32, and the writer emits it
        /// on every call.
        /// </summary>
        private int interfaceTypeField;
        
        /// <summary>
        /// Null until the first Dot3 child is read. Each Dot3 element extends the array through
        /// Append, so two Dot3 elements in the input give two entries, written back as two Dot3
        /// elements in the same order.
        /// </summary>
        private Dot3Configuration[] dot3Field;
        
        private Dot11Configuration[] dot11Field;
        
        private NetworkInterfaceExtension2 extensionField;

  [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
  public System.Xml.XmlElement[] Any {
      get {
          return this.anyField;
      }
      set {
          this.anyField = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=1)]
  public int InterfaceType {
      get {
          return this.interfaceTypeField;
      }
      set {
          this.interfaceTypeField = value;
      }
  }

  [System.Xml.Serialization.XmlElementAttribute("Dot3", Order=2)]
  public Dot3Configuration[] Dot3 {
      get {
          return this.dot3Field;
      }
      set {
          this.dot3Field = value;
      }
  }

  [System.Xml.Serialization.XmlElementAttribute("Dot11", Order=3)]
  public Dot11Configuration[] Dot11 {
      get {
          return this.dot11Field;
      }
      set {
          this.dot11Field = value;
      }
  }
  
  [System.Xml.Serialization.XmlElementAttribute(Order=4)]
  public NetworkInterfaceExtension2 Extension {
      get {
          return this.extensionField;
      }
      set {
          this.extensionField = value;
      }
  }
        protected override string XmlTypeName { get { return "NetworkInterfaceExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes the wildcard elements first, then InterfaceType, each Dot3 entry, each Dot11
        /// entry and finally Extension. Because Any comes first, unknown elements read from
        /// anywhere in the input are written back ahead of InterfaceType.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceType", writer.ToXml(interfaceTypeField));
            // The null check covers arrays that were never filled; an empty array writes nothing.
            if (dot3Field != null) {
                for (int i = 0; i < dot3Field.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot3", dot3Field[i], "http://www.onvif.org/ver10/schema", "Dot3Configuration");
                }
            }
            if (dot11Field != null) {
                for (int i = 0; i < dot11Field.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot11", dot11Field[i], "http://www.onvif.org/ver10/schema", "Dot11Configuration");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceExtension2");
        }

        /// <summary>
        /// Unlike the other classes, this reader never returns false. Unknown names go to anyField
        /// through the default case. A known name in a foreign namespace breaks out of the switch
        /// into the same wildcard append after it, so an InterfaceType element from another
        /// namespace is kept as a raw element and interfaceTypeField stays unchanged.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "InterfaceType":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    interfaceTypeField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Dot3":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // ReadElementObject builds a fresh Dot3Configuration from the element, and
                    // Append adds it to dot3Field.
                    reader.Append(ref dot3Field, reader.ReadElementObject(() => new Dot3Configuration()));
                    return true;
                case "Dot11":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    reader.Append(ref dot11Field, reader.ReadElementObject(() => new Dot11Configuration()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    extensionField = reader.ReadElementObject(() => new NetworkInterfaceExtension2());
                    return true;
                default:
                    reader.Append(ref anyField, reader.ReadAnyElement());
                    return true;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims each of the three arrays grown by Append; the single-valued fields need no
        /// finishing step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref dot3Field);
            reader.Trim(ref dot11Field);
        }

        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new NetworkInterfaceExtension(); }

        /// <summary>
        /// The Dot3 and Dot11 descriptors pair the array type with their item type and supply an
        /// empty-array factory, an item factory and a sized-array factory. Any follows the same
        /// array pattern with raw XmlElement items.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[5]
            {
new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NetworkInterfaceExtension) o).Any, (o, v) => ((NetworkInterfaceExtension) o).Any = (System.Xml.XmlElement[]) v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
new XmlMember("InterfaceType", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "InterfaceType", "http://www.onvif.org/ver10/schema", 1, false, o => (object) ((NetworkInterfaceExtension) o).InterfaceType, (o, v) => ((NetworkInterfaceExtension) o).InterfaceType = (int) v, null, null, () => (object) 0, () => (object) 0, null, null, null, null),
new XmlMember("Dot3", XmlMemberKind.Element, typeof(Dot3Configuration[]), typeof(Dot3Configuration), XmlValueKind.Contract, true, "Dot3", "http://www.onvif.org/ver10/schema", 2, true, o => ((NetworkInterfaceExtension) o).Dot3, (o, v) => ((NetworkInterfaceExtension) o).Dot3 = (Dot3Configuration[]) v, null, null, () => new Dot3Configuration[0], () => new Dot3Configuration(), (n) => new Dot3Configuration[n], null, null, null),
new XmlMember("Dot11", XmlMemberKind.Element, typeof(Dot11Configuration[]), typeof(Dot11Configuration), XmlValueKind.Contract, true, "Dot11", "http://www.onvif.org/ver10/schema", 3, true, o => ((NetworkInterfaceExtension) o).Dot11, (o, v) => ((NetworkInterfaceExtension) o).Dot11 = (Dot11Configuration[]) v, null, null, () => new Dot11Configuration[0], () => new Dot11Configuration(), (n) => new Dot11Configuration[n], null, null, null),
new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkInterfaceExtension2), typeof(NetworkInterfaceExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true, o => ((NetworkInterfaceExtension) o).Extension, (o, v) => ((NetworkInterfaceExtension) o).Extension = (NetworkInterfaceExtension2) v, null, null, () => new NetworkInterfaceExtension2(), () => new NetworkInterfaceExtension2(), null, null, null, null)
            };
        }

}
}
