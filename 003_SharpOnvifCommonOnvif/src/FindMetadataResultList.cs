/*
 * Wraps the outcome of a metadata search as a SearchState value followed by any number of Result
 * children, each parsed into a FindMetadataResult. WriteXmlContent writes the state and then walks
 * the Result array, writing one element per entry. ReadXmlElement converts the state text with
 * EnumXml.ParseSearchState and appends each Result as it arrives. EndXmlRead calls Trim on the
 * array once reading ends.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// List of recording and track tokens found during search.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindMetadataResultList : XmlContract {
        
        /// <summary>
        /// Written on every call, even if never assigned, as the enum's default converted by
        /// EnumXml.ToXml.
        /// </summary>
        private SearchState searchStateField;
        
        private FindMetadataResult[] resultField;
        
        /// <summary>
        /// Returns State of search.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SearchState SearchState {
            get {
                return this.searchStateField;
            }
            set {
                this.searchStateField = value;
            }
        }
        
        /// <summary>
        /// Metadata values returned from the search
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=1)]
        public FindMetadataResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FindMetadataResultList"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            // With a null array no Result element is written; the null check is what keeps the
            // loop from reading Length on null.
            if ((this.resultField != null)) {
                for (int c = 0; (c != this.resultField.Length); c += 1) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[c], "http://www.onvif.org/ver10/schema", "FindMetadataResult");
                }
            }
        }
        
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SearchState":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.searchStateField = EnumXml.ParseSearchState(reader.ReadElementText());
                    return true;
                }
                break;
                case "Result":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Results are appended in the order they appear, so Result children A, B and C
                    // end up at indexes 0, 1 and 2.
                    reader.Append(ref this.resultField, reader.ReadElementObject(() => new FindMetadataResult()));
                    return true;
                }
                break;
            }
            // Anything else, including SearchState or Result in a foreign namespace, is not stored
            // here; with no extension array, the method returns false.
            return false;
        }
        
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.resultField);
        }
    }
}
