/*
 * Carries a certificate ID plus any extra elements and attributes, and serializes them in the
 * ONVIF schema namespace. The attribute and element readers keep every item they receive. A
 * CertificateID element fills the string, and every other element or attribute is collected into
 * Any or AnyAttr, so unknown content is carried through a read and a later write. EndXmlRead
 * settles both collected arrays after reading, and the static member table lists the same three
 * members for descriptor-driven code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class TLSConfiguration : XmlContract
    {

        private string certificateIDField;

        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement(Order=0, DataType="token")]
        public string CertificateID
        {
            get
            {
                return this.certificateIDField;
            }
            set
            {
                this.certificateIDField = value;
            }
        }

        /// <remarks/>
        [XmlAnyElement(Order=1)]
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

        /// <remarks/>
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

        protected override string XmlTypeName { get { return "TLSConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Writes the collected extra attributes back onto the element; AnyAttr is the only
            // attribute source this type has.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // CertificateID is written first and the extra elements after it, matching the Order
            // values 0 and 1 on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted: it is read as an XmlAttribute and added to AnyAttr, and
            // true is returned in all cases.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A second CertificateID element overwrites the first, because the field is assigned
            // rather than appended.
            if (reader.LocalName == "CertificateID" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.certificateIDField = reader.ReadElementText(); return true; }
            // Any other element, including a CertificateID in a different namespace, reaches this
            // line and is stored in Any, so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement()); return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are passed by ref to Trim only after every element and attribute has
            // been read.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new TLSConfiguration(); }
        /// <summary>
        /// The Any and AnyAttr entries carry an empty name and a null namespace, unlike
        /// CertificateID. The Order values 0 and 1 match the property attributes.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() { return new XmlMember[] { new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "CertificateID", "http://www.onvif.org/ver10/schema", 0, false, o => ((TLSConfiguration)o).CertificateID, (o, v) => ((TLSConfiguration)o).CertificateID = (string)v), new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((TLSConfiguration)o).Any, (o, v) => ((TLSConfiguration)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n]), new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((TLSConfiguration)o).AnyAttr, (o, v) => ((TLSConfiguration)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n]) }; }
    }
}
