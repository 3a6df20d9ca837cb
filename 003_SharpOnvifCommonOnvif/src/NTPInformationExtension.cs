/*
 * Holds the content of NTPInformation's Extension element in the ONVIF schema namespace, made up
 * only of wildcard child elements. Every child element that is read is appended to Any, whatever
 * its name or namespace. Writing passes the stored array to WriteAny.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NTPInformationExtension : XmlContract
    {
    
        /// <summary>
        /// Null until a child element is read or the property is set. EndXmlRead passes it through
        /// Trim after reading.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private static XmlMember[]? s_xmlMembers;

        [XmlAnyElement(Order = 0)]
        public System.Xml.XmlElement[] Any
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

        protected override string XmlTypeName => "NTPInformationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// There is no name or namespace check, so the method returns true for every element and no
        /// child element is ever reported as unhandled.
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
        /// Returns a cached table holding a single Any entry with order 0. It is published once
        /// through LazyInitializer.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers!, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NTPInformationExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NTPInformationExtension)o).Any, (o, v) => { ((NTPInformationExtension)o).Any = (System.Xml.XmlElement[])v!; }, createDefaultValue: () => Array.Empty<System.Xml.XmlElement>(), createListValue: null, arrayFactory: n => new System.Xml.XmlElement[n], arrayElementNamespace: null, any: true),
            };
        }
    }
}
