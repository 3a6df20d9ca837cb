/*
 * Carries one event search hit: recording and track tokens, a timestamp, the notification itself
 * and a start-state flag, plus open-ended elements and attributes. Writing passes the attributes,
 * then the five known elements in schema order, then any extra elements. Reading dispatches each
 * child by local name and then by namespace, and converts values through the reader's converters.
 * Anything unmatched goes into Any, and EndXmlRead trims both open-content arrays after the whole
 * element is consumed. The static member table mirrors the same members for code that works
 * through XmlMembers rather than through these overrides.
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
    public class FindEventResult : XmlContract {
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

        [XmlElement(Order=3)]
        public NotificationMessageHolderType Event {
            get { return this.eventField; }
            set { this.eventField = value; }
        }

        [XmlElement(Order=4)]
        public bool StartStateEvent {
            get { return this.startStateEventField; }
            set { this.startStateEventField = value; }
        }

        /// <summary>
        /// Receives every child element that does not match a known name in the ONVIF schema
        /// namespace, including known names that arrive in other namespaces.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
        public System.Xml.XmlElement[] Any {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <summary>
        /// Holds every attribute on the element, since ReadXmlAttribute accepts all attributes
        /// without checking their names.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName => "FindEventResult";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// The call order fixes the output sequence and follows the Order values 0 to 5 on the
        /// properties, so moving a line changes the element order written. Time and StartStateEvent
        /// are value types, so they are always passed to the writer, as their default values when
        /// never set.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            // The element is named in the ONVIF schema namespace while its content type is named
            // in the WS-Notification namespace, so both are passed separately.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Event", this.eventField, "http://docs.oasis-open.org/wsn/b-2", "NotificationMessageHolderType");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "StartStateEvent", writer.ToXml(this.startStateEventField));
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Reading does not depend on element order: each child is matched by local name, then by
        /// namespace. A name match in the wrong namespace breaks out of the switch, so, for
        /// example, a Time element from another namespace lands in Any rather than timeField.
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
                        timeField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Event":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory supplies a fresh NotificationMessageHolderType for the
                        // reader to fill. A second Event element replaces the first rather than
                        // adding to it.
                        eventField = reader.ReadElementObject(() => new NotificationMessageHolderType());
                        return true;
                    }
                    break;
                case "StartStateEvent":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        startStateEventField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Unrecognised elements are kept rather than rejected, so the method returns true for
            // every child.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Runs after all children and attributes are read, so the arrays built up by repeated
        /// Append calls go to Trim only once, at the end.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// LazyInitializer builds the table on first use. Concurrent first calls may each build
        /// one, but every caller gets the same stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override XmlContract CreateXmlInstance() {
            return new FindEventResult();
        }
        /// <summary>
        /// Entries follow the property order, and each getter and setter casts its object to
        /// FindEventResult, so the table applies only to this class. Time and StartStateEvent
        /// supply default-value factories, while the string members pass none. AnyAttr is listed
        /// with order 0, apart from the element sequence 0 to 5, and in this class it is the only
        /// entry with the later boolean set.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember(nameof(FindEventResult.RecordingToken), XmlMemberKind.Element, typeof(String), typeof(String), XmlValueKind.Primitive, false, "RecordingToken", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((FindEventResult)o).RecordingToken, (o, v) => ((FindEventResult)o).RecordingToken = (String)v, null, null, null, null, null, null, null, null),
                new XmlMember(nameof(FindEventResult.TrackToken), XmlMemberKind.Element, typeof(String), typeof(String), XmlValueKind.Primitive, false, "TrackToken", "http://www.onvif.org/ver10/schema", 1, false, (o) => ((FindEventResult)o).TrackToken, (o, v) => ((FindEventResult)o).TrackToken = (String)v, null, null, null, null, null, null, null, null),
                new XmlMember(nameof(FindEventResult.Time), XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "Time", "http://www.onvif.org/ver10/schema", 2, false, (o) => ((FindEventResult)o).Time, (o, v) => ((FindEventResult)o).Time = (System.DateTime)v, null, null, () => (System.DateTime)default, () => (System.DateTime)default, null, null, null, null),
                new XmlMember(nameof(FindEventResult.Event), XmlMemberKind.Element, typeof(NotificationMessageHolderType), typeof(NotificationMessageHolderType), XmlValueKind.Contract, false, "Event", "http://www.onvif.org/ver10/schema", 3, false, (o) => ((FindEventResult)o).Event, (o, v) => ((FindEventResult)o).Event = (NotificationMessageHolderType)v, null, null, () => new NotificationMessageHolderType(), () => new NotificationMessageHolderType(), null, null, null, null),
                new XmlMember(nameof(FindEventResult.StartStateEvent), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "StartStateEvent", "http://www.onvif.org/ver10/schema", 4, false, (o) => ((FindEventResult)o).StartStateEvent, (o, v) => ((FindEventResult)o).StartStateEvent = (bool)v, null, null, () => (bool)default, () => (bool)default, null, null, null, null),
                new XmlMember(nameof(FindEventResult.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 5, false, (o) => ((FindEventResult)o).Any, (o, v) => ((FindEventResult)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember(nameof(FindEventResult.AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((FindEventResult)o).AnyAttr, (o, v) => ((FindEventResult)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }

        private string recordingTokenField;
        private string trackTokenField;
        private System.DateTime timeField;
        private NotificationMessageHolderType eventField;
        private bool startStateEventField;
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;
    }
}
