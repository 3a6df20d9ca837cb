/*
 * Maps a WS-Addressing element whose whole content is open: every attribute and every child
 * element is kept as raw XML in one of two arrays. Reading appends each item as it arrives and
 * hands both arrays to reader.Trim at the end. Writing emits the stored attributes and then the
 * stored elements. No part of the content is interpreted, so reading and then writing keeps the
 * wildcard items in the order they were read.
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
    public class AttributedAnyType : XmlContract
    {
        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        [XmlAnyElement(Order=0)]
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

        protected override string XmlTypeName => "AttributedAnyType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Attributes have to be written before the content, so this runs as a separate step
            // ahead of WriteXmlContent.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Accepts every attribute, whatever its name or namespace, so none is ever reported as
            // unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Likewise accepts every child element, in document order.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Called once reading ends, after Append has grown both arrays.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
            return;
        }

        private static XmlMember[]? s_xmlMembers;

        public static new IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new AttributedAnyType();

        /// <summary>
        /// Both members have order 0 and an empty-array default, because neither has a fixed name
        /// or namespace to place it.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, false, null, null, 0, true, (__o) => ((AttributedAnyType)__o).Any, (__o, __v) => ((AttributedAnyType)__o).Any = (XmlElement[])__v!, null, null, () => Array.Empty<XmlElement>(), null, (__count) => new XmlElement[__count]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, false, null, null, 0, true, (__o) => ((AttributedAnyType)__o).AnyAttr, (__o, __v) => ((AttributedAnyType)__o).AnyAttr = (XmlAttribute[])__v!, null, null, () => Array.Empty<XmlAttribute>(), null, (__count) => new XmlAttribute[__count])
        };
    }
}
