/*
 * Maps the schema's SupportedAnalyticsModulesExtension type, an open extension point whose only
 * content is a list of arbitrary child elements kept as XmlElement objects. Reading hands every
 * child element to reader.Append and trims the array at the end, and writing emits the stored
 * elements through writer.WriteAny.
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
    public class SupportedAnalyticsModulesExtension : XmlContract
    {     
        /// <summary>
        /// Receives every child element whatever its name or namespace, because ReadXmlElement
        /// accepts all of them.
        /// </summary>
        private XmlElement[] anyField;
        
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


        protected override string XmlTypeName => "SupportedAnalyticsModulesExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) => writer.WriteAny(anyField);

        /// <summary>
        /// Always returns true, so no child element of this extension is ever reported as
        /// unhandled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) => reader.Trim(ref anyField);

        /// <summary>
        /// Built lazily once and then shared across instances, in the same way as the other
        /// contracts' tables.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new SupportedAnalyticsModulesExtension();
        /// <summary>
        /// Unlike the array entries of SupportedAnalyticsModules, Any sets emptyArrayWhenNull to
        /// false.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(
                nameof(Any),
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                isArray: true,
                xmlName: "",
                order: 0,
                emptyArrayWhenNull: false,
                getter: o => ((SupportedAnalyticsModulesExtension)o).Any,
                setter: (o, v) => ((SupportedAnalyticsModulesExtension)o).Any = (XmlElement[])v,
                emptyArrayFactory: () => new XmlElement[0],
                listFactory: n => new XmlElement[n])
        };

    }
}
