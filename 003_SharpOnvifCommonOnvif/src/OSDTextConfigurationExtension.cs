/*
 * Carries the open extension block of the ONVIF OSD text configuration type without interpreting
 * it. Every child element is kept as a raw XmlElement in Any, and every attribute as a raw
 * XmlAttribute in AnyAttr. While reading, each hook call appends one node to its array, and
 * EndXmlRead then trims both arrays. Writing replays the stored attributes and elements unchanged.
 * A static XmlMember table, built once by BuildXmlMembers, describes the same two properties
 * through getter, setter and factory delegates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDTextConfigurationExtension : XmlContract
    {

        /// <summary>
        /// Raw child elements in the order they were read; WriteXmlContent writes them back
        /// unchanged.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Raw attributes of the element; null until one is read or assigned.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any
        {
            get => anyField;
            set => anyField = value;
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get => anyAttrField;
            set => anyAttrField = value;
        }

        protected override string XmlTypeName => "OSDTextConfigurationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Emits whatever attribute nodes were captured, since the type declares no named
        /// attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Accepts every child whatever its name or namespace and always returns true, so no child
        /// is declined. For example, two unknown children give a two-item Any in document order.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Append grows the arrays one node at a time while reading, and Trim runs on both here
        /// once reading ends. A new array field filled with Append needs its own Trim call here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Once the table exists, the ?? check skips LazyInitializer. If two threads race on
            // first use, BuildXmlMembers may run twice, but only one array is stored and returned
            // to all callers.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new OSDTextConfigurationExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // Any is marked canBeNull false and AnyAttr canBeNull true. Both are sequences with no
            // element name or namespace, default to empty arrays, and size new arrays by count
            // through createArray.
            return new[]
            {
                new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                isSequence: true,
                elementName: "",
                @namespace: null,
                order: 0,
                canBeNull: false,
                getter: static o => ((OSDTextConfigurationExtension)o).Any,
                setter: static (o, v) => ((OSDTextConfigurationExtension)o).Any = (XmlElement[])v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => Array.Empty<XmlElement>(),
                createAndAdd: null,
                createArray: static n => new global::System.Xml.XmlElement[n],
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                ),
                new XmlMember(
                "AnyAttr",
                XmlMemberKind.AnyAttribute,
                typeof(XmlAttribute[]),
                typeof(XmlAttribute),
                XmlValueKind.XmlAttribute,
                isSequence: true,
                elementName: "",
                @namespace: null,
                order: 0,
                canBeNull: true,
                getter: static o => ((OSDTextConfigurationExtension)o).AnyAttr,
                setter: static (o, v) => ((OSDTextConfigurationExtension)o).AnyAttr = (XmlAttribute[])v,
                specifiedGetter: null,
                specifiedSetter: null,
                createDefault: static () => Array.Empty<XmlAttribute>(),
                createAndAdd: null,
                createArray: static n => new global::System.Xml.XmlAttribute[n],
                canCreate: null,
                createIfNull: null,
                createElementOrAttribute: null
                )
            };
        }
    }
}
