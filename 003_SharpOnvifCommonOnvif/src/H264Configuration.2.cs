/*
 * H264Configuration maps the ver10 schema H264Configuration element to and from XML as two fixed
 * child elements, GovLength and H264Profile. GovLength is converted through the writer's and
 * reader's int helpers, and the profile through EnumXml. Other child elements are not captured.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class H264Configuration : XmlContract {
        
        private int govLengthField;
        
        private H264Profile h264ProfileField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int GovLength {
            get {
                return this.govLengthField;
            }
            set {
                this.govLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public H264Profile H264Profile {
            get {
                return this.h264ProfileField;
            }
            set {
                this.h264ProfileField = value;
            }
        }

        protected override string XmlTypeName { get { return "H264Configuration"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Both elements are written every time, so a GovLength left at its default of 0 is
            // still emitted as 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "GovLength", writer.ToXml(govLengthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "H264Profile", EnumXml.ToXml(h264ProfileField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "GovLength":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        govLengthField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "H264Profile":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Text that EnumXml cannot map is handled by ParseH264Profile, not by this
                        // class.
                        h264ProfileField = EnumXml.ParseH264Profile(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Returning false marks the element as not handled here. Unlike the classes that keep
            // extra elements in Any, nothing is captured.
            return false;
        }
    }
}
