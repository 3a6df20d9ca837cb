/*
 * Maps the ONVIF schema SystemLog element, which has a Binary field holding an AttachmentData
 * contract and a String field holding plain text. Writing emits Binary and then String. Reading
 * matches each child by local name and the ONVIF schema namespace and returns false for anything
 * else. It keeps no extension elements or attributes, so it overrides neither the attribute hooks
 * nor EndXmlRead.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemLog : XmlContract
    {
        private AttachmentData binaryField;
        private string stringField;
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public AttachmentData Binary
        {
            get
            {
                return this.binaryField;
            }
            set
            {
                this.binaryField = value;
            }
        }

        [XmlElement(Order = 1)]
        public string String
        {
            get
            {
                return this.stringField;
            }
            set
            {
                this.stringField = value;
            }
        }

        protected override string XmlTypeName { get { return "SystemLog"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Both elements are handed to the writer on every call; what a null field produces is
        /// decided by WriteElement and WriteElementString.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Binary", this.binaryField, "http://www.onvif.org/ver10/schema", "AttachmentData");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "String", this.stringField);
        }

        /// <summary>
        /// A Binary or String element outside the ONVIF schema namespace is not stored and leads to
        /// false, the same as an unknown name. A null local name becomes the empty string and
        /// matches neither case.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName ?? "")
            {
                case "Binary":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.binaryField = reader.ReadElementObject(() => new AttachmentData());
                        return true;
                    }

                    break;
                case "String":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The text is stored as read, with no parsing or trimming here.
                        this.stringField = reader.ReadElementText();
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Returns the cached table when it is set; otherwise LazyInitializer stores one built
        /// array that all callers then share.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new SystemLog();
        }

        /// <summary>
        /// Neither entry is an enum, so no value list is given. The Binary entry supplies new
        /// AttachmentData instances from its factories, while the String entry passes no factories.
        /// Order numbers 0 and 1 match the Order attributes and the write sequence.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Binary", XmlMemberKind.Element, typeof(AttachmentData), typeof(AttachmentData), XmlValueKind.Contract, false, "Binary", "http://www.onvif.org/ver10/schema", 0, true, o => ((SystemLog) o).Binary, (o, v) => ((SystemLog) o).Binary = (AttachmentData) v, null, null, () => new AttachmentData(), () => new AttachmentData(), null, null, null, null),
                new XmlMember("String", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "String", "http://www.onvif.org/ver10/schema", 1, true, o => ((SystemLog) o).String, (o, v) => ((SystemLog) o).String = (string) v, null, null, null, null, null, null, null, null)
            };
        }
    }
}
