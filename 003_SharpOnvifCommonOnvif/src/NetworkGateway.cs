/*
 * Converts the ONVIF NetworkGateway type, which is two lists of address strings. WriteXmlContent
 * emits one IPv4Address element per IPv4 entry, then one IPv6Address element per IPv6 entry.
 * ReadXmlElement appends each matching element's text to the corresponding array and returns false
 * for anything else. EndXmlRead passes both arrays to reader.Trim, and the shared XmlMember table
 * is built on first use.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkGateway : XmlContract {
        /// <summary>
        /// Starts null and grows by one string for each IPv4Address element that is read.
        /// </summary>
        private string[] iPv4AddressField;
        private string[] iPv6AddressField;
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Each array entry becomes its own repeated element with this name, rather than a wrapper
        /// holding a list.
        /// </summary>
        [XmlElement("IPv4Address", Order = 0, DataType = "token")]
        public string[] IPv4Address {
            get {
                return this.iPv4AddressField;
            }
            set {
                this.iPv4AddressField = value;
            }
        }
        
        [XmlElement("IPv6Address", Order = 1, DataType = "token")]
        public string[] IPv6Address {
            get {
                return this.iPv6AddressField;
            }
            set {
                this.iPv6AddressField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "NetworkGateway";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes nothing, and so does an empty one, because the loop then runs
            // zero times.
            if ((this.iPv4AddressField != null)) {
                int index = 0;
                int count = this.iPv4AddressField.Length;
                // Writes entries in array order, so for ["a", "b"] the output has two IPv4Address
                // elements, "a" then "b". Every IPv4 element comes before every IPv6 element.
                for (; (index < count); index = (index + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv4Address", this.iPv4AddressField[index]);
                }
            }
            if ((this.iPv6AddressField != null)) {
                int index = 0;
                int count = this.iPv6AddressField.Length;
                for (; (index < count); index = (index + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IPv6Address", this.iPv6AddressField[index]);
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((((reader.LocalName == "IPv4Address") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                // Each matching element adds one entry, so three IPv4Address elements produce
                // three Append calls. IPv4 and IPv6 elements may be interleaved in the input, and
                // each list keeps its own order.
                reader.Append(ref this.iPv4AddressField, reader.ReadElementText());
                return true;
            }
            if ((((reader.LocalName == "IPv6Address") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                        && true)) {
                reader.Append(ref this.iPv6AddressField, reader.ReadElementText());
                return true;
            }
            // Elements with another name, or in another namespace, are not stored.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Runs once reading is finished and passes both arrays built up by Append to
            // reader.Trim.
            reader.Trim(ref this.iPv4AddressField);
            reader.Trim(ref this.iPv6AddressField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Built once through LazyInitializer, and racing threads all receive the same stored
            // array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override XmlContract CreateXmlInstance() {
            return new NetworkGateway();
        }

        /// <summary>
        /// Both entries describe string arrays of type string, with order numbers 0 and 1 matching
        /// the XmlElement attributes, and array factories n =&gt; new string[n].
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember("IPv4Address", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "IPv4Address", "http://www.onvif.org/ver10/schema", 0, true, owner => ((NetworkGateway)owner).IPv4Address, (owner, value) => ((NetworkGateway)owner).IPv4Address = (string[])value, null, null, () => new string[0], null, n => new string[n], null, null, null),
                    new XmlMember("IPv6Address", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "IPv6Address", "http://www.onvif.org/ver10/schema", 1, true, owner => ((NetworkGateway)owner).IPv6Address, (owner, value) => ((NetworkGateway)owner).IPv6Address = (string[])value, null, null, () => new string[0], null, n => new string[n], null, null, null),
                };
        }
    }
}
