/*
 * Maps a float array onto a sequence of repeated Items elements in the ONVIF schema namespace.
 * Each array entry becomes its own element when written, and each Items element read is parsed
 * with ToSingle and appended, then the array is trimmed in EndXmlRead.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FloatItems :
        XmlContract
    {
        private float[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("Items", Order=0)]
        public float[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        protected override string XmlTypeName { get { return "FloatItems"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes nothing, the same as an empty one.
            if (this.itemsField != null) {
                for (int i = 0; i < this.itemsField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.itemsField[i]));
                }
            }
        }
        
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (reader.LocalName == "Items" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // For example, three Items elements holding 1.5, 2 and 3 yield an array of length
                // 3 in that order; any other element returns false.
                reader.Append(ref this.itemsField, reader.ToSingle(reader.ReadElementText()));
                return true;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims the array built up by Append.
            reader.Trim(ref this.itemsField);
        }
    }
}
