/*
 * Represents the Metadata type from the W3C WS-Addressing namespace as an open container with no
 * named members. While reading, each attribute is appended to AnyAttr and each child element to
 * Any, whatever its namespace. Both arrays are written back unchanged, attributes before content.
 * A static member table, built on first use and shared by all instances, describes the two
 * wildcard members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.w3.org/2005/08/addressing")]
    public class MetadataType : XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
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

        [XmlAnyAttribute()]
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

        protected override string XmlTypeName { get { return "MetadataType"; } }
        /// <summary>
        /// Unlike the ONVIF contracts, this type's namespace is WS-Addressing, and the Any
        /// property's attribute sets no namespace restriction.
        /// </summary>
        protected override string XmlTypeNamespace { get { return "http://www.w3.org/2005/08/addressing"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The only attributes written are those captured while reading or set through AnyAttr.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // No attribute is singled out: all go to AnyAttr and the hook returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element, from any namespace, is appended to Any.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after reading, trimming both arrays through their references.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The first stored array is kept for all callers, even if concurrent calls build more
            // than one.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new, empty MetadataType whose arrays are null.
            return new MetadataType();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The entries differ only in kind and element type: XmlElement for Any, XmlAttribute
            // for AnyAttr.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MetadataType)o).Any, (o, v) => ((MetadataType)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MetadataType)o).AnyAttr, (o, v) => ((MetadataType)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
