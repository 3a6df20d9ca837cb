/*
 * Maps the ONVIF schema SystemLogUri element, which pairs a SystemLogType with a Uri string and
 * keeps any other child elements and attributes so they can be written back. Reading sends Type
 * and Uri to their fields and every other element to Any, while attributes go to AnyAttr. Writing
 * emits Type, then Uri, then the stored extra elements, and WriteXmlAttributes writes the kept
 * attributes. EndXmlRead trims both collected arrays.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemLogUri : XmlContract
    {
        private SystemLogType typeField;
        private string uriField;
        private XmlElement[] anyField;
        private XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public SystemLogType Type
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

        /// <summary>
        /// DataType anyURI affects only System.Xml.Serialization; the hand-written reader stores
        /// the text without checking it, and the writer emits it as given.
        /// </summary>
        [XmlElement(Order = 1, DataType = "anyURI")]
        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        /// <summary>
        /// Order 2 places the collected elements after Type and Uri, matching WriteAny's place at
        /// the end of WriteXmlContent and the order number 2 in the member table.
        /// </summary>
        [XmlAnyElement(Order = 2)]
        public XmlElement[] Any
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
        public XmlAttribute[] AnyAttr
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

        protected override string XmlTypeName { get { return "SystemLogUri"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes back the attributes that ReadXmlAttribute appended, so extra attributes from
        /// input reappear on output.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Type is turned into text by EnumXml.ToXml and Uri is written as raw text, both before
        /// the extra elements, which keeps the schema sequence.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Uri", this.uriField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts any attribute without checking its name or namespace, and always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// Unlike SystemDateTime, this never returns false. A matching name in the ONVIF schema
        /// namespace fills Type or Uri, and everything else falls through to Any. For example, a
        /// Uri element in another namespace breaks out of its case and is appended to anyField
        /// rather than overwriting uriField.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName ?? "")
            {
                case "Type":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // EnumXml.ParseSystemLogType is the counterpart of the EnumXml.ToXml call
                        // used when writing.
                        this.typeField = EnumXml.ParseSystemLogType(reader.ReadElementText());
                        return true;
                    }

                    break;
                case "Uri":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.uriField = reader.ReadElementText();
                        return true;
                    }

                    break;
            }

            // Reached both by unknown names and by known names in a foreign namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }

        /// <summary>
        /// Passes both arrays grown by Append, the elements and the attributes, to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Cached once through LazyInitializer and shared by every instance.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new SystemLogUri();
        }

        /// <summary>
        /// The Type entry supplies System from its value factories and lists legal values through
        /// EnumXml.ValuesOfSystemLogType. Both catch-all entries have an empty element name, a null
        /// namespace and an array factory for their element type. The Any entry carries order 2,
        /// like its property.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Type", XmlMemberKind.Element, typeof(SystemLogType), typeof(SystemLogType), XmlValueKind.Enum, false, "Type", "http://www.onvif.org/ver10/schema", 0, false, o => ((SystemLogUri) o).Type, (o, v) => ((SystemLogUri) o).Type = (SystemLogType) v, null, null, () => SystemLogType.System, () => SystemLogType.System, null, () => EnumXml.ValuesOfSystemLogType(), null, null),
                new XmlMember("Uri", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Uri", "http://www.onvif.org/ver10/schema", 1, false, o => ((SystemLogUri) o).Uri, (o, v) => ((SystemLogUri) o).Uri = (string) v, null, null, null, null, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((SystemLogUri) o).Any, (o, v) => ((SystemLogUri) o).Any = (XmlElement[]) v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((SystemLogUri) o).AnyAttr, (o, v) => ((SystemLogUri) o).AnyAttr = (XmlAttribute[]) v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
            };
        }
    }
}
