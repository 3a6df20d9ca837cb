/*
 * Treats the ONVIF MetadataStreamExtension2 type as wildcard content only. While reading, every
 * attribute is appended to AnyAttr and every child element to Any, and both arrays are written
 * back as captured. The base class drives the work through these overrides: attribute and element
 * hooks during reading, EndXmlRead afterwards, and the two Write methods for output, attributes
 * before content. A static member table, built on first use, describes the same two members for
 * code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataStreamExtension2 : XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The attribute names the ONVIF schema namespace, but ReadXmlElement below checks no
        /// namespace and captures every child element.
        /// </summary>
        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName { get { return "MetadataStreamExtension2"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // With no named attributes, output holds only what was captured in AnyAttr.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute, whatever its name or namespace, is appended to AnyAttr, and the
            // hook returns true in all cases.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Same for child elements: each one goes to Any.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are passed by reference so Trim can replace them once the last append is
            // done.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Built once and shared. If threads race, the build may repeat, but all callers get
            // the single stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            // Returns an empty instance with both arrays null.
            return new MetadataStreamExtension2();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Contains two entries, one element wildcard and one attribute wildcard, each with an
            // empty-array factory and a sized-array factory of its own element type.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MetadataStreamExtension2)o).Any, (o, v) => ((MetadataStreamExtension2)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MetadataStreamExtension2)o).AnyAttr, (o, v) => ((MetadataStreamExtension2)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
