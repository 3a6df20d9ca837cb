/*
 * Holds a Min and Max float pair and converts it to and from two child elements in the ONVIF
 * schema namespace. Both values are always written, Min first, and each element read overwrites
 * its field.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FloatRange :
        XmlContract
    {
        /// <summary>
        /// Both bounds are floats that default to 0 when their element is absent; nothing here
        /// requires Min to be at most Max.
        /// </summary>
        private float minField;        
        private float maxField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }

        protected override string XmlTypeName { get { return "FloatRange"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Both elements are written unconditionally, so a range that was never filled in is
            // written as Min 0 and Max 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Min", writer.ToXml(this.minField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Max", writer.ToXml(this.maxField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Min":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Text is converted with reader.ToSingle, mirroring writer.ToXml on the
                        // write side; a repeated Min element overwrites the earlier value.
                        this.minField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Max":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.maxField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // The type has no extension fields, so an unmatched element yields false.
            return false;
        }
    }
}
