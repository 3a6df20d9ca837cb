/*
 * Maps one PTZ position match between objects and XML in the ONVIF schema namespace:
 * RecordingToken, TrackToken, Time and a PTZVector Position, plus open extension content. Unlike
 * the list types, ReadXmlElement never declines a child. Anything it does not recognise is kept as
 * an XmlElement in Any, and every attribute passed to ReadXmlAttribute is kept in AnyAttr, so both
 * are written back after the known content. EndXmlRead finalises the two extension arrays after
 * parsing, and a lazily built XmlMember table describes all six members.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResult : XmlContract
    {
        /// <summary>
        /// Read as plain element text with no conversion; a repeated element overwrites the earlier
        /// value.
        /// </summary>
        private string recordingTokenField;

        private string trackTokenField;

        /// <summary>
        /// DateTime is a value type, so when no Time element is read this stays default(DateTime)
        /// rather than null. The metadata entry reports the same default.
        /// </summary>
        private System.DateTime timeField;

        /// <summary>
        /// Stays null if no Position element is read.
        /// </summary>
        private PTZVector positionField;

        /// <summary>
        /// Collects every child element that ReadXmlElement does not match by name and namespace,
        /// including known names in a foreign namespace.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Filled by ReadXmlAttribute and written back by WriteXmlAttributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string RecordingToken
        {
            get
            {
                return this.recordingTokenField;
            }
            set
            {
                this.recordingTokenField = value;
            }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string TrackToken
        {
            get
            {
                return this.trackTokenField;
            }
            set
            {
                this.trackTokenField = value;
            }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public PTZVector Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order = 4)]
        public XmlElement[] Any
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

        /// <remarks/>
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "FindPTZPositionResult";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes the captured attributes on this element itself, separately from the child
        /// elements written by WriteXmlContent.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Elements are written in the Order 0 to 4 sequence, with captured extension elements
        /// last. Time is formatted through the writer's ToXml, and Position is written with type
        /// name PTZVector.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Position", this.positionField, "http://www.onvif.org/ver10/schema", "PTZVector");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every attribute it is given, appending each to anyAttrField, and always returns
        /// true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "RecordingToken":
                    // A known local name in another namespace breaks out of the switch and is
                    // stored in Any instead of being parsed. For example, a Time element from any
                    // other namespace leaves timeField untouched.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                case "TrackToken":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    this.trackTokenField = reader.ReadElementText();
                    return true;
                case "Time":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    // The text goes through the reader's ToDateTime; on the write side it is
                    // formatted with writer.ToXml.
                    this.timeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                case "Position":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        break;
                    }
                    // A new PTZVector is created for each Position element, so a second Position
                    // replaces the first instead of merging with it.
                    this.positionField = reader.ReadElementObject(() => { return new global::SharpOnvifCommon.Onvif.PTZVector(); });
                    return true;
            }
            // This is the fallback both for unmatched names and for the namespace breaks above.
            // Because it always returns true, this type consumes every child element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both extension arrays are passed by ref, so Trim can assign a different array once
            // reading ends.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Lazily builds the shared table. Under a race, BuildXmlMembers may run again, yet all
            // callers get the stored array.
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
            return new FindPTZPositionResult();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Element entries carry positions 0 to 4, matching the Order attributes. The two
            // string entries supply no factories, while Time gets default(DateTime) and Position
            // gets a new PTZVector. Any and AnyAttr carry an empty name and a null namespace.
            return new XmlMember[] {
                new XmlMember("RecordingToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "RecordingToken", "http://www.onvif.org/ver10/schema", 0, false, o => ((FindPTZPositionResult)o).RecordingToken, (o, v) => ((FindPTZPositionResult)o).RecordingToken = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("TrackToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "TrackToken", "http://www.onvif.org/ver10/schema", 1, false, o => ((FindPTZPositionResult)o).TrackToken, (o, v) => ((FindPTZPositionResult)o).TrackToken = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Time", XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "Time", "http://www.onvif.org/ver10/schema", 2, false, o => ((FindPTZPositionResult)o).Time, (o, v) => ((FindPTZPositionResult)o).Time = (System.DateTime)v, null, null, () => default(System.DateTime), () => default(System.DateTime), null, null, null, null),
                new XmlMember("Position", XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.PTZVector), typeof(global::SharpOnvifCommon.Onvif.PTZVector), XmlValueKind.Contract, false, "Position", "http://www.onvif.org/ver10/schema", 3, false, o => ((FindPTZPositionResult)o).Position, (o, v) => ((FindPTZPositionResult)o).Position = (global::SharpOnvifCommon.Onvif.PTZVector)v, null, null, () => new global::SharpOnvifCommon.Onvif.PTZVector(), () => new global::SharpOnvifCommon.Onvif.PTZVector(), null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((FindPTZPositionResult)o).Any, (o, v) => ((FindPTZPositionResult)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, n => new global::System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((FindPTZPositionResult)o).AnyAttr, (o, v) => ((FindPTZPositionResult)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, n => new global::System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
