/*
 * Holds the ONVIF schema type SystemCapabilitiesExtension2, which has no named members and keeps
 * every child element as raw XML in Any. ReadXmlElement appends each child element, EndXmlRead
 * passes the collected array to reader.Trim, and WriteXmlContent writes the array back out. A
 * lazily built static XmlMember table describes that single member.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using SharpOnvifCommon.Xml;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemCapabilitiesExtension2 : XmlContract {
        
        /// <summary>
        /// Null on a new instance, so an element with no children leaves nothing for
        /// WriteXmlContent to pass on but null.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElement(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "SystemCapabilitiesExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Returns true for every child, so no child is left unconsumed; neither the local name nor
        /// the namespace is checked here.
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
        /// Same lazy pattern as the outer extension type: the null-coalescing check skips the
        /// initializer once the table exists, and the table holds only the Any entry.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new SystemCapabilitiesExtension2();

        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, isArray: true, elementName: "", elementNamespace: null, order: 0, isOptional: false, getter: o => ((SystemCapabilitiesExtension2)o).Any, setter: (o, v) => ((SystemCapabilitiesExtension2)o).Any = ((System.Xml.XmlElement[])v), defaultValueIfAbsent: null, defaultValue: null, arrayInitializer: () => new System.Xml.XmlElement[0], valueFactory: null, arrayAllocator: n => new System.Xml.XmlElement[n], enumFromXml: null, enumToXml: null),
        };
    }
}
