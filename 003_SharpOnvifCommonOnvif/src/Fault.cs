/*
 * Maps a SOAP 1.2 Fault element to and from XML. WriteXmlContent emits Code, Reason, Node, Role
 * and Detail in the sequence given by the Order values on the properties. ReadXmlElement
 * dispatches each child by local name and namespace and fills the matching field. EndXmlRead then
 * finishes the Reason array that was built up item by item. The static member table, built once
 * through GetXmlMembers, describes the same five members with accessors so they can be handled
 * generically. Code and Detail are read and written through their own contract types, Faultcode
 * and Detail.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Fault : XmlContract {
        private Faultcode codeField;
        /// <summary>
        /// Holds the Reason text items in document order. It stays null when no Reason element was
        /// read, and then WriteXmlContent omits the Reason wrapper.
        /// </summary>
        private Reasontext[] reasonField;
        private string nodeField;
        private string roleField;
        private Detail detailField;
        /// <summary>
        /// Shared member table, filled on the first call to GetXmlMembers and then reused by every
        /// instance.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Faultcode Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        /// <summary>
        /// Serialized as a Reason wrapper element with one Text child per array item, not as a
        /// Faultreason object.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Text", IsNullable=false)]
        public Reasontext[] Reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="anyURI")]
        public string Node {
            get {
                return this.nodeField;
            }
            set {
                this.nodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="anyURI")]
        public string Role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Detail Detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }

        protected override string XmlTypeName => "Fault";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlContent(IXmlWriter writer) {
            // The last two arguments name the XML type of the value; "faultcode" matches the
            // XmlTypeName that Faultcode declares.
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Code", this.codeField, "http://www.w3.org/2003/05/soap-envelope", "faultcode");
            // A null array writes no Reason element at all, while an empty array writes an empty
            // Reason wrapper.
            if (this.reasonField is not null) {
                writer.WriteStartElement("http://www.w3.org/2003/05/soap-envelope", "Reason");
                for (int i = 0; i < this.reasonField.Length; i++) {
                    writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Text", this.reasonField[i], "http://www.w3.org/2003/05/soap-envelope", "reasontext");
                }
                writer.WriteEndElement();
            }
            writer.WriteElementString("http://www.w3.org/2003/05/soap-envelope", "Node", this.nodeField);
            writer.WriteElementString("http://www.w3.org/2003/05/soap-envelope", "Role", this.roleField);
            writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "Detail", this.detailField, "http://www.w3.org/2003/05/soap-envelope", "detail");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Each case accepts its element only in the SOAP envelope namespace. The same local
            // name in another namespace breaks out and ends in return false, reporting the element
            // as not handled here.
            switch (reader.LocalName) {
                case "Code":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.codeField = reader.ReadElementObject(() => new Faultcode());
                        return true;
                    }
                    break;
                case "Reason":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        // The field is not cleared first, so if a second Reason element appears,
                        // its Text items are appended after those of the first. Each Text child is
                        // read as a new Reasontext.
                        reader.ReadWrappedArray("http://www.w3.org/2003/05/soap-envelope", "Text", () => reader.Append(ref this.reasonField, reader.ReadElementObject(() => new Reasontext())));
                        return true;
                    }
                    break;
                case "Node":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.nodeField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Role":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.roleField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Detail":
                    if (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope") {
                        this.detailField = reader.ReadElementObject(() => new Detail());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Reached for unknown names and for known names in the wrong namespace.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Called at the end of reading, so the array that Append built through the Reason
            // callback goes through reader.Trim once.
            reader.Trim(ref this.reasonField);
        }

        /// <summary>
        /// The ?? skips the initializer once the table exists. LazyInitializer.EnsureInitialized
        /// stores a single array even if several threads race, so all callers share one instance.
        /// The new modifier hides the base class's static GetXmlMembers.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Fault();

        /// <summary>
        /// Order values 0 to 4 match the Order settings on the properties. The Reason entry also
        /// supplies an empty-array default and a sized-array factory for building the Reasontext[]
        /// value.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("Code", XmlMemberKind.Element, typeof(Faultcode), typeof(Faultcode), XmlValueKind.Contract, false, "Code", "http://www.w3.org/2003/05/soap-envelope", 0, false, o => ((Fault)o).Code, (o, v) => ((Fault)o).Code = (Faultcode)v, null, null, () => new Faultcode(), () => new Faultcode()),
                new XmlMember("Reason", XmlMemberKind.Element, typeof(Reasontext[]), typeof(Reasontext), XmlValueKind.Contract, true, "Reason", "http://www.w3.org/2003/05/soap-envelope", 1, false, o => ((Fault)o).Reason, (o, v) => ((Fault)o).Reason = (Reasontext[])v, null, null, () => System.Array.Empty<Reasontext>(), () => new Reasontext(), (n) => new Reasontext[n]),
                new XmlMember("Node", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Node", "http://www.w3.org/2003/05/soap-envelope", 2, true, o => ((Fault)o).Node, (o, v) => ((Fault)o).Node = (string)v),
                new XmlMember("Role", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Role", "http://www.w3.org/2003/05/soap-envelope", 3, true, o => ((Fault)o).Role, (o, v) => ((Fault)o).Role = (string)v),
                new XmlMember("Detail", XmlMemberKind.Element, typeof(Detail), typeof(Detail), XmlValueKind.Contract, false, "Detail", "http://www.w3.org/2003/05/soap-envelope", 4, true, o => ((Fault)o).Detail, (o, v) => ((Fault)o).Detail = (Detail)v, null, null, () => new Detail(), () => new Detail())
            };
        }
    }
}
