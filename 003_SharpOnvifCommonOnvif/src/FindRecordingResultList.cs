/*
 * Converts the outcome of a recording search to and from XML in the ONVIF schema namespace: one
 * SearchState element followed by repeated RecordingInformation elements. Write order is fixed at
 * SearchState, then each recording. On read, children are routed by local name and namespace,
 * recordings are appended to an array that EndXmlRead finalises, and anything else is declined
 * with false. The static member table, built on first request, mirrors the same two members for
 * metadata-driven serialization.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindRecordingResultList : XmlContract
    {
        /// <summary>
        /// Set from the last SearchState element read; keeps its prior value if none appears.
        /// </summary>
        private SearchState searchStateField;

        /// <summary>
        /// Unlike the other result lists, the element name here is RecordingInformation rather than
        /// Result, both when writing and when reading.
        /// </summary>
        private RecordingInformation[] recordingInformationField;

        /// <summary>
        /// Cached metadata shared across all instances.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public SearchState SearchState
        {
            get
            {
                return this.searchStateField;
            }
            set
            {
                this.searchStateField = value;
            }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("RecordingInformation", Order = 1)]
        public RecordingInformation[] RecordingInformation
        {
            get
            {
                return this.recordingInformationField;
            }
            set
            {
                this.recordingInformationField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "FindRecordingResultList";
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
            // Emitted even when there are no recordings, so the output always carries the search
            // state.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.searchStateField));
            // Null and empty arrays write nothing more; each entry becomes one
            // RecordingInformation element with type name RecordingInformation.
            if ((this.recordingInformationField != null))
            {
                for (int i = 0; (i < this.recordingInformationField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "RecordingInformation", this.recordingInformationField[i], "http://www.onvif.org/ver10/schema", "RecordingInformation");
                }
            }
        }

        /// <summary>
        /// The order of children is not checked, so a SearchState that arrives after the recordings
        /// is still accepted.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SearchState":
                    // A same-named element from another namespace falls through to return false.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    this.searchStateField = global::SharpOnvifCommon.Onvif.EnumXml.ParseSearchState(reader.ReadElementText());
                    return true;
                case "RecordingInformation":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    // A new RecordingInformation is created and filled for each element; the ref
                    // lets Append store a different array in the field.
                    reader.Append(ref this.recordingInformationField, reader.ReadElementObject(() => { return new global::SharpOnvifCommon.Onvif.RecordingInformation(); }));
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all children are read, handing Trim the built array by ref.
            reader.Trim(ref this.recordingInformationField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized keeps the first published array; a lost race only costs an extra
            // BuildXmlMembers call.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers
            );
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new FindRecordingResultList();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Positions 0 and 1 mirror the Order attributes. The collection entry has factories
            // for an empty array, a new RecordingInformation and an array of n items.
            return new XmlMember[] {
                new XmlMember("SearchState", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.SearchState), typeof(global::SharpOnvifCommon.Onvif.SearchState), XmlValueKind.Enum, false, "SearchState", "http://www.onvif.org/ver10/schema", 0, false, o => ((FindRecordingResultList)o).SearchState, (o, v) => ((FindRecordingResultList)o).SearchState = (global::SharpOnvifCommon.Onvif.SearchState)v, null, null, () => global::SharpOnvifCommon.Onvif.SearchState.Queued, () => global::SharpOnvifCommon.Onvif.SearchState.Queued, null, () => EnumXml.ValuesOfSearchState(), null, null),
                new XmlMember("RecordingInformation", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.RecordingInformation[]), typeof(global::SharpOnvifCommon.Onvif.RecordingInformation), XmlValueKind.Contract, true, "RecordingInformation", "http://www.onvif.org/ver10/schema", 1, true, o => ((FindRecordingResultList)o).RecordingInformation, (o, v) => ((FindRecordingResultList)o).RecordingInformation = (global::SharpOnvifCommon.Onvif.RecordingInformation[])v, null, null, () => new global::SharpOnvifCommon.Onvif.RecordingInformation[0], () => new global::SharpOnvifCommon.Onvif.RecordingInformation(), n => new global::SharpOnvifCommon.Onvif.RecordingInformation[n], null, null, null)
            };
        }
    }
}
