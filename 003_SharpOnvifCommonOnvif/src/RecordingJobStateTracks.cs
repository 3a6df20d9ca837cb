/*
 * Maps the list of per-track states of a recording job to and from ONVIF schema XML as a repeated
 * Track element, each holding a RecordingJobStateTrack, plus arbitrary attributes. Reads append
 * each parsed track and each unknown attribute to arrays that are trimmed at the end. Writes emit
 * the attributes and then one Track element per array entry. Its XmlMember table, built once
 * lazily, describes the same two members for generic access.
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
    public class RecordingJobStateTracks : XmlContract
    {
        /// <summary>
        /// Null when no Track element was read or set; writing then emits no children.
        /// </summary>
        RecordingJobStateTrack[]? track;
        XmlAttribute[]? anyAttr;

        [XmlElement("Track", Order = 0)]
        public RecordingJobStateTrack[]? Track { get { return track; } set { track = value; } }

        [XmlAnyAttribute]
        public XmlAttribute[]? AnyAttr { get { return anyAttr; } set { anyAttr = value; } }

        protected override string XmlTypeName { get { return "RecordingJobStateTracks"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (track != null)
            {
                // Each entry is written under the element name Track with the type name
                // RecordingJobStateTrack, so three entries produce three sibling Track elements in
                // array order.
                for (int n = 0; n < track.Length; n++)
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Track", track[n], "http://www.onvif.org/ver10/schema", "RecordingJobStateTrack");
            }
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttr, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Only Track in the schema namespace is consumed. Anything else returns false, because
            // this type has no catch-all element array.
            if (reader.LocalName == "Track" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                // The factory supplies a new RecordingJobStateTrack for each Track element read.
                reader.Append(ref track, reader.ReadElementObject<RecordingJobStateTrack>(() => new RecordingJobStateTrack()));
                return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref track);
            reader.Trim(ref anyAttr);
        }

        static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            XmlMember[]? members = s_xmlMembers;
            // The fast path skips LazyInitializer after the first call. Racing threads may each
            // build a table, but EnsureInitialized hands every caller the single stored one.
            if (members == null)
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            return members;
        }

        static XmlMember[] BuildXmlMembers()
        {
            // Unlike the string members, the Track entry adds createInstance, so generic code can
            // build element objects as well as arrays.
            return new[]
            {
                new XmlMember("Track", XmlMemberKind.Element, typeof(RecordingJobStateTrack[]), typeof(RecordingJobStateTrack), XmlValueKind.Contract, true, "Track", "http://www.onvif.org/ver10/schema", 0, true, o => ((RecordingJobStateTracks)o).Track, (o, v) => ((RecordingJobStateTracks)o).Track = (RecordingJobStateTrack?[]?)v, createArray: () => Array.Empty<RecordingJobStateTrack>(), createInstance: () => new RecordingJobStateTrack(), createArrayInstance: n => new RecordingJobStateTrack[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RecordingJobStateTracks)o).AnyAttr, (o, v) => ((RecordingJobStateTracks)o).AnyAttr = (XmlAttribute?[]?)v, createArray: () => Array.Empty<XmlAttribute>(), createArrayInstance: n => new XmlAttribute[n]),
            };
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new RecordingJobStateTracks();
    }
}
