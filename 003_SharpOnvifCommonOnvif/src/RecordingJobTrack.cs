/*
 * Maps a recording job track, which pairs a SourceTag with a Destination, to and from ONVIF schema
 * XML, keeping any extra elements and attributes it does not model. It follows the same scheme as
 * the state track type, without the Error and State elements. Writing emits the attributes, then
 * SourceTag and Destination, then the captured extras. Reading dispatches by local name and
 * namespace and appends everything else to the extras. A shared XmlMember table, built lazily,
 * exposes these members for generic handling.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingJobTrack : XmlContract
    {
        /// <summary>
        /// Holds every unmatched child element; it is written after Destination, matching Order 2.
        /// </summary>
        XmlElement[]? any;
        XmlAttribute[]? anyAttr;

        [XmlElement(Order = 0)]
        public string SourceTag { get; set; }

        [XmlElement(Order = 1)]
        public string Destination { get; set; }

        [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 2)]
        public XmlElement[]? Any { get { return any; } set { any = value; } }

        [XmlAnyAttribute]
        public XmlAttribute[]? AnyAttr { get { return anyAttr; } set { anyAttr = value; } }

        protected override string XmlTypeName { get { return "RecordingJobTrack"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writes Order 0 and 1, then the extras at 2, the same sequence as the XmlMember
            // table.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceTag", SourceTag);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Destination", Destination);
            writer.WriteAny(any);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute goes into anyAttr, so this always returns true.
            reader.Append(ref anyAttr, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Name and namespace must both match. A Destination element in a foreign namespace
            // skips the assignment and is stored in any instead.
            switch (reader.LocalName)
            {
                case "SourceTag":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { SourceTag = reader.ReadElementText(); return true; }
                    break;
                case "Destination":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { Destination = reader.ReadElementText(); return true; }
                    break;
            }
            // No child element is ever rejected, since whatever the switch does not take is
            // appended here.
            reader.Append(ref any, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child, handing both Append-built arrays to Trim.
            reader.Trim(ref any);
            reader.Trim(ref anyAttr);
        }

        static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Reading the field first avoids the LazyInitializer call once the table exists. Under
            // a race, EnsureInitialized may run BuildXmlMembers more than once but publishes a
            // single array.
            XmlMember[]? members = s_xmlMembers;
            if (members == null)
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            return members;
        }

        static XmlMember[] BuildXmlMembers()
        {
            // Order values 0 to 2 follow WriteXmlContent. The Any and AnyAttr entries have empty
            // names and null namespaces and supply array factories.
            return new[]
            {
                new XmlMember("SourceTag", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SourceTag", "http://www.onvif.org/ver10/schema", 0, false, o => ((RecordingJobTrack)o).SourceTag, (o, v) => ((RecordingJobTrack)o).SourceTag = (string?)v),
                new XmlMember("Destination", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Destination", "http://www.onvif.org/ver10/schema", 1, false, o => ((RecordingJobTrack)o).Destination, (o, v) => ((RecordingJobTrack)o).Destination = (string?)v),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((RecordingJobTrack)o).Any, (o, v) => ((RecordingJobTrack)o).Any = (XmlElement?[]?)v, createArray: () => Array.Empty<XmlElement>(), createArrayInstance: n => new XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RecordingJobTrack)o).AnyAttr, (o, v) => ((RecordingJobTrack)o).AnyAttr = (XmlAttribute?[]?)v, createArray: () => Array.Empty<XmlAttribute>(), createArrayInstance: n => new XmlAttribute[n]),
            };
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new RecordingJobTrack();
    }
}
