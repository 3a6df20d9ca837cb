/*
 * Holds three optional focus-move requests, Absolute, Relative and Continuous, and converts them
 * to and from child elements in the ONVIF schema namespace. Each one is passed to WriteElement in
 * that fixed order, and reading fills only the ones present. Nothing here limits how many of the
 * three are set at once.
 */
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusMove :
        XmlContract
    {
        private AbsoluteFocus absoluteField;
        
        private RelativeFocus relativeField;
        
        private ContinuousFocus continuousField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AbsoluteFocus Absolute {
            get {
                return this.absoluteField;
            }
            set {
                this.absoluteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public RelativeFocus Relative {
            get {
                return this.relativeField;
            }
            set {
                this.relativeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ContinuousFocus Continuous {
            get {
                return this.continuousField;
            }
            set {
                this.continuousField = value;
            }
        }

        protected override string XmlTypeName { get { return "FocusMove"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Each sub-object is passed to WriteElement with its own schema type name; the order
            // Absolute, Relative, Continuous follows the schema sequence.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Absolute", this.absoluteField, "http://www.onvif.org/ver10/schema", "AbsoluteFocus");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Relative", this.relativeField, "http://www.onvif.org/ver10/schema", "RelativeFocus");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Continuous", this.continuousField, "http://www.onvif.org/ver10/schema", "ContinuousFocus");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Absolute":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A repeated Absolute element replaces the object read earlier, and the
                        // same holds for Relative and Continuous.
                        this.absoluteField = reader.ReadElementObject(()=>new AbsoluteFocus());
                        return true;
                    }
                    break;
                case "Relative":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.relativeField = reader.ReadElementObject(()=>new RelativeFocus());
                        return true;
                    }
                    break;
                case "Continuous":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.continuousField = reader.ReadElementObject(()=>new ContinuousFocus());
                        return true;
                    }
                    break;
            }
            // There is no extension field, so any other element yields false.
            return false;
        }
    }
}
