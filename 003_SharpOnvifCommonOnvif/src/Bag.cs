/*
 * Maps the humanbody analytics Bag element, a Category string and a ColorDescriptor, to and from
 * XML, and keeps anything else it meets. Every attribute goes into AnyAttr. Every child element
 * not matched by name and namespace goes into Any. Both are written back out, so extension content
 * is kept across a read and write. EndXmlRead trims both capture arrays once reading ends. A
 * lazily built static XmlMember table lists the four members with their kinds.
 */
#nullable disable
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Category and Color elements use this namespace, but Color is written with its type named in
    /// the ver10 schema namespace.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class Bag : XmlContract
    {
        private string categoryField;

        private ColorDescriptor colorField;

        /// <summary>
        /// Child elements that matched neither known name, kept in the order they were read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Every attribute on the element lands here, since ReadXmlAttribute claims all of them.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public string Category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }

        [XmlElement(Order = 1)]
        public ColorDescriptor Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }

        [XmlAnyElement(Order = 2)]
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

        [XmlAnyAttribute]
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

        protected override string XmlTypeName { get { return "Bag"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver20/analytics/humanbody"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // Attributes are written only from AnyAttr; Bag has no attributes of its own.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", this.categoryField);
            // The element name is in the humanbody namespace while the type name ColorDescriptor
            // is in ver10 schema.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // Unmatched elements are written after Category and Color, whatever position they held
            // in the input.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Claims every attribute, so this method returns true for any input.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Category":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                        this.categoryField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") {
                        this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
                        return true;
                    }
                    break;
            }
            // Any element not matched above, including Category or Color in another namespace, is
            // captured raw, so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Both capture arrays were grown through Append during reading and are trimmed here in
            // one pass.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            XmlMember[] members = s_xmlMembers;
            if (members is null) {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
            }
            return members;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new Bag();
        }

        private static XmlMember[] BuildXmlMembers() {
            // Any and AnyAttr have no fixed XML name, so they carry an empty name and a null
            // namespace, along with empty and sized array factories; AnyAttr's order of 0 is set
            // apart from element ordering by its AnyAttribute kind.
            return new XmlMember[] {
                new XmlMember("Category", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Category", "http://www.onvif.org/ver20/analytics/humanbody", 0, true, o => ((Bag)o).Category, (o, v) => ((Bag)o).Category = (string)v!),
                new XmlMember("Color", XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver20/analytics/humanbody", 1, true, o => ((Bag)o).Color, (o, v) => ((Bag)o).Color = (ColorDescriptor)v!, null, null, () => new ColorDescriptor(), () => new ColorDescriptor()),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((Bag)o).Any, (o, v) => ((Bag)o).Any = (System.Xml.XmlElement[])v!, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, false, o => ((Bag)o).AnyAttr, (o, v) => ((Bag)o).AnyAttr = (System.Xml.XmlAttribute[])v!, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null),
            };
        }
    }
}
