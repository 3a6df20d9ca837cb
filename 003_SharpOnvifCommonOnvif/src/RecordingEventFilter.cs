/*
 * Models the ONVIF schema type RecordingEventFilter and its nested Filter entries as XmlContract
 * classes that write and read themselves through IXmlWriter and IXmlReader. RecordingEventFilter
 * holds a list of Filter entries plus Before and After duration text, and each
 * RecordingEventFilterFilter holds Topic and Source text. Writing emits child elements in schema
 * order. Reading dispatches each child element by local name and namespace, sends any element it
 * does not recognise into the Any arrays, and sends every attribute into AnyAttr. After reading,
 * EndXmlRead calls Trim on the arrays that Append filled, and each class also publishes a cached
 * static XmlMember table describing the same members.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingEventFilter : XmlContract {
        
        /// <summary>
        /// Filter entries in document order. The field stays null until it is set or until the
        /// reader appends to it, and WriteXmlContent writes one Filter element per entry.
        /// </summary>
        private RecordingEventFilterFilter[] filterField;

        /// <summary>
        /// Before and After hold xs:duration text as plain strings, and nothing in this class
        /// parses or validates it.
        /// </summary>
        private string beforeField;

        private string afterField;

        /// <summary>
        /// Holds child elements that no case in ReadXmlElement claims, including known names in a
        /// foreign namespace. WriteXmlContent writes them back after After.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// ReadXmlAttribute matches no named attributes, so every attribute read lands here.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Member table shared by all instances, built lazily by GetXmlMembers.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The Order values 0 to 3 on these properties match the order WriteXmlContent emits
        /// elements and the order values in BuildXmlMembers, so keep all three in step.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Filter", Order=0)]
        public RecordingEventFilterFilter[] Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="duration")]
        public string Before {
            get {
                return this.beforeField;
            }
            set {
                this.beforeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="duration")]
        public string After {
            get {
                return this.afterField;
            }
            set {
                this.afterField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

        protected override string XmlTypeName => "RecordingEventFilter";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes Filter entries first, then Before, After and the wildcard elements. With two
        /// filters the output is Filter, Filter, Before, After, then Any, and a null or empty
        /// filter array writes no Filter element.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            if ((this.filterField != null)) {
                for (int i = 0; (i < this.filterField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Filter", this.filterField[i], null, null);
                }
            }
            // Before and After are passed whether or not they are set, and WriteElementString
            // decides how a null value is rendered.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Before", this.beforeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "After", this.afterField);
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Returns true for every attribute, storing each one in AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatches on local name first, then namespace. A known name in another namespace hits
        /// break, leaves the switch and falls through to the wildcard path, so a Before element in
        /// a vendor namespace ends up in Any rather than overwriting beforeField. A repeated Before
        /// or After overwrites the field, so the last one read wins, while each Filter element adds
        /// a new entry.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Filter":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each Filter child is read into a fresh RecordingEventFilterFilter created by
                    // the lambda, then appended to filterField.
                    reader.Append(ref this.filterField, reader.ReadElementObject(() => new RecordingEventFilterFilter()));
                    return true;
                case "Before":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.beforeField = reader.ReadElementText();
                    return true;
                case "After":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.afterField = reader.ReadElementText();
                    return true;
            }
            // Reached for unknown names and for known names outside the ONVIF namespace. Because
            // this returns true, no child element is rejected.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Runs after all children and attributes are read, calling Trim on each array that Append
        /// filled. Before and After are single strings and need no step here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.filterField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Built on first call and cached in s_xmlMembers. The static new hides the base class's
        /// GetXmlMembers, and the instance XmlMembers property routes here, so callers get the same
        /// table either way.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a new empty instance, letting generic code create this type without naming it.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new RecordingEventFilter();

        /// <summary>
        /// Has one XmlMember per public property, giving its XML name, namespace, order, CLR types
        /// and getter and setter lambdas. Array members also supply an empty-array factory and an
        /// n-element allocator, and Filter adds a factory for its item type. Any and AnyAttr carry
        /// an empty name and a null namespace.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("Filter", XmlMemberKind.Element, typeof(RecordingEventFilterFilter[]), typeof(RecordingEventFilterFilter), XmlValueKind.Contract, true, "Filter", "http://www.onvif.org/ver10/schema", 0, false, o => ((RecordingEventFilter)o).Filter, (o,v) => ((RecordingEventFilter)o).Filter = (RecordingEventFilterFilter[])v!, default, default, () => Array.Empty<RecordingEventFilterFilter>(), () => new RecordingEventFilterFilter(), n => new RecordingEventFilterFilter[n], default, default, default),
            new XmlMember("Before", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Before", "http://www.onvif.org/ver10/schema", 1, true, o => ((RecordingEventFilter)o).Before, (o,v) => ((RecordingEventFilter)o).Before = (string?)v, default, default, default, default, default, default, default, default),
            new XmlMember("After", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "After", "http://www.onvif.org/ver10/schema", 2, true, o => ((RecordingEventFilter)o).After, (o,v) => ((RecordingEventFilter)o).After = (string?)v, default, default, default, default, default, default, default, default),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, o => ((RecordingEventFilter)o).Any, (o,v) => ((RecordingEventFilter)o).Any = (System.Xml.XmlElement[]?)v, default, default, () => Array.Empty<System.Xml.XmlElement>(), default, n => new System.Xml.XmlElement[n], default, default, default),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RecordingEventFilter)o).AnyAttr, (o,v) => ((RecordingEventFilter)o).AnyAttr = (System.Xml.XmlAttribute[]?)v, default, default, () => Array.Empty<System.Xml.XmlAttribute>(), default, n => new System.Xml.XmlAttribute[n], default, default, default),
}; 
    }
    
    /// <summary>
    /// One entry of the Filter list, holding a Topic and a Source string plus wildcard elements and
    /// attributes. Reading and writing follow the same pattern as RecordingEventFilter.
    /// </summary>
    public class RecordingEventFilterFilter : XmlContract {
        
        /// <summary>
        /// Topic and Source are kept as unparsed text, read with ReadElementText and written back
        /// with WriteElementString.
        /// </summary>
        private string topicField;

        private string sourceField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Topic {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes Topic, then Source, then the wildcard elements, matching the Order values 0 to 2
        /// on the properties.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Topic", this.topicField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Source", this.sourceField);
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Returns true for every attribute, storing each one in AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Uses the same dispatch as RecordingEventFilter.ReadXmlElement. A Topic or Source in a
        /// foreign namespace breaks out to the wildcard path, and a repeated Topic or Source
        /// overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Topic":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.topicField = reader.ReadElementText();
                    return true;
                case "Source":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.sourceField = reader.ReadElementText();
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Only the two array fields need trimming, because Topic and Source are single strings.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new RecordingEventFilterFilter();

        /// <summary>
        /// Builds the member table in the same shape as RecordingEventFilter's, but no entry
        /// supplies an item factory, since no member here holds a nested contract.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("Topic", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Topic", "http://www.onvif.org/ver10/schema", 0, false, o => ((RecordingEventFilterFilter)o).Topic, (o,v) => ((RecordingEventFilterFilter)o).Topic = (string?)v, default, default, default, default, default, default, default, default),
            new XmlMember("Source", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Source", "http://www.onvif.org/ver10/schema", 1, true, o => ((RecordingEventFilterFilter)o).Source, (o,v) => ((RecordingEventFilterFilter)o).Source = (string?)v, default, default, default, default, default, default, default, default),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((RecordingEventFilterFilter)o).Any, (o,v) => ((RecordingEventFilterFilter)o).Any = (System.Xml.XmlElement[]?)v, default, default, () => Array.Empty<System.Xml.XmlElement>(), default, n => new System.Xml.XmlElement[n], default, default, default),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RecordingEventFilterFilter)o).AnyAttr, (o,v) => ((RecordingEventFilterFilter)o).AnyAttr = (System.Xml.XmlAttribute[]?)v, default, default, () => Array.Empty<System.Xml.XmlAttribute>(), default, n => new System.Xml.XmlAttribute[n], default, default, default),
}; 
    }
}
