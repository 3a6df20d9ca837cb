/*
 * Converts one PTZ-position search hit to and from XML in the ONVIF schema namespace. Writing
 * emits RecordingToken, TrackToken, Time and Position in that fixed order, then the extra elements
 * held in Any; the only attributes written are those in AnyAttr. Reading matches known children by
 * both local name and namespace. Any other child, including a known name in a different namespace,
 * is stored in Any, so unrecognised content is written back out on the next write. EndXmlRead
 * trims both open-ended arrays once parsing is done.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResult :
        XmlContract
    {
        
        private string recordingTokenField;
        
        private string trackTokenField;
        
        /// <summary>
        /// DateTime is a value type, so a missing Time element leaves the default value, and
        /// WriteXmlContent still writes a Time element for it.
        /// </summary>
        private System.DateTime timeField;
        
        private PTZVector positionField;
        
        /// <summary>
        /// Holds every child element that ReadXmlElement does not claim; WriteXmlContent writes
        /// them after Position.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute read, because this type declares no named attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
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
        public string TrackToken {
            get {
                return this.trackTokenField;
            }
            set {
                this.trackTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PTZVector Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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

        protected override string XmlTypeName { get { return "FindPTZPositionResult"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// No named attributes exist here, so only the extension attributes collected during
        /// reading are written back.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            // The value is formatted with writer.ToXml and parsed with reader.ToDateTime when
            // read, so these two conversions must stay compatible.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Time", writer.ToXml(this.timeField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Position", this.positionField, "http://www.onvif.org/ver10/schema", "PTZVector");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is appended to anyAttrField and true is returned, so no attribute is
        /// ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // For example, a Time element in the ONVIF schema namespace hits case "Time", while a
            // Time element in any other namespace breaks out of the switch and is kept in
            // anyField.
            switch (reader.LocalName)
            {
                case "RecordingToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.recordingTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "TrackToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.trackTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Time":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.timeField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Position":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.positionField = reader.ReadElementObject(()=>new PTZVector());
                        return true;
                    }
                    break;
            }
            // This is the fallback for unmatched names and for known names in a foreign namespace;
            // it returns true, so every element is consumed here.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays that Append built up during the read are trimmed; a new array field
            // filled with Append belongs in this list as well.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
