/*
 * Maps one track entry of a recording job's state to and from ONVIF schema XML. It holds four text
 * elements, SourceTag, Destination, Error and State, plus open-ended extra elements and
 * attributes. Writing emits the attributes first, then the elements in the declared Order 0 to 4,
 * with the captured extras last. Reading routes each child by local name and namespace and stores
 * unmatched ones in the extras array. A lazily built, shared XmlMember table describes the same
 * members with getters and setters for generic handling.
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
    public class RecordingJobStateTrack : XmlContract
    {
        /// <summary>
        /// Backing store for Any; Append fills it one element at a time during reads, and it is
        /// written after State.
        /// </summary>
        XmlElement[]? any;
        XmlAttribute[]? anyAttr;

        [XmlElement(Order = 0)]
        public string SourceTag { get; set; }

        [XmlElement(Order = 1)]
        public string Destination { get; set; }

        [XmlElement(Order = 2)]
        public string Error { get; set; }

        [XmlElement(Order = 3)]
        public string State { get; set; }

        [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 4)]
        public XmlElement[]? Any { get { return any; } set { any = value; } }

        [XmlAnyAttribute]
        public XmlAttribute[]? AnyAttr { get { return anyAttr; } set { anyAttr = value; } }

        protected override string XmlTypeName { get { return "RecordingJobStateTrack"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Every attribute, known or not, is written from anyAttr, since the type declares no named
        /// attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttr);
        }

        /// <summary>
        /// The order matches the Order values 0 to 3 on the properties, with unknown elements
        /// placed last as Order 4.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceTag", SourceTag);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Destination", Destination);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", Error);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", State);
            writer.WriteAny(any);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Returns true for every attribute, because the type keeps all of them in anyAttr.
            reader.Append(ref anyAttr, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A known name only counts when its namespace is the schema one. For example, a State
            // element from another namespace breaks out of the switch and is kept in any, so on
            // write it reappears after the real State.
            switch (reader.LocalName)
            {
                case "SourceTag":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { SourceTag = reader.ReadElementText(); return true; }
                    break;
                case "Destination":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { Destination = reader.ReadElementText(); return true; }
                    break;
                case "Error":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { Error = reader.ReadElementText(); return true; }
                    break;
                case "State":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { State = reader.ReadElementText(); return true; }
                    break;
            }
            // Every element not taken above lands here, whatever its namespace, so this method
            // returns true for all input.
            reader.Append(ref any, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays built by Append are passed to Trim once reading ends.
            reader.Trim(ref any);
            reader.Trim(ref anyAttr);
        }

        /// <summary>
        /// Shared across all instances and threads; null until the first GetXmlMembers call.
        /// </summary>
        static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The local copy lets the common path skip LazyInitializer once the table exists.
            XmlMember[]? members = s_xmlMembers;
            if (members == null)
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            return members;
        }

        static XmlMember[] BuildXmlMembers()
        {
            // Order numbers 0 to 4 mirror the element order written by WriteXmlContent. The extras
            // entries carry no element name or namespace and supply factories for their arrays.
            return new[]
            {
                new XmlMember("SourceTag", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SourceTag", "http://www.onvif.org/ver10/schema", 0, false, o => ((RecordingJobStateTrack)o).SourceTag, (o, v) => ((RecordingJobStateTrack)o).SourceTag = (string?)v),
                new XmlMember("Destination", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Destination", "http://www.onvif.org/ver10/schema", 1, false, o => ((RecordingJobStateTrack)o).Destination, (o, v) => ((RecordingJobStateTrack)o).Destination = (string?)v),
                new XmlMember("Error", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Error", "http://www.onvif.org/ver10/schema", 2, true, o => ((RecordingJobStateTrack)o).Error, (o, v) => ((RecordingJobStateTrack)o).Error = (string?)v),
                new XmlMember("State", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "State", "http://www.onvif.org/ver10/schema", 3, false, o => ((RecordingJobStateTrack)o).State, (o, v) => ((RecordingJobStateTrack)o).State = (string?)v),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((RecordingJobStateTrack)o).Any, (o, v) => ((RecordingJobStateTrack)o).Any = (XmlElement?[]?)v, createArray: () => Array.Empty<XmlElement>(), createArrayInstance: n => new XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RecordingJobStateTrack)o).AnyAttr, (o, v) => ((RecordingJobStateTrack)o).AnyAttr = (XmlAttribute?[]?)v, createArray: () => Array.Empty<XmlAttribute>(), createArrayInstance: n => new XmlAttribute[n]),
            };
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new RecordingJobStateTrack();
    }
}
