/*
 * Stores the extension content of a message as raw XML elements, accepting any child element in
 * the order it arrives. While reading, each child, whatever its name or namespace, is appended to
 * the Any array, and Trim is called on that array once the read ends. On write, the same array is
 * handed to WriteAny, so the elements that were read can be written back out.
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
    public class MessageExtension : XmlContract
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
        protected override string XmlTypeName { get { return "MessageExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Because this always returns true, no child element reaches any fallback for
            // unhandled elements.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child, so the array passed to Trim already holds every appended
            // element.
            reader.Trim(ref this.anyField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new MessageExtension(); }
        /// <summary>
        /// The table has one AnyElement entry with an empty local name, no namespace, and factories
        /// for an empty array and an array of a given size.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MessageExtension)o).Any, (o, v) => ((MessageExtension)o).Any = ((System.Xml.XmlElement[])v), null, null, null, () => (new System.Xml.XmlElement[0]), n => (new System.Xml.XmlElement[(int)n]))
            };
        }
    }
}
