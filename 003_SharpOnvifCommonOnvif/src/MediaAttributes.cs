/*
 * Holds a recording token, a list of track attribute objects, a From/Until time pair and any extra
 * XML, and moves them to and from the child elements of one element. WriteXmlContent emits the
 * known children in a fixed sequence that matches the XmlElement Order values, then the extra
 * elements. ReadXmlElement accepts the known children in any order, matching each by local name
 * and the schema namespace, and sends everything else to Any. The class declares no attributes of
 * its own, so every attribute read goes into AnyAttr. EndXmlRead passes each array grown by Append
 * to reader.Trim, and the static member table is built once and shared.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaAttributes : XmlContract
    {

        private string recordingTokenField;

        /// <summary>
        /// Filled one element at a time during reading; stays null if the input has no
        /// TrackAttributes children.
        /// </summary>
        private TrackAttributes[] trackAttributesField;

        /// <summary>
        /// From and Until are plain DateTime values with no Specified flag, so they are always
        /// written. One that was never set goes out as default(DateTime), converted by
        /// writer.ToXml.
        /// </summary>
        private DateTime fromField;

        private DateTime untilField;

        /// <summary>
        /// Receives child elements that ReadXmlElement does not recognise, so they survive a
        /// read-and-write cycle.
        /// </summary>
        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RecordingToken {
            get {
                return this.recordingTokenField;
            }
            set {
                this.recordingTokenField = value;
            }
        }
        
        /// <summary>
        /// Each array item becomes its own TrackAttributes element, with no wrapping element around
        /// the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TrackAttributes", Order=1)]
        public TrackAttributes[] TrackAttributes {
            get {
                return this.trackAttributesField;
            }
            set {
                this.trackAttributesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime Until {
            get {
                return this.untilField;
            }
            set {
                this.untilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "MediaAttributes";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// No declared attributes exist, so only the retained extra attributes are written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The sequence RecordingToken, TrackAttributes, From, Until, Any follows Order 0 to 4 on
        /// the properties, and the member table below repeats those numbers.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            // A null array writes no TrackAttributes elements at all, which is the same output as
            // an empty array, since the loop runs zero times.
            if ((this.trackAttributesField != null))
            {
                for (int i = 0; (i < this.trackAttributesField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "TrackAttributes", this.trackAttributesField[i], "http://www.onvif.org/ver10/schema", "TrackAttributes");
                }
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "From", writer.ToXml(this.fromField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Until", writer.ToXml(this.untilField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is kept in anyAttrField and the method always returns true, so no
        /// attribute is rejected.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matching is by name and exact namespace, not by position, so a From that arrives
            // before RecordingToken still parses. A second RecordingToken overwrites the first.
            switch (reader.LocalName)
            {
                case "RecordingToken" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                case "TrackAttributes" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    // Each TrackAttributes element is parsed into a new instance from the factory
                    // lambda and appended, so repeated elements accumulate in document order.
                    reader.Append(ref this.trackAttributesField, reader.ReadElementObject<TrackAttributes>(() => new TrackAttributes()));
                    return true;
                case "From" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    // The element text is converted by reader.ToDateTime, so the reader decides
                    // how text that is not a valid date is handled.
                    this.fromField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                case "Until" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                    this.untilField = reader.ToDateTime(reader.ReadElementText());
                    return true;
            }
            // Unmatched children, including a known name in another namespace, are kept whole as
            // XmlElement entries.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims each of the three arrays that Append grows during reading; the scalar fields need
        /// no finishing step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.trackAttributesField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Static cache shared by every MediaAttributes instance, filled on the first GetXmlMembers
        /// call.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => 
            s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => 
            GetXmlMembers();

        /// <summary>
        /// Fresh instance that the XmlContract machinery uses as the target of a read.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new MediaAttributes();

        /// <summary>
        /// Entry order values mirror the element Order attributes. TrackAttributes supplies an
        /// empty default, a new-item factory and newArray for building its array, while
        /// RecordingToken has no default at all. AnyAttr uses order 0, since attributes sit outside
        /// the element sequence.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(name: "RecordingToken", kind: XmlMemberKind.Element, memberType: typeof(string), itemType: typeof(string), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "RecordingToken", namespaceUri: "http://www.onvif.org/ver10/schema", order: 0, isSpecified: false, getValue: static o => ((MediaAttributes)o).RecordingToken, setValue: static (o, v) => ((MediaAttributes)o).RecordingToken = (string)v, hasValue: null, setSpecified: null, getDefault: null, getCollectionDefault: null, getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "TrackAttributes", kind: XmlMemberKind.Element, memberType: typeof(TrackAttributes[]), itemType: typeof(TrackAttributes), valueKind: XmlValueKind.Contract, isArray: true, elementName: "TrackAttributes", namespaceUri: "http://www.onvif.org/ver10/schema", order: 1, isSpecified: true, getValue: static o => ((MediaAttributes)o).TrackAttributes, setValue: static (o, v) => ((MediaAttributes)o).TrackAttributes = (TrackAttributes[])v, hasValue: null, setSpecified: null, getDefault: static () => Array.Empty<TrackAttributes>(), getCollectionDefault: static () => new TrackAttributes(), getArrayItem: null, setArrayItem: null, newArray: static n => new TrackAttributes[n], typeName: null),
            new XmlMember(name: "From", kind: XmlMemberKind.Element, memberType: typeof(System.DateTime), itemType: typeof(System.DateTime), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "From", namespaceUri: "http://www.onvif.org/ver10/schema", order: 2, isSpecified: false, getValue: static o => ((MediaAttributes)o).From, setValue: static (o, v) => ((MediaAttributes)o).From = (System.DateTime)v, hasValue: null, setSpecified: null, getDefault: static () => default(System.DateTime), getCollectionDefault: static () => default(System.DateTime), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "Until", kind: XmlMemberKind.Element, memberType: typeof(System.DateTime), itemType: typeof(System.DateTime), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "Until", namespaceUri: "http://www.onvif.org/ver10/schema", order: 3, isSpecified: false, getValue: static o => ((MediaAttributes)o).Until, setValue: static (o, v) => ((MediaAttributes)o).Until = (System.DateTime)v, hasValue: null, setSpecified: null, getDefault: static () => default(System.DateTime), getCollectionDefault: static () => default(System.DateTime), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "Any", kind: XmlMemberKind.AnyElement, memberType: typeof(XmlElement[]), itemType: typeof(XmlElement), valueKind: XmlValueKind.XmlElement, isArray: true, elementName: "", namespaceUri: null, order: 4, isSpecified: false, getValue: static o => ((MediaAttributes)o).Any, setValue: static (o, v) => ((MediaAttributes)o).Any = (XmlElement[])v, hasValue: null, setSpecified: null, getDefault: static () => Array.Empty<XmlElement>(), getCollectionDefault: null, getArrayItem: null, setArrayItem: null, newArray: static n => new XmlElement[n], typeName: null),
            new XmlMember(name: "AnyAttr", kind: XmlMemberKind.AnyAttribute, memberType: typeof(XmlAttribute[]), itemType: typeof(XmlAttribute), valueKind: XmlValueKind.XmlAttribute, isArray: true, elementName: "", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MediaAttributes)o).AnyAttr, setValue: static (o, v) => ((MediaAttributes)o).AnyAttr = (XmlAttribute[])v, hasValue: null, setSpecified: null, getDefault: static () => Array.Empty<XmlAttribute>(), getCollectionDefault: null, getArrayItem: null, setArrayItem: null, newArray: static n => new XmlAttribute[n], typeName: null)
        };
    }
}
