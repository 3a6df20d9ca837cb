/*
 * Describes a person's belongings in humanbody analytics as repeatable Bag and Weapon lists,
 * single Umbrella and Cart objects, and raw extra elements and attributes. Bag and Weapon are
 * arrays here: writing loops over them and emits one element per item, and reading appends each
 * occurrence in document order. Unknown content goes to anyField and anyAttrField. EndXmlRead
 * trims all four arrays once reading is done.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: Belongings のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class Belongings : XmlContract
    {
        
        /// <summary>
        /// A null array writes no Bag elements, and an empty array writes none either.
        /// </summary>
        private Bag[] bagField;
        
        private Umbrella umbrellaField;
        
        private Cart cartField;
        
        private Weapon[] weaponField;
        
        private global::System.Xml.XmlElement[] anyField;
        
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Giving the name "Bag" makes XmlSerializer map each array item to its own Bag element
        /// rather than to a wrapper element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("Bag", Order=0)]
        public Bag[] Bag
        {
            get
            {
                return this.bagField;
            }
            set
            {
                this.bagField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Umbrella Umbrella
        {
            get
            {
                return this.umbrellaField;
            }
            set
            {
                this.umbrellaField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Cart Cart
        {
            get
            {
                return this.cartField;
            }
            set
            {
                this.cartField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute("Weapon", Order=3)]
        public Weapon[] Weapon
        {
            get
            {
                return this.weaponField;
            }
            set
            {
                this.weaponField = value;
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

        protected override string XmlTypeName => "Belongings";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array is skipped. Otherwise each item becomes one Bag element in array order,
            // so three bags produce three sibling Bag elements.
            if ((this.bagField != null))
            {
                for (int i = 0; (i < this.bagField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Bag", this.bagField[i], "http://www.onvif.org/ver20/analytics/humanbody", "Bag");
                }
            }
            // Umbrella and Cart are written between the Bag and Weapon runs, matching Order 1 and
            // 2.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Umbrella", umbrellaField, "http://www.onvif.org/ver20/analytics/humanbody", "Umbrella");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Cart", cartField, "http://www.onvif.org/ver20/analytics/humanbody", "Cart");
            if ((this.weaponField != null))
            {
                for (int i = 0; (i < this.weaponField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Weapon", this.weaponField[i], "http://www.onvif.org/ver20/analytics/humanbody", "Weapon");
                }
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
                case "Bag":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // Each Bag occurrence is handed to Append with bagField passed by ref, so
                        // repeated elements accumulate instead of overwriting. For example, two
                        // Bag children give a two-item array.
                        reader.Append(ref bagField, reader.ReadElementObject(() => new Bag()));
                        return true;
                    }
                    break;
                case "Umbrella":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // Umbrella holds a single value, so a second occurrence replaces the
                        // first. Cart behaves the same way.
                        umbrellaField = reader.ReadElementObject(() => new Umbrella());
                        return true;
                    }
                    break;
                case "Cart":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        cartField = reader.ReadElementObject(() => new Cart());
                        return true;
                    }
                    break;
                case "Weapon":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        reader.Append(ref weaponField, reader.ReadElementObject(() => new Weapon()));
                        return true;
                    }
                    break;
            }
            // Unmatched names, and matching names in another namespace, are kept as raw elements.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the arrays built with Append are trimmed. Umbrella and Cart are single fields
            // and need no trimming.
            reader.Trim(ref bagField);
            reader.Trim(ref weaponField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
