/*
 * Serves as an open extension holder that keeps only arbitrary XML child elements, in the Any
 * array, with no attributes and no named members. On read, every child element is accepted
 * whatever its name or namespace. On write, the stored elements are emitted again, and the member
 * table lists just that one catch-all entry.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
     /// <summary>
     /// Pane option extension.
     /// </summary>
     [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PaneOptionExtension : XmlContract
    {

        private System.Xml.XmlElement[] anyField;

        private static XmlMember[]? s_xmlMembers;

        [XmlAnyElement(Order=0)]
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

        protected override string XmlTypeName => "PaneOptionExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Always returns true, so this class never reports a child element as unhandled.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child, the point at which every element has been passed to
            // Append.
            reader.Trim(ref anyField);
        }

        /// <summary>
        /// The shared table is built on the first call and reused by every instance afterwards.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new PaneOptionExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            return [
new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((PaneOptionExtension)o).Any, (o, v) => ((PaneOptionExtension)o).Any = (System.Xml.XmlElement[])v, factory: () => new System.Xml.XmlElement[0], arrayFactory: n => new System.Xml.XmlElement[n])
            ];
        }
    }
}
