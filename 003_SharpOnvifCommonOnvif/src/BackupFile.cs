/*
 * Maps the ONVIF BackupFile type to and from XML: a Name string and an AttachmentData payload,
 * both as child elements in the schema namespace. WriteXmlContent and ReadXmlElement handle the
 * two fields directly. A cached static XmlMember table exposes the same pair through delegates.
 * Neither member is an array, so there is no EndXmlRead step.
 */
#nullable disable
using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    // Defines according to https://www.onvif.org/ver10/schema/onvif.xsd
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class BackupFile : XmlContract
    {
        private string nameField;

        private AttachmentData dataField;

        /// <summary>
        /// Shared descriptor table, null until GetXmlMembers first builds it.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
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

        [XmlElement(Order = 1)]
        public AttachmentData Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        protected override string XmlTypeName { get { return "BackupFile"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Name is written first and Data second, matching Order 0 and 1; both calls are made
            // whatever the field values, null included.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Data", this.dataField, "http://www.onvif.org/ver10/schema", "AttachmentData");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Name":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A repeated Name element overwrites the value read before it, so the last
                        // one wins; Data behaves the same way.
                        this.nameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Data":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.dataField = reader.ReadElementObject(() => new AttachmentData());
                        return true;
                    }
                    break;
            }
            // Reached for unknown names, or for Name or Data in another namespace, which tells the
            // caller this element was not consumed.
            return false;
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            XmlMember[] members = s_xmlMembers;
            if (members is null) {
                // The null check avoids the EnsureInitialized call once the cache is set; on a
                // race, all callers still get the one stored array.
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
            }
            return members;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new BackupFile();
        }

        private static XmlMember[] BuildXmlMembers() {
            // These descriptors use the positional constructor; for Data, the trailing two lambdas
            // each produce a new AttachmentData.
            return new XmlMember[] {
                new XmlMember("Name", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 0, false, o => ((BackupFile)o).Name, (o, v) => ((BackupFile)o).Name = (string)v!),
                new XmlMember("Data", XmlMemberKind.Element, typeof(AttachmentData), typeof(AttachmentData), XmlValueKind.Contract, false, "Data", "http://www.onvif.org/ver10/schema", 1, false, o => ((BackupFile)o).Data, (o, v) => ((BackupFile)o).Data = (AttachmentData)v!, null, null, () => new AttachmentData(), () => new AttachmentData()),
            };
        }
    }
}
