/*
 * Maps an ONVIF schema element that holds one XOP Include child and a contentType attribute in the
 * xmlmime namespace. Attributes are written by WriteXmlAttributes and the child by
 * WriteXmlContent. When reading, each attribute goes to ReadXmlAttribute and each child element to
 * ReadXmlElement. Both methods match a local name together with its namespace. Anything else is
 * declined with false, and how the caller handles it is not decided here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AttachmentData : XmlContract
    {
        private Include includeField;

        private string contentTypeField;

        [XmlElement(Order=0)]
        public Include Include
        {
            get
            {
                return this.includeField;
            }
            set
            {
                this.includeField = value;
            }
        }

        /// <summary>
        /// The lowercase property name is kept as is because it matches the attribute's local name,
        /// which the read and write code compare exactly.
        /// </summary>
        [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/2005/05/xmlmime")]
        public string contentType
        {
            get
            {
                return this.contentTypeField;
            }
            set
            {
                this.contentTypeField = value;
            }
        }

        protected override string XmlTypeName => "AttachmentData";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString("http://www.w3.org/2005/05/xmlmime", "contentType", this.contentTypeField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The Include child uses the XOP include namespace, not the ONVIF schema namespace
            // that the enclosing type is declared in. The trailing pair gives the name and
            // namespace of the child's own type.
            writer.WriteElement("http://www.w3.org/2004/08/xop/include", "Include", this.includeField, "http://www.w3.org/2004/08/xop/include", "Include");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only a contentType attribute in the xmlmime namespace matches. An unqualified
            // contentType, or one in any other namespace, returns false.
            if (reader.LocalName == "contentType" && reader.NamespaceUri == "http://www.w3.org/2005/05/xmlmime")
            {
                this.contentTypeField = reader.AttributeValue;
                return true;
            }

            return false;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (reader.LocalName == "Include" && reader.NamespaceUri == "http://www.w3.org/2004/08/xop/include")
            {
                // The reader is given a factory so it can create the Include instance and fill it
                // from the element. A second Include element would replace the first.
                this.includeField = reader.ReadElementObject(static () => new Include());
                return true;
            }

            return false;
        }

        private static XmlMember[]? s_xmlMembers;

        public static new IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new AttachmentData();

        /// <summary>
        /// Both entries use order 0, one as an element and one as an attribute. The Include entry
        /// supplies factories that create a fresh Include as its default values.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Include", XmlMemberKind.Element, typeof(Include), typeof(Include), XmlValueKind.Contract, false, "Include", "http://www.w3.org/2004/08/xop/include", 0, false, (__o) => ((AttachmentData)__o).Include, (__o, __v) => ((AttachmentData)__o).Include = (Include)__v!, null, null, () => new Include(), () => new Include()),
            new XmlMember("contentType", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "contentType", "http://www.w3.org/2005/05/xmlmime", 0, false, (__o) => ((AttachmentData)__o).contentType, (__o, __v) => ((AttachmentData)__o).contentType = (string)__v!)
        };
    }
}
