/*
 * Maps the ONVIF FrameExtension2 element, which holds nothing but wildcard child elements.
 * ReadXmlElement appends every child to anyField regardless of name or namespace, EndXmlRead
 * passes that array to Trim, and WriteXmlContent writes it back through WriteAny. The one-entry
 * member table is built lazily and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FrameExtension2 : XmlContract
    {
        #region Generated XML data members

        /// <summary>
        /// Set once, on the first GetXmlMembers call, and shared by all FrameExtension2 instances.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers
                ?? System.Threading.LazyInitializer.EnsureInitialized(
                    ref s_xmlMembers,
                    BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new FrameExtension2();

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    name: "Any",
                    kind: XmlMemberKind.AnyElement,
                    propertyType: typeof(global::System.Xml.XmlElement[]),
                    itemType: typeof(global::System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    localName: "",
                    @namespace: null,
                    order: 0,
                    nillable: false,
                    getter: o => ((global::SharpOnvifCommon.Onvif.FrameExtension2)o).Any,
                    setter: (o, v) => ((global::SharpOnvifCommon.Onvif.FrameExtension2)o).Any = (global::System.Xml.XmlElement[])v!,
                    getValue: null,
                    setValue: null,
                    defaultFactory: () => new global::System.Xml.XmlElement[0],
                    createItem: null,
                    createArray: n => new global::System.Xml.XmlElement[n],
                    setValues: null,
                    find: null,
                    null),
            };
        }

        #endregion

        private System.Xml.XmlElement [] anyField;

        /// <summary>
        /// The Namespace here limits XmlSerializer's wildcard; ReadXmlElement below checks no
        /// namespace, and the member table entry has a null namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
        public System.Xml.XmlElement [] Any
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

        protected override string XmlTypeName => "FrameExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// No name or namespace check: each child element the reader sits on is appended to
        /// anyField, and the method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Passes the only array built by Append to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }
}
