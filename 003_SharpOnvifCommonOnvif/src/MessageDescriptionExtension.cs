/*
 * Holds the open extension point of a message description as raw XML elements and keeps every
 * child element it meets, in order. ReadXmlElement takes each child, whatever its name or
 * namespace, and appends it to the Any array. EndXmlRead then calls Trim on that array, and
 * WriteXmlContent passes it back out through WriteAny.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MessageDescriptionExtension : XmlContract
    {
        
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        protected override string XmlTypeName { get { return "MessageDescriptionExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Returns true for every child, so this class never reports an element as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Called once after all children have been read, so Trim receives the fully
            // accumulated array.
            reader.Trim(ref this.anyField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new MessageDescriptionExtension(); }
        /// <summary>
        /// The single entry is of AnyElement kind, with an empty local name and a null namespace,
        /// unlike the named members of other contracts.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MessageDescriptionExtension)o).Any, (o, v) => ((MessageDescriptionExtension)o).Any = ((System.Xml.XmlElement[])v), null, null, null, () => (new System.Xml.XmlElement[0]), n => (new System.Xml.XmlElement[(int)n]))
            };
        }
    }
}
