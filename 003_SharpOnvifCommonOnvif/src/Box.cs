/*
 * Describes a carried box in humanbody analytics: an optional ColorDescriptor color, an optional
 * Lug boolean, and raw extras. Lug is paired with lugFieldSpecified so that an absent element and
 * an explicit false stay distinct. Writing emits Lug only when the flag is set, and reading sets
 * the flag whenever a Lug element is parsed. Unmatched children go to anyField and all attributes
 * go to anyAttrField, and EndXmlRead trims both.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: Box のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class Box : XmlContract
    {
        
        private ColorDescriptor colorField;
        
        private bool lugField;
        
        /// <summary>
        /// This is false by default, which means no Lug element is written. Assigning Lug alone
        /// leaves it false.
        /// </summary>
        private bool lugFieldSpecified;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Lug
        {
            get
            {
                return this.lugField;
            }
            set
            {
                this.lugField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LugSpecified
        {
            get
            {
                return this.lugFieldSpecified;
            }
            set
            {
                this.lugFieldSpecified = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

        protected override string XmlTypeName => "Box";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The Color element is in the humanbody namespace, but its type pair points at
            // ColorDescriptor in the ver10 schema namespace, as in Bottoms.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            // For example, Lug = false with LugSpecified = true writes a Lug element holding
            // false. With LugSpecified = false, nothing is written.
            if (lugFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Lug", writer.ToXml(lugField));
            }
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
                // A Color or Lug element in any other namespace breaks out of the switch and falls
                // through to the raw-element store below.
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        colorField = reader.ReadElementObject(() => new ColorDescriptor());
                        return true;
                    }
                    break;
                case "Lug":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // Parsing happens before the flag is set, so if ToBoolean throws,
                        // lugFieldSpecified keeps its earlier value.
                        lugField = reader.ToBoolean(reader.ReadElementText());
                        lugFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // This is reached for any unmatched child, so ReadXmlElement always returns true.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim runs after reading and receives both arrays by ref, so it may replace them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
