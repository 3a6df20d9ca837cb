/*
 * Holds the innermost ONVIF metadata options extension, which carries nothing but arbitrary child
 * elements. ReadXmlElement takes every child element, whatever its name or namespace, appends it
 * to the Any array and returns true. EndXmlRead then passes that array to reader.Trim, and
 * WriteXmlContent writes the stored elements back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationOptionsExtension2 : XmlContract
    {
        /// <summary>
        /// Null until an element is read or the property is set.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    
        protected override string XmlTypeName { get { return @"MetadataConfigurationOptionsExtension2"; } }

        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// There is no switch on the name, so no child element is ever left unmatched here.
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
        /// Builds the table once through LazyInitializer.EnsureInitialized and shares it across all
        /// instances.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new MetadataConfigurationOptionsExtension2();

        private static XmlMember[] s_xmlMembers;

        private static XmlMember[] BuildXmlMembers()
        {
            // The single entry mirrors Any, with an empty-array factory and n => new XmlElement[n]
            // for sizing.
            return new XmlMember[]
            {
                new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MetadataConfigurationOptionsExtension2)o).Any, (o, v) => ((MetadataConfigurationOptionsExtension2)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            };
        }
    }
}

#pragma warning restore 1591
