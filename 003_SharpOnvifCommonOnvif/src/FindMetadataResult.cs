/*
 * Carries one metadata search hit: recording and track tokens and a timestamp, plus open-ended
 * elements and attributes. It follows the same pattern as FindEventResult, without the
 * notification and start-state fields. Attributes go to the writer before content, and on read
 * known elements are matched by local name and namespace. Everything else is collected into Any
 * and AnyAttr, which EndXmlRead trims once the element is finished. A lazily built static table
 * describes the same five members.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindMetadataResult : XmlContract {
        [XmlElement(Order=0)]
        public string RecordingToken {
            get { return this.recordingTokenField; }
            set { this.recordingTokenField = value; }
        }

        [XmlElement(Order=1)]
        public string TrackToken {
            get { return this.trackTokenField; }
            set { this.trackTokenField = value; }
        }

        [XmlElement(Order=2)]
        public System.DateTime Time {
            get { return this.timeField; }
            set { this.timeField = value; }
        }

        /// <summary>
        /// Collects every child element not read into one of the three named fields, such as
        /// unknown extensions or a RecordingToken from another namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <summary>
        /// Filled from every attribute of the element, because ReadXmlAttribute accepts each one
        /// without filtering.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName => "FindMetadataResult";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes back whatever attributes were captured into anyAttrField on read.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// Elements are written in property order 0 to 3. Time is a value type, so a Time that was
        /// never set still reaches the writer as the default DateTime value.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Matching is by local name first and namespace second, so element order in the input does
        /// not matter. A later duplicate of a known element overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "RecordingToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        recordingTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "TrackToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        trackTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Time":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Time text is parsed through reader.ToDateTime, while WriteXmlContent
                        // formats it through writer.ToXml, so any change to one conversion must
                        // keep the two in step.
                        timeField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Any leftover element is preserved rather than refused, so the method returns true
            // for every child.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Called after the last child and attribute, so both arrays built up through Append are
        /// trimmed once rather than after each item.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override XmlContract CreateXmlInstance() {
            return new FindMetadataResult();
        }
        /// <summary>
        /// Entries use order 0 to 3, matching the XmlElement attributes, with AnyAttr on order 0
        /// apart from them. Time gets default factories, the strings get none, and each accessor
        /// casts to FindMetadataResult.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember(nameof(FindMetadataResult.RecordingToken), XmlMemberKind.Element, typeof(String), typeof(String), XmlValueKind.Primitive, false, "RecordingToken", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((FindMetadataResult)o).RecordingToken, (o, v) => ((FindMetadataResult)o).RecordingToken = (String)v, null, null, null, null, null, null, null, null),
                new XmlMember(nameof(FindMetadataResult.TrackToken), XmlMemberKind.Element, typeof(String), typeof(String), XmlValueKind.Primitive, false, "TrackToken", "http://www.onvif.org/ver10/schema", 1, false, (o) => ((FindMetadataResult)o).TrackToken, (o, v) => ((FindMetadataResult)o).TrackToken = (String)v, null, null, null, null, null, null, null, null),
                new XmlMember(nameof(FindMetadataResult.Time), XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "Time", "http://www.onvif.org/ver10/schema", 2, false, (o) => ((FindMetadataResult)o).Time, (o, v) => ((FindMetadataResult)o).Time = (System.DateTime)v, null, null, () => (System.DateTime)default, () => (System.DateTime)default, null, null, null, null),
                new XmlMember(nameof(FindMetadataResult.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, (o) => ((FindMetadataResult)o).Any, (o, v) => ((FindMetadataResult)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember(nameof(FindMetadataResult.AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((FindMetadataResult)o).AnyAttr, (o, v) => ((FindMetadataResult)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }

        private string recordingTokenField;
        private string trackTokenField;
        private System.DateTime timeField;
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;
    }
}
