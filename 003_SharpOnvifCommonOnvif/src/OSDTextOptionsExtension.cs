/*
 * Stores the extension block of the OSD text options type as raw DOM nodes: every child element
 * lands in Any and every attribute in AnyAttr. OSDTextOptions reads it as its Extension member
 * through ReadElementObject. Each read hook appends one node per call, EndXmlRead trims both
 * arrays, and the write hooks emit the stored nodes unchanged. A lazily built static XmlMember
 * table mirrors the two properties for delegate-based access.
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
    public class OSDTextOptionsExtension : XmlContract
    {

        /// <summary>
        /// Child elements of the extension in document order; null until one is read or assigned.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Attributes of the extension element, kept uninterpreted.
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

        protected override string XmlTypeName => "OSDTextOptionsExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Takes every attribute, so none is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Any child in any namespace is appended. For example, three children read give a
        /// three-entry Any in document order after trimming.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after the node-by-node appends. Any member later filled with Append must also be
        /// trimmed here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The cached array is returned directly once set. On a first-use race, LazyInitializer
            // keeps a single array even if BuildXmlMembers runs twice.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Lets generic reader code create an empty instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new OSDTextOptionsExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // Two entries: Any (canBeNull false) and AnyAttr (canBeNull true). Both are sequences
            // with no element name or namespace, empty-array defaults and a sized-array factory.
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
                getter: static o => ((OSDTextOptionsExtension)o).Any,
                setter: static (o, v) => ((OSDTextOptionsExtension)o).Any = (XmlElement[])v,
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
                getter: static o => ((OSDTextOptionsExtension)o).AnyAttr,
                setter: static (o, v) => ((OSDTextOptionsExtension)o).AnyAttr = (XmlAttribute[])v,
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
