/*
 * Gathers the bounds of a search: source references and recording strings to include, an optional
 * recording information filter string, an optional extension, and extra attributes.
 * IncludedSources and IncludedRecordings are both repeated elements stored as arrays. The writer
 * emits every item of each array in turn, and the reader appends each occurrence; EndXmlRead then
 * finishes the arrays once all children are read. This type has no Any element array, so
 * unrecognised child elements are declined rather than kept.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SearchScope : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Null writes no IncludedSources elements; during reading, each occurrence is added
        /// through Append.
        /// </summary>
        private SourceReference[] includedSourcesField;
        
        private string[] includedRecordingsField;
        
        private string recordingInformationFilterField;
        
        private SearchScopeExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("IncludedSources", Order=0)]
        public SourceReference[] IncludedSources {
            get {
                return this.includedSourcesField;
            }
            set {
                this.includedSourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IncludedRecordings", Order=1)]
        public string[] IncludedRecordings {
            get {
                return this.includedRecordingsField;
            }
            set {
                this.includedRecordingsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RecordingInformationFilter {
            get {
                return this.recordingInformationFilterField;
            }
            set {
                this.recordingInformationFilterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SearchScopeExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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

        protected override string XmlTypeName => "SearchScope";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The null check matters because the loop reads Length; an empty array and null both
            // produce no elements.
            if ((this.includedSourcesField != null)) {
                int includedSourcesIndex = 0;
                for (; (includedSourcesIndex < this.includedSourcesField.Length); includedSourcesIndex = (includedSourcesIndex + 1)) {
                    // The last two arguments name the item type, SourceReference, in the ver10
                    // schema namespace.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "IncludedSources", this.includedSourcesField[includedSourcesIndex], "http://www.onvif.org/ver10/schema", "SourceReference");
                }
            }
            if ((this.includedRecordingsField != null)) {
                int includedRecordingsIndex = 0;
                for (; (includedRecordingsIndex < this.includedRecordingsField.Length); includedRecordingsIndex = (includedRecordingsIndex + 1)) {
                    // Strings are written as element text, one IncludedRecordings element per
                    // array entry, in array order.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "IncludedRecordings", this.includedRecordingsField[includedRecordingsIndex]);
                }
            }
            // Written after both repeated lists, so the element order matches Order 2 on the
            // serializer attribute.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingInformationFilter", this.recordingInformationFilterField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SearchScopeExtension");
        }

        /// <summary>
        /// Every attribute is kept in anyAttrField, since none is declared by name.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (((reader.LocalName == "IncludedSources") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                reader.Append(ref this.includedSourcesField, reader.ReadElementObject(() => new SourceReference()));
                return true;
            }
            if (((reader.LocalName == "IncludedRecordings") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // Each IncludedRecordings element adds one string, so reading three such elements
                // gives three entries.
                reader.Append(ref this.includedRecordingsField, reader.ReadElementText());
                return true;
            }
            if (((reader.LocalName == "RecordingInformationFilter") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.recordingInformationFilterField = reader.ReadElementText();
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.extensionField = reader.ReadElementObject(() => new SearchScopeExtension());
                return true;
            }
            // Unmatched elements return false and are left to the base XmlContract, since no
            // catch-all element array exists here.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // All three arrays filled through Append are passed to Trim once, after the last
            // child, not per item.
            reader.Trim(ref this.includedSourcesField);
            reader.Trim(ref this.includedRecordingsField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
