/*
 * Wraps the outcome of an object-image search as a SearchState value and a sequence of Result
 * children, each read into a FindObjectImageResult. WriteXmlContent writes the state and then one
 * Result element for each array entry. ReadXmlElement converts the state through EnumXml and grows
 * the Result array as each child is read. EndXmlRead calls Trim on that array after the last
 * child.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// List of results returned from a call to FindObjectImage.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindObjectImageResultList : XmlContract {
        
        /// <summary>
        /// As an enum value it is always written, so an unset state is emitted as the enum's
        /// default through EnumXml.ToXml.
        /// </summary>
        private SearchState searchStateField;
        
        private FindObjectImageResult[] resultField;
        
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
        /// Event returned from the search.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=1)]
        public FindObjectImageResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FindObjectImageResultList"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            // The null test means a list with no Result array writes only the SearchState element.
            if ((this.resultField != null)) {
                for (int c = 0; (c != this.resultField.Length); c += 1) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[c], "http://www.onvif.org/ver10/schema", "FindObjectImageResult");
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
                    // Each Result child is read into a new FindObjectImageResult and appended,
                    // which keeps document order: the first child read is at index 0.
                    reader.Append(ref this.resultField, reader.ReadElementObject(() => new FindObjectImageResult()));
                    return true;
                }
                break;
            }
            // Children other than SearchState and Result in the schema namespace are not stored,
            // since there is no extension array; false is returned for them.
            return false;
        }
        
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.resultField);
        }
    }
}
