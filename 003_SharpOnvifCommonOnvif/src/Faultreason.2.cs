/*
 * Serialises the SOAP 1.2 faultreason type as a flat list of Text children, each a Reasontext
 * object. It writes one Text element per entry and reads each Text in the envelope namespace by
 * appending it. It rejects any other element with false and trims the array in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class Faultreason : Xml.XmlContract {

        private Reasontext[] textField;

        /// <summary>
        /// Here Text items repeat directly under this element, whereas Fault.Reason adds its own
        /// Reason wrapper around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Text", Order=0)]
        public Reasontext[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "faultreason";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.w3.org/2003/05/soap-envelope";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes no Text elements. Unlike Fault, there is no wrapper element to
            // write here.
            if (this.textField != null) {
                for (int i = 0; (i < this.textField.Length); i = (i + 1)) {
                    writer.WriteElement(@"http://www.w3.org/2003/05/soap-envelope", @"Text", this.textField[i], @"http://www.w3.org/2003/05/soap-envelope", @"reasontext");
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Text":
                    if ((reader.NamespaceUri != "http://www.w3.org/2003/05/soap-envelope")) {
                        break;
                    }
                    reader.Append(ref this.textField, reader.ReadElementObject(() => new Reasontext()));
                    return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.textField);
        }
    }
}
