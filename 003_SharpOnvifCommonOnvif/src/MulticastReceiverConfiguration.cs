/*
 * Maps a multicast receiver configuration to and from XML in the ONVIF schema namespace. The
 * configuration holds an address, a port, a TTL, any number of InterfaceToken strings, an optional
 * SourceSpecificMulticast address, and wildcard child elements and attributes. Wildcard attributes
 * are written first, then the child elements in a fixed sequence that follows the Order values on
 * the properties. Reading goes through ReadXmlAttribute once per attribute and ReadXmlElement once
 * per child element. Arrays grow through Append during reading and are passed to Trim in
 * EndXmlRead. A static XmlMember table describes the same members for metadata-driven code and is
 * built once, on first request.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MulticastReceiverConfiguration : XmlContract
    {
    
        private OnvifIPAddress addressField;

        private int portField;

        private int tTLField;

        /// <summary>
        /// Holds one entry per InterfaceToken element, in document order. Null means no element was
        /// read or set, and the writer then emits no InterfaceToken elements.
        /// </summary>
        private string[] interfaceTokenField;

        private OnvifIPAddress sourceSpecificMulticastField;

        /// <summary>
        /// Collects child elements that match no known name and namespace pair during reading. They
        /// are written back after all the typed children.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Collects every attribute seen on the element while reading, because ReadXmlAttribute has
        /// no named attributes to match.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Member table shared by all instances. It stays null until GetXmlMembers first builds it.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        [XmlElement(Order = 0)]
        public OnvifIPAddress Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        [XmlElement(Order = 1)]
        public int Port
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

        [XmlElement(Order = 2)]
        public int TTL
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

        [XmlElement("InterfaceToken", Order = 3)]
        public string[] InterfaceToken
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

        [XmlElement(Order = 4)]
        public OnvifIPAddress SourceSpecificMulticast
        {
            get
            {
                return this.sourceSpecificMulticastField;
            }
            set
            {
                this.sourceSpecificMulticastField = value;
            }
        }

        [XmlAnyElement(Order = 5)]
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

        protected override string XmlTypeName => "MulticastReceiverConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The element order must stay in step with the Order values on the properties and the
        /// order numbers in BuildXmlMembers: Address, Port, TTL, InterfaceToken,
        /// SourceSpecificMulticast, then the wildcard elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Address", this.addressField, "http://www.onvif.org/ver10/schema", "IPAddress");

            // Port and TTL are value types, so they are always written, including a value of 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Port", writer.ToXml(this.portField));

            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TTL", writer.ToXml(this.tTLField));

            // A null array writes nothing. An array of two tokens writes two sibling
            // InterfaceToken elements in array order.
            if ((this.interfaceTokenField != null))
            {
                for (int i = 0; (i < this.interfaceTokenField.Length); i = (i + 1))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceToken", this.interfaceTokenField[i]);
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "SourceSpecificMulticast", this.sourceSpecificMulticastField, "http://www.onvif.org/ver10/schema", "IPAddress");

            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, because each attribute is appended to anyAttrField and none is
        /// reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// A known local name is accepted only in the ONVIF schema namespace. If the namespace
        /// differs, break leaves the switch and the element is stored in anyField like any unknown
        /// element, so this method always returns true. A second Address, Port, TTL or
        /// SourceSpecificMulticast element replaces the value read from the first.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Address":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.addressField = reader.ReadElementObject(() => new OnvifIPAddress());

                        return true;
                    }
                    break;

                case "Port":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.portField = reader.ToInt32(reader.ReadElementText());

                        return true;
                    }
                    break;

                case "TTL":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.tTLField = reader.ToInt32(reader.ReadElementText());

                        return true;
                    }
                    break;

                case "InterfaceToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each InterfaceToken element adds one string. Tokens read as "a" and then
                        // "b" end up as a two-element array in that order.
                        reader.Append(ref this.interfaceTokenField, reader.ReadElementText());

                        return true;
                    }
                    break;

                case "SourceSpecificMulticast":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.sourceSpecificMulticastField = reader.ReadElementObject(() => new OnvifIPAddress());

                        return true;
                    }
                    break;
            }

            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }

        /// <summary>
        /// Runs after all elements and attributes are read and passes each array built with Append
        /// through Trim. Address, Port, TTL and SourceSpecificMulticast are single values and need
        /// no such step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.interfaceTokenField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The ?? operator skips the LazyInitializer call once the table exists. On first use,
        /// EnsureInitialized publishes a single array to s_xmlMembers even if several threads race
        /// to build it.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers!, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new MulticastReceiverConfiguration();

        /// <summary>
        /// Creates one entry per member in write order, each with getter and setter delegates that
        /// cast the object to this type. The array members (InterfaceToken, Any and AnyAttr) also
        /// carry an arrayFactory and an empty-array default. Any and AnyAttr use an empty name and
        /// a null namespace.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Address", XmlMemberKind.Element, typeof(OnvifIPAddress), typeof(OnvifIPAddress), XmlValueKind.Contract, false, "Address", "http://www.onvif.org/ver10/schema", 0, false, o => ((MulticastReceiverConfiguration)o).Address, (o, v) => { ((MulticastReceiverConfiguration)o).Address = (OnvifIPAddress)v!; }, createDefaultValue: () => new OnvifIPAddress(), createListValue: () => new OnvifIPAddress(), arrayElementNamespace: null, any: false),
                new XmlMember("Port", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Port", "http://www.onvif.org/ver10/schema", 1, false, o => ((MulticastReceiverConfiguration)o).Port, (o, v) => { ((MulticastReceiverConfiguration)o).Port = (int)v!; }, createDefaultValue: () => 0, createListValue: () => 0, arrayElementNamespace: null, any: false),
                new XmlMember("TTL", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "TTL", "http://www.onvif.org/ver10/schema", 2, false, o => ((MulticastReceiverConfiguration)o).TTL, (o, v) => { ((MulticastReceiverConfiguration)o).TTL = (int)v!; }, createDefaultValue: () => 0, createListValue: () => 0, arrayElementNamespace: null, any: false),
                new XmlMember("InterfaceToken", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "InterfaceToken", "http://www.onvif.org/ver10/schema", 3, true, o => ((MulticastReceiverConfiguration)o).InterfaceToken, (o, v) => { ((MulticastReceiverConfiguration)o).InterfaceToken = (string[])v!; }, createDefaultValue: () => Array.Empty<string>(), createListValue: null, arrayFactory: n => new string[n], arrayElementNamespace: null, any: false),
                new XmlMember("SourceSpecificMulticast", XmlMemberKind.Element, typeof(OnvifIPAddress), typeof(OnvifIPAddress), XmlValueKind.Contract, false, "SourceSpecificMulticast", "http://www.onvif.org/ver10/schema", 4, true, o => ((MulticastReceiverConfiguration)o).SourceSpecificMulticast, (o, v) => { ((MulticastReceiverConfiguration)o).SourceSpecificMulticast = (OnvifIPAddress)v!; }, createDefaultValue: () => new OnvifIPAddress(), createListValue: () => new OnvifIPAddress(), arrayElementNamespace: null, any: false),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 5, false, o => ((MulticastReceiverConfiguration)o).Any, (o, v) => { ((MulticastReceiverConfiguration)o).Any = (System.Xml.XmlElement[])v!; }, createDefaultValue: () => Array.Empty<System.Xml.XmlElement>(), createListValue: null, arrayFactory: n => new System.Xml.XmlElement[n], arrayElementNamespace: null, any: true),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MulticastReceiverConfiguration)o).AnyAttr, (o, v) => { ((MulticastReceiverConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v!; }, createDefaultValue: () => Array.Empty<System.Xml.XmlAttribute>(), createListValue: null, arrayFactory: n => new System.Xml.XmlAttribute[n], arrayElementNamespace: null, any: true),
            };
        }
    }
}
