/*
 * Describes lower-body clothing in humanbody analytics: Category, Grain and Style as plain
 * strings, a nested ColorDescriptor color, and raw extras. Writing emits the four known elements
 * in Order 0 to 3 and then the extra elements. Reading routes each child by local name and
 * namespace, parsing Color as a ColorDescriptor object and taking the other three as text.
 * Anything unmatched is stored in anyField, all attributes go to anyAttrField, and EndXmlRead
 * trims both.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: Bottoms のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class Bottoms : XmlContract
    {
        
        private string categoryField;
        
        /// <summary>
        /// The Color element lives in the humanbody namespace, but its ColorDescriptor type is
        /// written with the ver10 schema namespace.
        /// </summary>
        private ColorDescriptor colorField;
        
        private string grainField;
        
        private string styleField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Category
        {
            get
            {
                return this.categoryField;
            }
            set
            {
                this.categoryField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorDescriptor Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Grain
        {
            get
            {
                return this.grainField;
            }
            set
            {
                this.grainField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Style
        {
            get
            {
                return this.styleField;
            }
            set
            {
                this.styleField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public global::System.Xml.XmlElement[] Any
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
        
        [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "Bottoms";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", categoryField);
            // The element is named Color in humanbody, while the trailing arguments name the
            // ColorDescriptor type in the ver10 schema namespace. Reading checks only the
            // element's humanbody namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Grain", grainField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Style", styleField);
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Category":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // The three string fields take the raw element text, with no conversion
                        // and no check against allowed values. A repeated element overwrites the
                        // earlier value.
                        categoryField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // ReadElementObject fills a new ColorDescriptor from the element, and the
                        // result replaces any earlier color.
                        colorField = reader.ReadElementObject(() => new ColorDescriptor());
                        return true;
                    }
                    break;
                case "Grain":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        grainField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Style":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        styleField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // Unknown names, and known names in another namespace, are kept whole in anyField.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // After reading, both extras arrays are passed by ref to Trim, which may replace them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
