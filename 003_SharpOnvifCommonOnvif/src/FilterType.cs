/*
 * Holds the content of a WS-Notification filter as a list of arbitrary XML elements, and maps it
 * to and from XML through the XmlContract hooks. Reading passes every child element to
 * reader.Append on anyField and calls reader.Trim once at the end. Writing hands the same elements
 * back to writer.WriteAny. A lazily built member table describes the single Any member.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// EventFilter is declared as a known derived type, so XmlSerializer can map it wherever a
    /// FilterType is expected.
    /// </summary>
    [XmlInclude(typeof(EventFilter))]
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class FilterType : XmlContract {
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        protected override string XmlTypeName => "FilterType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Every child element is taken as open content, whatever its name or namespace, so this
        /// method always reports the element as handled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override XmlContract CreateXmlInstance() {
            return new FilterType();
        }
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember(nameof(FilterType.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, (o) => ((FilterType)o).Any, (o, v) => ((FilterType)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null)
            };
        }

        private System.Xml.XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;
    }
}
