/*
 * Holds an ONVIF schema extension point whose only content is arbitrary XML elements, kept as raw
 * XmlElement nodes so that content this code does not model survives a read and write round trip.
 * While reading, each child element is appended to the any-field, and the field is trimmed once
 * reading ends. Writing emits the stored array back out.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AppearanceExtension : XmlContract
    {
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

        protected override string XmlTypeName { get { return "AppearanceExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every child element regardless of its name or namespace, so this method never
        /// returns false.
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
        /// <summary>
        /// Shared by all instances and filled on the first GetXmlMembers call; if two threads race,
        /// LazyInitializer may run BuildXmlMembers twice, but only one array is kept.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new AppearanceExtension(); }

        /// <summary>
        /// The getter and setter lambdas cast the object to this class, so passing an instance of
        /// any other type throws an InvalidCastException.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((AppearanceExtension)o).Any, (o, v) => ((AppearanceExtension)o).Any = (XmlElement[])v, null, null, static () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null)
            };
        }
    }
}
