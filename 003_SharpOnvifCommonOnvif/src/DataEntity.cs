/*
 * Serializes a single token attribute in the ONVIF pacs namespace and has no child content. The
 * token is written as an unqualified attribute and read back only from an unqualified attribute
 * named token. The member table describes that one attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/pacs")]
    public class DataEntity : XmlContract
    {
        private string tokenField;
        private static XmlMember[] s_xmlMembers;

        [XmlAttribute()]
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }

        protected override string XmlTypeName => "DataEntity";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/pacs";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The null namespace writes token without a namespace prefix.
            writer.WriteAttributeString(null, "token", this.tokenField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // A token attribute in any namespace is rejected and left unread, which keeps reading
            // symmetric with writing.
            if (reader.LocalName == "token" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.tokenField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lazily built on first use and shared by all instances.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new DataEntity();

        /// <summary>
        /// The only entry is an Attribute with no namespace and no default or array factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("token", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "token", null, 0, false, o => ((DataEntity)o).token, (o, v) => ((DataEntity)o).token = (System.String)v),
        ];
    }
}
