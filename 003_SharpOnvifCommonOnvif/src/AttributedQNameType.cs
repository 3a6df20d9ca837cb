/*
 * Maps a WS-Addressing element whose text is a qualified name, along with any number of arbitrary
 * attributes. The text goes through the writer or reader to convert between the prefixed string
 * form and XmlQualifiedName. Attributes are collected one by one into an array, which is passed to
 * reader.Trim once reading ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
    public class AttributedQNameType : XmlContract
    {
        private XmlQualifiedName valueField;

        private XmlAttribute[] anyAttrField;

        [XmlText]
        public XmlQualifiedName Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [XmlAnyAttribute]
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

        protected override string XmlTypeName => "AttributedQNameType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The qualified name is converted by the writer rather than formatted directly,
            // because the prefix it needs depends on the namespace declarations in scope at that
            // point in the output.
            writer.WriteText(writer.QualifiedNameToString(this.valueField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void ReadXmlText(IXmlReader reader, string text)
        {
            // Resolved through the reader so that the prefix in the text is mapped to a namespace
            // using the declarations in scope where the element was read.
            this.valueField = reader.ToQualifiedName(text);
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array needs this step; the qualified name is a single value.
            reader.Trim(ref this.anyAttrField);
            return;
        }

        private static XmlMember[]? s_xmlMembers;

        public static new IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new AttributedQNameType();

        /// <summary>
        /// Value is mapped as text content, not as an element, so it has no XML name or namespace
        /// in the table.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Value", XmlMemberKind.Text, typeof(XmlQualifiedName), typeof(XmlQualifiedName), XmlValueKind.Primitive, false, null, null, 0, false, (__o) => ((AttributedQNameType)__o).Value, (__o, __v) => ((AttributedQNameType)__o).Value = (XmlQualifiedName)__v!),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, false, null, null, 0, true, (__o) => ((AttributedQNameType)__o).AnyAttr, (__o, __v) => ((AttributedQNameType)__o).AnyAttr = (XmlAttribute[])__v!, null, null, () => Array.Empty<XmlAttribute>(), null, (__count) => new XmlAttribute[__count])
        };
    }
}
