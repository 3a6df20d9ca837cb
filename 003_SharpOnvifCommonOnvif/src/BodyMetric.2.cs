/*
 * Describes body measurements in humanbody analytics: an optional integer Height and a BodyShape
 * string, plus raw extra elements and attributes. Height needs a Specified flag because an int
 * cannot be null, while BodyShape is a reference and is handed to WriteElementString as it is.
 * Reading matches each child by name and namespace and stores anything else in anyField.
 * EndXmlRead trims the extras arrays.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: BodyMetric のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class BodyMetric : XmlContract
    {
        
        /// <summary>
        /// Zero is both the default and a valid height, so heightFieldSpecified is what marks
        /// Height as present.
        /// </summary>
        private int heightField;
        
        private bool heightFieldSpecified;
        
        private string bodyShapeField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
        
        /// <summary>
        /// This must be set along with Height for WriteXmlContent to emit it. ReadXmlElement sets
        /// it when a Height element is parsed.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified
        {
            get
            {
                return this.heightFieldSpecified;
            }
            set
            {
                this.heightFieldSpecified = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string BodyShape
        {
            get
            {
                return this.bodyShapeField;
            }
            set
            {
                this.bodyShapeField = value;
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

        protected override string XmlTypeName => "BodyMetric";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // With the flag unset, no Height element is written, even if heightField holds a
            // non-zero value.
            if (heightFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Height", writer.ToXml(heightField));
            }
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "BodyShape", bodyShapeField);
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
                case "Height":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // The text is parsed with reader.ToInt32 before the flag is set, so the
                        // flag becomes true only if parsing returns.
                        heightField = reader.ToInt32(reader.ReadElementText());
                        heightFieldSpecified = true;
                        return true;
                    }
                    break;
                case "BodyShape":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // BodyShape is stored as raw text, with no conversion or check.
                        bodyShapeField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // Unknown names, and known names in a foreign namespace, end up here as whole
            // elements.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim runs once reading has finished. Both arrays are passed by ref, so Trim may
            // replace them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
