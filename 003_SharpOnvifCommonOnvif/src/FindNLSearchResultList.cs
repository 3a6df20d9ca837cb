namespace SharpOnvifCommon.Onvif {
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// List of results returned from a call to FindNLObject.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindNLSearchResultList : XmlContract {
        
        private SearchState searchStateField;
        
        private FindNLSearchResult[] resultField;
        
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
        public FindNLSearchResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FindNLSearchResultList"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        /// <summary>
        /// SearchState is written first, then one Result element per entry. Nothing follows it when
        /// the array is null.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            if ((this.resultField != null)) {
                for (int c = 0; (c != this.resultField.Length); c += 1) {
                    // Each entry is written with the FindNLSearchResult type name in the schema
                    // namespace.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[c], "http://www.onvif.org/ver10/schema", "FindNLSearchResult");
                }
            }
        }
        
        /// <summary>
        /// Elements other than SearchState and Result return false, because no unknown elements are
        /// stored.
        /// </summary>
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
                    // Repeated Result elements are appended one by one, keeping document order.
                    reader.Append(ref this.resultField, reader.ReadElementObject(() => new FindNLSearchResult()));
                    return true;
                }
                break;
            }
            return false;
        }
        
        /// <summary>
        /// Gives the result array its final form once reading has ended.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.resultField);
        }
    }
}
