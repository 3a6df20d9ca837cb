/*
 * Models an ONVIF schema IPAddress: an IPType plus IPv4 and IPv6 address strings, each a child
 * element in the ONVIF schema namespace. Writing emits Type, IPv4Address and IPv6Address in that
 * order and converts the enum with EnumXml.ToXml. Reading matches each element by local name and
 * namespace, parses Type with EnumXml.ParseIPType and takes the addresses as plain element text.
 * Unknown elements and elements in another namespace return false and are not stored. A lazily
 * cached member table describes the same three elements.
 */
#nullable disable

using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OnvifIPAddress : XmlContract
    {
        /// <summary>
        /// The field is a non-nullable enum, so it holds a value even when no Type element was
        /// read. Both factories in the member table yield IPType.IPv4.
        /// </summary>
        private IPType typeField;

        private string iPv4AddressField;

        private string iPv6AddressField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IPType Type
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

        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="token")]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="token")]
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

        protected override string XmlTypeName
        {
            get
            {
                return "IPAddress";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Type is written on every call because the enum field cannot be null; the two strings
        /// follow at orders 1 and 2.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv4Address", this.iPv4AddressField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv6Address", this.iPv6AddressField);
        }

        /// <summary>
        /// Each case checks the namespace with an ordinal == and returns false on a mismatch. A
        /// repeated element overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // ParseIPType turns the element text into the enum; EnumXml.ToXml in
                        // WriteXmlContent does the reverse.
                        this.typeField = EnumXml.ParseIPType(reader.ReadElementText());
                        return true;
                    }
                    return false;
                case "IPv4Address":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.iPv4AddressField = reader.ReadElementText();
                        return true;
                    }
                    return false;
                case "IPv6Address":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.iPv6AddressField = reader.ReadElementText();
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Returns the cached table and builds it on first use through LazyInitializer, so
        /// concurrent first callers all end up with one shared array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() =>
            s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new OnvifIPAddress();

        /// <summary>
        /// Type is an Enum-kind member whose allowed values come from EnumXml.ValuesOfIPType; the
        /// two address members are Primitive strings at orders 1 and 2.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember(@"Type", XmlMemberKind.Element, typeof(IPType), typeof(IPType), XmlValueKind.Enum, false, @"Type", @"http://www.onvif.org/ver10/schema", 0, false, o => ((OnvifIPAddress)o).Type, (o, v) => ((OnvifIPAddress)o).Type = (IPType)v, null, null, () => IPType.IPv4, () => IPType.IPv4, null, () => EnumXml.ValuesOfIPType(), null, null), new XmlMember(@"IPv4Address", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, @"IPv4Address", @"http://www.onvif.org/ver10/schema", 1, true, o => ((OnvifIPAddress)o).IPv4Address, (o, v) => ((OnvifIPAddress)o).IPv4Address = (string)v, null, null, null, null, null, null, null, null), new XmlMember(@"IPv6Address", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, @"IPv6Address", @"http://www.onvif.org/ver10/schema", 2, true, o => ((OnvifIPAddress)o).IPv6Address, (o, v) => ((OnvifIPAddress)o).IPv6Address = (string)v, null, null, null, null, null, null, null, null) };
    }
}
