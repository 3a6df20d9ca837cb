/*
 * Pairs a SearchState value with a list of RecordingInformation entries and converts both to and
 * from XML in the ONVIF schema namespace. Writing emits SearchState first, then one
 * RecordingInformation element per array item. Reading parses SearchState through EnumXml and
 * appends each RecordingInformation element in document order, and EndXmlRead trims the array
 * afterwards. Unmatched elements are not stored and yield false.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FindRecordingResultList :
        XmlContract
    {
        private SearchState searchStateField;
        
        private RecordingInformation[] recordingInformationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SearchState SearchState {
            get {
                return this.searchStateField;
            }
            set {
                this.searchStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RecordingInformation", Order=1)]
        public RecordingInformation[] RecordingInformation {
            get {
                return this.recordingInformationField;
            }
            set {
                this.recordingInformationField = value;
            }
        }

        protected override string XmlTypeName { get { return "FindRecordingResultList"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The enum is always written, even when it was never assigned and still holds its
            // default.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchState", EnumXml.ToXml(this.searchStateField));
            // A null or empty array writes no RecordingInformation elements at all.
            if (this.recordingInformationField != null) {
                for (int i = 0; i < this.recordingInformationField.Length; i++) {
                    // The element name and the schema type name are both RecordingInformation; the
                    // first is the tag and the second is the type passed to WriteElement.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "RecordingInformation", this.recordingInformationField[i], "http://www.onvif.org/ver10/schema", "RecordingInformation");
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
                case "RecordingInformation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Appending lets any number of RecordingInformation elements collect in
                        // the order they appear; a later one never replaces an earlier one.
                        reader.Append(ref this.recordingInformationField, reader.ReadElementObject(()=>new RecordingInformation()));
                        return true;
                    }
                    break;
            }
            // There is no extension field, so an element in another namespace or with another name
            // reports false.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims the array that Append grew while reading.
            reader.Trim(ref this.recordingInformationField);
        }
    }
}
