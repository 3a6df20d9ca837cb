/*
 * Maps SupportedEnvType, a type in the SOAP 1.2 envelope namespace whose only data is a qname
 * attribute holding an XML qualified name. Writing turns the stored XmlQualifiedName into text
 * with writer.QualifiedNameToString, and reading turns the attribute text back into a name with
 * reader.ToQualifiedName.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class SupportedEnvType : XmlContract
    {     
        /// <summary>
        /// The only state of this type; it stays null until it is set or until a qname attribute is
        /// read.
        /// </summary>
        private XmlQualifiedName qnameField;
        
        [XmlAttribute()]
        public XmlQualifiedName qname
        {
            get
            {
                return this.qnameField;
            }
            set
            {
                this.qnameField = value;
            }
        }


        protected override string XmlTypeName => "SupportedEnvType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// The attribute is written every time because there is no Specified flag to suppress it,
        /// so a null qnameField is passed straight to QualifiedNameToString.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) => writer.WriteAttributeString(null, "qname", writer.QualifiedNameToString(qnameField));

        /// <summary>
        /// Foreign attributes are not collected here: any attribute other than an unqualified qname
        /// returns false and is reported as not handled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (reader.LocalName == "qname" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                // A second qname attribute would overwrite the first one, since the field holds a
                // single name.
                qnameField = reader.ToQualifiedName(reader.AttributeValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Built lazily once and shared across instances; the table describes just the single qname
        /// attribute.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new SupportedEnvType();
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(
                nameof(qname),
                XmlMemberKind.Attribute,
                typeof(XmlQualifiedName),
                typeof(XmlQualifiedName),
                XmlValueKind.Primitive,
                isArray: false,
                xmlName: nameof(qname),
                emptyArrayWhenNull: false,
                getter: o => ((SupportedEnvType)o).qname,
                setter: (o, v) => ((SupportedEnvType)o).qname = (XmlQualifiedName)v)
        };

    }
}
