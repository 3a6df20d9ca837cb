/*
 * Pairs a SearchState value with a list of FindPTZPositionResult entries and converts both to and
 * from XML in the ONVIF schema namespace. Writing emits SearchState first, then one Result element
 * per array item. Reading appends each Result element as it arrives, and EndXmlRead trims the
 * array afterwards. There are no Any or AnyAttr fields, so unmatched elements are reported back
 * with false rather than kept.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResultList :
        XmlContract
    {        
        private SearchState searchStateField;
        
        private FindPTZPositionResult[] resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SearchState SearchState {
            get {
                return this.searchStateField;
            }
            set {
                this.searchStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=1)]
        public FindPTZPositionResult[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        protected override string XmlTypeName { get { return "FindPTZPositionResultList"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // SearchState is an enum, so this element is always written, carrying the enum default
            // if the value was never set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            // A null array produces no Result elements, and so does an empty one.
            if (this.resultField != null) {
                for (int i = 0; i < this.resultField.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Result", this.resultField[i], "http://www.onvif.org/ver10/schema", "FindPTZPositionResult");
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SearchState":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.searchStateField = EnumXml.ParseSearchState(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Result":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Each Result element is appended rather than assigned, so repeated
                        // elements accumulate in document order; for example, three Result
                        // elements give an array of length 3.
                        reader.Append(ref this.resultField, reader.ReadElementObject(()=>new FindPTZPositionResult()));
                        return true;
                    }
                    break;
            }
            // Any other element, or a matching name in a different namespace, is not consumed and
            // yields false.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims the array that Append filled during reading.
            reader.Trim(ref this.resultField);
        }
    }
}
