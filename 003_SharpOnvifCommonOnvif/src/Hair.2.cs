/*
 * Hair maps the humanface analytics Hair element as Length and Style text, a Color descriptor and
 * an optional Bangs flag. Writing emits the elements in that order, and Bangs appears only when
 * BangsSpecified is set. Reading matches each child by local name and the humanface namespace, and
 * returns false for anything else, since this type has no store for extra content.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class Hair : XmlContract {
        
        /// <summary>
        /// Free text, written and read without conversion, unlike the bool and object fields.
        /// </summary>
        private string lengthField;
        
        private string styleField;
        
        private ColorDescriptor colorField;
        
        private bool bangsField;
        
        /// <summary>
        /// Marks whether Bangs was actually given. Reading a Bangs element sets it, so the value
        /// survives a round trip.
        /// </summary>
        private bool bangsFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool Bangs {
            get {
                return this.bangsField;
            }
            set {
                this.bangsField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML. It only controls whether Bangs is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BangsSpecified {
            get {
                return this.bangsFieldSpecified;
            }
            set {
                this.bangsFieldSpecified = value;
            }
        }

        protected override string XmlTypeName { get { return "Hair"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver20/analytics/humanface"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The two strings are passed as-is, so WriteElementString decides what a null Length
            // or Style produces.
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Length", lengthField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Style", styleField);
            // The element is in the humanface namespace, but its declared type ColorDescriptor is
            // in the ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // For example, Bangs true with BangsSpecified false writes no Bangs element at all.
            if (bangsFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Bangs", writer.ToXml(bangsField));
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Length":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        lengthField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Style":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        styleField = reader.ReadElementText();
                        return true;
                    }
                    break;
                // Color is matched only in the humanface namespace. A Color element from any other
                // namespace reaches the return false at the end.
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        colorField = reader.ReadElementObject(() => new ColorDescriptor());
                        return true;
                    }
                    break;
                case "Bangs":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        bangsField = reader.ToBoolean(reader.ReadElementText());
                        // Without setting this flag, a Bangs value that was read would be dropped
                        // on the next write.
                        bangsFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Unmatched or wrong-namespace elements are not stored anywhere by this class.
            return false;
        }
    }
}
