/*
 * Holds an open list of arbitrary XML elements as the extension point of the white balance
 * options, reading and writing them without checking their names or namespaces. Each child element
 * is collected in order, and the collected array is then passed to reader.Trim.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class WhiteBalanceOptions20Extension : XmlContract
    {
        private global::System.Xml.XmlElement[] anyField;

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public global::System.Xml.XmlElement[] Any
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

        protected override string XmlTypeName => "WhiteBalanceOptions20Extension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true, so no child element is ever rejected. Each one is read with
        /// ReadAnyElement and appended in document order.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new WhiteBalanceOptions20Extension();
        /// <summary>
        /// The single AnyElement member has an empty local name and a null namespace, because it
        /// matches elements of any name.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[]
        {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, isArray: true, localName: "", namespaceUri: null, order: 0, nillable: false, getter: (o) => ((WhiteBalanceOptions20Extension)o).Any, setter: (o, v) => ((WhiteBalanceOptions20Extension)o).Any = (XmlElement[])v, null, null, () => (XmlElement[])new XmlElement[0], null, (n) => new XmlElement[n], null, null, null),
        };

        private static XmlMember[] s_xmlMembers;
    }
}
