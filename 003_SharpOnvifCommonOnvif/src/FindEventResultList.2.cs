/*
 * Wraps the outcome of an event search as a SearchState value followed by zero or more Result
 * elements, each holding a FindEventResult. WriteXmlContent emits the state first and then one
 * Result element per array entry. ReadXmlElement parses the state through EnumXml and adds one
 * array entry per Result child it reads. EndXmlRead calls Trim on that array after all children
 * have been read.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Linq;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// List of <![CDATA[<tse:Result>]]> elements found during search.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindEventResultList : XmlContract {
        
        /// <summary>
        /// This is an enum value, so it is written on every call; an instance whose state was never
        /// set still emits the enum's default through EnumXml.ToXml.
        /// </summary>
        private SearchState searchStateField;
        
        private FindEventResult[] resultField;
        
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
        public FindEventResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FindEventResultList"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            // A null array writes no Result elements at all. An empty array reaches the loop but
            // runs it zero times, so the output is the same.
            if ((this.resultField != null)) {
                for (int c = 0; (c != this.resultField.Length); c += 1) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[c], "http://www.onvif.org/ver10/schema", "FindEventResult");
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
                    // Each Result is appended in document order, so three Result children give a
                    // three-entry array in that order.
                    reader.Append(ref this.resultField, reader.ReadElementObject(() => new FindEventResult()));
                    return true;
                }
                break;
            }
            // Unknown names are not kept, and neither is SearchState or Result in another
            // namespace, because this type has no Any extension field; false is returned instead.
            return false;
        }
        
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.resultField);
        }
    }
}
