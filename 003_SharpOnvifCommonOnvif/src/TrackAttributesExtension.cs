/*
 * Maps the ONVIF extension type TrackAttributesExtension, which has no named members. Every child
 * element read is appended to the Any array, and writing emits that array as it stands. EndXmlRead
 * passes the array to reader.Trim, and a lazily built, shared XmlMember table describes the single
 * Any member.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;


namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public  class TrackAttributesExtension : XmlContract
    {
        /// <summary>
        /// Null on a new instance; it is filled only by ReadXmlElement or by the Any setter.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private static XmlMember[]? s_xmlMembers;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        protected override string XmlTypeName
        {
            get
            {
                return "TrackAttributesExtension";
            }
        }
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Accepts every child element whatever its name or namespace and always returns true, so
        /// no child is refused. The field goes by ref so that Append can replace the array.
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
        /// Uses the same lazy caching as TrackAttributes: a race may build the table more than
        /// once, but only one copy is stored and returned.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a fresh, empty extension object of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new TrackAttributesExtension();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, string.Empty, null, 0, false,
                    owner => ((TrackAttributesExtension)owner).Any,
                    (owner, value) => ((TrackAttributesExtension)owner).Any = (System.Xml.XmlElement[])value!,
                    null,
                    null,
                    () => Array.Empty<System.Xml.XmlElement>(),
                    null,
                    n => new System.Xml.XmlElement[n],
                    null,
                    null),
            };
        }
    }
}
