/*
 * Holds the open extension block of the ObjectExtension schema type, keeping only raw child
 * elements. ReadXmlElement appends each child to Any, EndXmlRead trims the array, and
 * WriteXmlContent writes it back. Unlike the other extension types, it keeps no AnyAttr and
 * overrides no attribute hooks.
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
    public class ObjectExtension : XmlContract
    {

        private XmlElement[] anyField;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any
        {
            get => anyField;
            set => anyField = value;
        }

        protected override string XmlTypeName => "ObjectExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Accepts every child regardless of name or namespace and always returns true.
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

        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new ObjectExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // Positional arguments follow the named-parameter order: sequence true, empty element
            // name, no namespace, order 0, canBeNull false, getter, setter, two null specified
            // delegates, empty-array default, no createAndAdd and the array factory. The
            // parameters after these take their defaults.
            return new[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, static o => ((ObjectExtension)o).Any, static (o, v) => ((ObjectExtension)o).Any = (XmlElement[])v, null, null, static () => Array.Empty<XmlElement>(), null, static n => new global::System.Xml.XmlElement[n])
            };
        }
    }
}
