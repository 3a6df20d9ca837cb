/*
 * Holds the open extension point of SystemDateTime. Every child element is kept as a raw
 * XmlElement in Any and written back by WriteAny, and since there are no named members, the member
 * table has a single any-element entry.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemDateTimeExtension : XmlContract
    {
        private XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order = 0)]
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

        protected override string XmlTypeName { get { return "SystemDateTimeExtension"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Takes every child element regardless of name or namespace, appends it to anyField, and
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }

        /// <summary>
        /// Passes the element array grown by ReadXmlElement to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// The table is built through LazyInitializer, cached in s_xmlMembers, and shared by all
        /// instances.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new SystemDateTimeExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((SystemDateTimeExtension)o).Any, (o, v) => ((SystemDateTimeExtension)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null)
            };
        }
    }
}
