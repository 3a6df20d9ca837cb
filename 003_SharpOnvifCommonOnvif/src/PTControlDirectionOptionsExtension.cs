/*
 * Models the ONVIF extension point for PTControlDirectionOptions as a single array of arbitrary
 * XML child elements. Reading appends every child element to that array, and EndXmlRead trims it
 * once reading ends. Writing emits the array as it stands. A lazily built XmlMember table, shared
 * by all instances, describes the one member.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionOptionsExtension : XmlContract
    {
        
        /// <summary>
        /// Holds every child element read, in arrival order, since each one is appended.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
        protected override string XmlTypeName => "PTControlDirectionOptionsExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Takes every child element regardless of local name or namespace, so this method always
        /// returns true and leaves nothing unconsumed.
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
        /// Shared descriptor table, built on first request through GetXmlMembers, with the same
        /// lazy, race-tolerant pattern as the other contracts here.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new PTControlDirectionOptionsExtension();
        }

        /// <summary>
        /// Holds a single AnyElement entry with no name or namespace and Order 0, plus factories
        /// for an empty array and for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((PTControlDirectionOptionsExtension)o).Any, (o, v) => ((PTControlDirectionOptionsExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
            };
        }
    }
}
