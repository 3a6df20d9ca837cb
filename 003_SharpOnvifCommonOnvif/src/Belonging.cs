/*
 * Holds a humanbody analytics description of items a person carries: nested Bag, Umbrella, Box and
 * Cart objects, two optional boolean flags, and any unrecognised child elements and attributes.
 * Writing emits the known children in a fixed schema order and then the raw extras. Reading
 * dispatches each child by local name and namespace into its field and sends everything else to
 * anyField. EndXmlRead then trims the two extras arrays.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: Belonging のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver20/analytics/humanbody")]
    public class Belonging : XmlContract
    {
        
        private Bag bagField;
        
        private Umbrella umbrellaField;
        
        /// <summary>
        /// False is also the default, so only liftSomethingFieldSpecified tells an absent element
        /// apart from an explicit false.
        /// </summary>
        private bool liftSomethingField;
        
        /// <summary>
        /// ReadXmlElement sets this when the element appears. Assigning LiftSomething through its
        /// property leaves it unchanged, so callers must also set LiftSomethingSpecified or the
        /// value is not written.
        /// </summary>
        private bool liftSomethingFieldSpecified;
        
        private Box boxField;
        
        private Cart cartField;
        
        /// <summary>
        /// Like liftSomethingField, this value counts only when weaponFieldSpecified is true.
        /// </summary>
        private bool weaponField;
        
        private bool weaponFieldSpecified;
        
        private global::System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute of the element, because ReadXmlAttribute recognises no named
        /// attributes.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Bag Bag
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
        public bool LiftSomething
        {
            get
            {
                return this.liftSomethingField;
            }
            set
            {
                this.liftSomethingField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML itself. It only decides whether WriteXmlContent
        /// emits LiftSomething.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiftSomethingSpecified
        {
            get
            {
                return this.liftSomethingFieldSpecified;
            }
            set
            {
                this.liftSomethingFieldSpecified = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Box Box
        {
            get
            {
                return this.boxField;
            }
            set
            {
                this.boxField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool Weapon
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
        
        /// <summary>
        /// Controls whether Weapon is written, in the same way LiftSomethingSpecified controls
        /// LiftSomething.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeaponSpecified
        {
            get
            {
                return this.weaponFieldSpecified;
            }
            set
            {
                this.weaponFieldSpecified = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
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

        protected override string XmlTypeName => "Belonging";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Children are written in the Order values 0 to 6 given on the properties. After the
            // element's namespace and name, the last two arguments give the nested value's type
            // namespace and name.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Bag", bagField, "http://www.onvif.org/ver20/analytics/humanbody", "Bag");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Umbrella", umbrellaField, "http://www.onvif.org/ver20/analytics/humanbody", "Umbrella");
            // A boolean is written only if its Specified flag is set. For example, LiftSomething =
            // true with LiftSomethingSpecified = false produces no LiftSomething element.
            if (liftSomethingFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "LiftSomething", writer.ToXml(liftSomethingField));
            }
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Box", boxField, "http://www.onvif.org/ver20/analytics/humanbody", "Box");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Cart", cartField, "http://www.onvif.org/ver20/analytics/humanbody", "Cart");
            if (weaponFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Weapon", writer.ToXml(weaponField));
            }
            // Extra elements are written after all known children, which matches Any's Order=6.
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute ends up in anyAttrField, so this always returns true.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // The switch tests LocalName first and then the namespace. A known name in another
            // namespace breaks out of the switch and is kept as a raw element instead of being
            // parsed.
            switch (reader.LocalName)
            {
                case "Bag":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // A repeated Bag element replaces the earlier one, so only the last is
                        // kept. Umbrella, Box and Cart behave the same way.
                        bagField = reader.ReadElementObject(() => new Bag());
                        return true;
                    }
                    break;
                case "Umbrella":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        umbrellaField = reader.ReadElementObject(() => new Umbrella());
                        return true;
                    }
                    break;
                case "LiftSomething":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        // The text is converted with reader.ToBoolean before the flag is set, so
                        // the flag becomes true only if that conversion returns.
                        liftSomethingField = reader.ToBoolean(reader.ReadElementText());
                        liftSomethingFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Box":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        boxField = reader.ReadElementObject(() => new Box());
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
                        weaponField = reader.ToBoolean(reader.ReadElementText());
                        weaponFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // This is reached for unknown names and for known names in a foreign namespace. The
            // whole element is kept, so nothing is dropped.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim runs after the children and attributes have been read. Both arrays are passed
            // by ref, so Trim may replace them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
