/*
 * Holds two XmlContract types for a recording event filter. The outer RecordingEventFilter has a
 * repeated Filter list and Before/After durations. RecordingEventFilterFilter holds the Topic and
 * Source text of one Filter entry. The outer type's write and read hooks hand each Filter element
 * to the inner type through WriteElement and ReadElementObject, so the inner class deals only with
 * its own children. Both types follow the same pattern: named children in the ONVIF schema
 * namespace go to fields, and everything else is kept in Any or AnyAttr and written back after the
 * named content.
 */
namespace SharpOnvifCommon.Onvif {
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingEventFilter : global::SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// Filled one element at a time during reading and trimmed in EndXmlRead.
        /// </summary>
        private RecordingEventFilterFilter[] filterField;

        /// <summary>
        /// Both Before and After are kept as xs:duration text such as "PT10S" and are not parsed.
        /// </summary>
        private string beforeField;

        private string afterField;

        private global::System.Xml.XmlElement[] anyField;

        private global::System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlElementAttribute("Filter", Order=0)]
        public RecordingEventFilterFilter[] Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="duration")]
        public string Before {
            get {
                return this.beforeField;
            }
            set {
                this.beforeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="duration")]
        public string After {
            get {
                return this.afterField;
            }
            set {
                this.afterField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "RecordingEventFilter";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// This type has no named attributes, so only the collected extras are written.
        /// </summary>
        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null array writes nothing. Otherwise each array entry becomes a separate Filter
            // element, in order.
            if ((this.filterField != null)) {
                for (int c = 0; (c < this.filterField.Length); c = (c + 1)) {
                    // Unlike the other nested writes in these files, the schema type namespace and
                    // type name are passed as null here.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Filter", this.filterField[c], null, null);
                }
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Before", this.beforeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "After", this.afterField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            switch(reader.LocalName) {
                case "Filter":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each Filter element is parsed into a new RecordingEventFilterFilter and
                        // appended, so three Filter elements yield three entries.
                        reader.Append(ref this.filterField, reader.ReadElementObject(()=> new RecordingEventFilterFilter()));
                        return true;
                    }
                    goto default;
                case "Before":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.beforeField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "After":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.afterField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                // Any element not matched above goes into Any, including a Before or After element
                // in a different namespace.
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // filterField is trimmed as well because, like the catch-all arrays, it is built up by
            // Append.
            reader.Trim(ref this.filterField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Item type for one Filter element. It overrides neither XmlTypeName nor XmlTypeNamespace, and
    /// the outer writer passes no type name for it.
    /// </summary>
    public class RecordingEventFilterFilter : global::SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// Topic and Source are stored as plain text exactly as read, with no syntax checking here.
        /// </summary>
        private string topicField;

        private string sourceField;

        private global::System.Xml.XmlElement[] anyField;

        private global::System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Topic {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Topic is written before Source, matching Order 0 and 1 on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Topic", this.topicField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Source", this.sourceField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// This type has no named attributes, so every attribute is collected into AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Uses the same dispatch as the outer type: local name plus schema namespace, with
            // every other element kept in Any.
            switch(reader.LocalName) {
                case "Topic":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.topicField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "Source":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.sourceField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Trims the two catch-all arrays that Append filled during reading.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
