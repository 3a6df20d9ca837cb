/*
 * Maps an ONVIF schema record describing one recording to and from XML: a token, its source, two
 * optional timestamps, content text, a list of tracks, a status value, and open-ended extra
 * elements and attributes. WriteXmlContent emits children in a fixed sequence and skips each
 * timestamp unless its Specified flag is set. ReadXmlElement routes each child by local name and
 * namespace, and anything it does not match goes into the Any list; EndXmlRead then passes the
 * three Append-built arrays to Trim. A static member table describes every member through getter,
 * setter and factory delegates. It is built lazily, once, and shared by all instances.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingInformation : SharpOnvifCommon.Xml.XmlContract {
        
        private string recordingTokenField;
        
        private RecordingSourceInformation sourceField;
        
        private System.DateTime earliestRecordingField;
        
        /// <summary>
        /// A DateTime cannot be null, so this flag records whether EarliestRecording is present.
        /// The writer checks it, and the reader sets it when the element appears.
        /// </summary>
        private bool earliestRecordingFieldSpecified;
        
        private System.DateTime latestRecordingField;
        
        /// <summary>
        /// Presence flag for LatestRecording, used the same way as the EarliestRecording flag.
        /// </summary>
        private bool latestRecordingFieldSpecified;
        
        private string contentField;
        
        /// <summary>
        /// One entry per Track element, in document order. It stays null until a track is read or
        /// assigned.
        /// </summary>
        private TrackInformation[] trackField;
        
        private RecordingStatus recordingStatusField;
        
        /// <summary>
        /// Child elements that ReadXmlElement did not claim, including known names in a foreign
        /// namespace. They are written back after RecordingStatus.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Every attribute read on this element lands here, because the type declares no attributes
        /// of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by all instances and null until GetXmlMembers first builds it.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public RecordingSourceInformation Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime EarliestRecording {
            get {
                return this.earliestRecordingField;
            }
            set {
                this.earliestRecordingField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. Assigning EarliestRecording does not set
        /// it, so a caller must also set this to true or the timestamp is left out when writing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EarliestRecordingSpecified {
            get {
                return this.earliestRecordingFieldSpecified;
            }
            set {
                this.earliestRecordingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime LatestRecording {
            get {
                return this.latestRecordingField;
            }
            set {
                this.latestRecordingField = value;
            }
        }
        
        /// <summary>
        /// Same rule as EarliestRecordingSpecified: LatestRecording is written only while this is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LatestRecordingSpecified {
            get {
                return this.latestRecordingFieldSpecified;
            }
            set {
                this.latestRecordingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        /// <summary>
        /// Naming the element on an array makes each entry a sibling Track element, with no wrapper
        /// element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Track", Order=5)]
        public TrackInformation[] Track {
            get {
                return this.trackField;
            }
            set {
                this.trackField = value;
            }
        }
        
        /// <summary>
        /// There is no Specified flag here, so the status is always written, even on a freshly
        /// created instance.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RecordingStatus RecordingStatus {
            get {
                return this.recordingStatusField;
            }
            set {
                this.recordingStatusField = value;
            }
        }
        
        /// <summary>
        /// Order 7 places extension elements after every schema-defined child.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=7)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// The element type name this contract reports to the XmlContract base.
        /// </summary>
        protected override string XmlTypeName => "RecordingInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only the extension attributes are written, because the type has no named attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);

        }

        /// <summary>
        /// Children are written in the same sequence as the Order values 0 to 7 and the member
        /// table entries. Reordering these calls would change the element order in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField, "http://www.onvif.org/ver10/schema", "RecordingSourceInformation");
            // Without this check, an unset DateTime default would be written as if it were a real
            // timestamp.
            if (this.earliestRecordingFieldSpecified) {
                // The writer's ToXml turns the DateTime into its XML text form.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "EarliestRecording", writer.ToXml(this.earliestRecordingField));
            }
            if (this.latestRecordingFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "LatestRecording", writer.ToXml(this.latestRecordingField));
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Content", this.contentField);
            // A null array and an empty array both produce no Track elements.
            if ((this.trackField != null)) {
                for (int i = 0; (i < this.trackField.Length); i = (i + 1)) {
                    // Each track is written as its own element, so three entries yield three
                    // consecutive Track elements.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Track", this.trackField[i], "http://www.onvif.org/ver10/schema", "TrackInformation");
                }
            }
            // EnumXml.ToXml supplies the XML text for the enum value.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingStatus", EnumXml.ToXml(this.recordingStatusField));
            // Extension elements are written last, matching their Order of 7.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Each attribute handed here is appended to AnyAttr, and true is returned, so no attribute
        /// is refused.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first, then namespace. A known name in another namespace breaks
        /// out of the switch and falls through to Any rather than being lost. The method always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "RecordingToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // If RecordingToken appears more than once, the later value overwrites the
                        // earlier one.
                        this.recordingTokenField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Source":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The factory supplies the empty instance that ReadElementObject fills
                        // from the child element.
                        this.sourceField = reader.ReadElementObject<RecordingSourceInformation>(() => new RecordingSourceInformation());
                        return true;
                    }

                    break;
                case "EarliestRecording":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.earliestRecordingField = reader.ToDateTime(reader.ReadElementText());
                        // Setting the flag ensures a parsed timestamp is written again on output.
                        // Without it, a read-then-write round trip would drop the value.
                        this.earliestRecordingFieldSpecified = true;
                        return true;
                    }

                    break;
                case "LatestRecording":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.latestRecordingField = reader.ToDateTime(reader.ReadElementText());
                        // Same round-trip reason as for EarliestRecording.
                        this.latestRecordingFieldSpecified = true;
                        return true;
                    }

                    break;
                case "Content":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.contentField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Track":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Repeated Track elements accumulate instead of replacing one another. For
                        // example, three elements give a three-entry array in document order.
                        reader.Append<TrackInformation>(ref this.trackField, reader.ReadElementObject<TrackInformation>(() => new TrackInformation()));
                        return true;
                    }

                    break;
                case "RecordingStatus":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // EnumXml.ParseRecordingStatus converts the element text back into the
                        // enum.
                        this.recordingStatusField = EnumXml.ParseRecordingStatus(reader.ReadElementText());
                        return true;
                    }

                    break;
            }

            // Reached by any unmatched name and by a matched name in the wrong namespace. The
            // whole element is kept in Any.
            reader.Append<XmlElement>(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once all children and attributes have been read, and hands each array that Append
        /// grew to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim<TrackInformation>(ref this.trackField);
            reader.Trim<XmlElement>(ref this.anyField);
            reader.Trim<XmlAttribute>(ref this.anyAttrField);
        }

        /// <summary>
        /// The static field is read once into a local; only a null value triggers a build.
        /// LazyInitializer.EnsureInitialized may run BuildXmlMembers on several racing threads, but
        /// it stores one array, and every caller gets that same array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            XmlMember[] members = s_xmlMembers;
            if ((members == null)) {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, new Func<XmlMember[]>(BuildXmlMembers));
            }
            return members;
        }

        /// <summary>
        /// Instances expose the shared static table rather than a per-object copy.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new empty RecordingInformation, with arrays null and both Specified flags
        /// false.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new RecordingInformation();
        }

        /// <summary>
        /// One entry per serialized member, listed in element order with AnyAttr last; AnyAttr is
        /// given order 0 because it is an attribute. Only the two timestamp entries carry delegates
        /// for reading and setting their Specified flags. The array members Track, Any and AnyAttr
        /// each carry an empty-array factory and a sized-array factory (n =&gt; new T[n]).
        /// RecordingStatus alone carries EnumXml.ValuesOfRecordingStatus and Initiated as its
        /// factory value.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Each getter and setter casts the XmlContract argument to RecordingInformation, so
            // passing any other contract type throws an InvalidCastException.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                    new SharpOnvifCommon.Xml.XmlMember("RecordingToken", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "RecordingToken", "http://www.onvif.org/ver10/schema", 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).RecordingToken, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).RecordingToken = (string)v, null, null, null, null, null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Source", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RecordingSourceInformation), typeof(RecordingSourceInformation), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Source", "http://www.onvif.org/ver10/schema", 1, false, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).Source, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).Source = (RecordingSourceInformation)v, null, null, () => new RecordingSourceInformation(), () => new RecordingSourceInformation(), null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("EarliestRecording", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "EarliestRecording", "http://www.onvif.org/ver10/schema", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).EarliestRecording, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).EarliestRecording = (System.DateTime)v, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).EarliestRecordingSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => ((RecordingInformation)o).EarliestRecordingSpecified = v, () => default(System.DateTime), () => default(System.DateTime), null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("LatestRecording", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "LatestRecording", "http://www.onvif.org/ver10/schema", 3, true, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).LatestRecording, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).LatestRecording = (System.DateTime)v, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).LatestRecordingSpecified, (SharpOnvifCommon.Xml.XmlContract o, bool v) => ((RecordingInformation)o).LatestRecordingSpecified = v, () => default(System.DateTime), () => default(System.DateTime), null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Content", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Content", "http://www.onvif.org/ver10/schema", 4, false, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).Content, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).Content = (string)v, null, null, null, null, null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Track", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(TrackInformation[]), typeof(TrackInformation), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "Track", "http://www.onvif.org/ver10/schema", 5, true, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).Track, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).Track = (TrackInformation[])v, null, null, () => new TrackInformation[0], () => new TrackInformation(), (n) => (TrackInformation[])new TrackInformation[n], null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("RecordingStatus", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RecordingStatus), typeof(RecordingStatus), SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "RecordingStatus", "http://www.onvif.org/ver10/schema", 6, false, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).RecordingStatus, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).RecordingStatus = (RecordingStatus)v, null, null, () => ((SharpOnvifCommon.Onvif.RecordingStatus)SharpOnvifCommon.Onvif.RecordingStatus.Initiated), () => ((SharpOnvifCommon.Onvif.RecordingStatus)SharpOnvifCommon.Onvif.RecordingStatus.Initiated), null, () => EnumXml.ValuesOfRecordingStatus(), null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 7, false, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).Any, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, (n) => (XmlElement[])new XmlElement[n], null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((RecordingInformation)o).AnyAttr, (SharpOnvifCommon.Xml.XmlContract o, object v) => ((RecordingInformation)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, (n) => (XmlAttribute[])new XmlAttribute[n], null, null, null)};
        }
    }
}
