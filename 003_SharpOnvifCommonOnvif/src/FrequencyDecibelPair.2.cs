/*
 * Maps a pair of a center frequency (an int) and a decibel value (a float) to and from XML.
 * Unrecognised child elements are preserved in Any. Reading matches the two named elements by
 * local name and schema namespace, and appends everything else. Writing emits CenterFrequency,
 * then Decibel, then the captured elements. EndXmlRead finalises the Any array after the last
 * child.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FrequencyDecibelPair : XmlContract {
        
        /// <summary>
        /// Both numeric fields are value types and default to 0 when their element is missing.
        /// </summary>
        private int centerFrequencyField;
        
        private float decibelField;
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int CenterFrequency
        {
            get
            {
                return this.centerFrequencyField;
            }
            set
            {
                this.centerFrequencyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Decibel
        {
            get
            {
                return this.decibelField;
            }
            set
            {
                this.decibelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "FrequencyDecibelPair";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Both numbers are written on every call, even when they are 0 or were never read. For
        /// example, a pair read from a document with only Decibel is written back with
        /// CenterFrequency set to 0.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CenterFrequency", writer.ToXml(this.centerFrequencyField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Decibel", writer.ToXml(this.decibelField));
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Each named branch assigns its field, so a repeated CenterFrequency or Decibel element
        /// overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "CenterFrequency") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // The element text is turned into an int by the reader.
                this.centerFrequencyField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            else {
                if (((reader.LocalName == "Decibel") 
                            && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                    this.decibelField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
            }
            // Elements that are unknown, or that have a known name in another namespace, are kept
            // in Any, and true is always returned.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Only the wildcard array grows through Append, so it is the one passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
