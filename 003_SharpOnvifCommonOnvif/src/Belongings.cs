namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public partial class Belongings : XmlContract {
        
        private Bag[] bagField;
        
        private Umbrella umbrellaField;
        
        private Cart cartField;
        
        private Weapon[] weaponField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Bag", Order=0)]
        public Bag[] Bag {
            get {
                return this.bagField;
            }
            set {
                this.bagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Umbrella Umbrella {
            get {
                return this.umbrellaField;
            }
            set {
                this.umbrellaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Cart Cart {
            get {
                return this.cartField;
            }
            set {
                this.cartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Weapon", Order=3)]
        public Weapon[] Weapon {
            get {
                return this.weaponField;
            }
            set {
                this.weaponField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "Belongings";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            if ((this.bagField != null)) {
                for (int i = 0; (i < this.bagField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Bag", this.bagField[i], "http://www.onvif.org/ver20/analytics/humanbody", "Bag");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Umbrella", this.umbrellaField, "http://www.onvif.org/ver20/analytics/humanbody", "Umbrella");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Cart", this.cartField, "http://www.onvif.org/ver20/analytics/humanbody", "Cart");
            if ((this.weaponField != null)) {
                for (int i2 = 0; (i2 < this.weaponField.Length); i2 = (i2 + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Weapon", this.weaponField[i2], "http://www.onvif.org/ver20/analytics/humanbody", "Weapon");
                }
            }
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Bag":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                    reader.Append(ref this.bagField, reader.ReadElementObject(() => new Bag()));
                    return true;
                }
                break;
                case "Umbrella":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                    this.umbrellaField = reader.ReadElementObject(() => new Umbrella());
                    return true;
                }
                break;
                case "Cart":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                    this.cartField = reader.ReadElementObject(() => new Cart());
                    return true;
                }
                break;
                case "Weapon":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                    reader.Append(ref this.weaponField, reader.ReadElementObject(() => new Weapon()));
                    return true;
                }
                break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.bagField);
            reader.Trim(ref this.weaponField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }


        private static XmlMember[]? s_xmlMembers;


        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            var __res = s_xmlMembers;
            return (__res is not null) ? __res : LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }


        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();


        public override XmlContract CreateXmlInstance() {
            return new Belongings();
        }


        private static XmlMember[] BuildXmlMembers() {
            XmlMember[] xmlMembers = [
                new XmlMember("Bag", XmlMemberKind.Element, typeof(Bag[]), typeof(Bag), XmlValueKind.Contract, true, "Bag", "http://www.onvif.org/ver20/analytics/humanbody", 0, true, o => ((Belongings)o).Bag, (o, v) => ((Belongings)o).Bag = (Bag[]?)v, null, null, () => new Bag[0], () => new Bag(), n => new Bag[n], null, null, null),
                new XmlMember("Umbrella", XmlMemberKind.Element, typeof(Umbrella), typeof(Umbrella), XmlValueKind.Contract, false, "Umbrella", "http://www.onvif.org/ver20/analytics/humanbody", 1, true, o => ((Belongings)o).Umbrella, (o, v) => ((Belongings)o).Umbrella = (Umbrella?)v, null, null, () => new Umbrella(), () => new Umbrella(), null, null, null, null),
                new XmlMember("Cart", XmlMemberKind.Element, typeof(Cart), typeof(Cart), XmlValueKind.Contract, false, "Cart", "http://www.onvif.org/ver20/analytics/humanbody", 2, true, o => ((Belongings)o).Cart, (o, v) => ((Belongings)o).Cart = (Cart?)v, null, null, () => new Cart(), () => new Cart(), null, null, null, null),
                new XmlMember("Weapon", XmlMemberKind.Element, typeof(Weapon[]), typeof(Weapon), XmlValueKind.Contract, true, "Weapon", "http://www.onvif.org/ver20/analytics/humanbody", 3, true, o => ((Belongings)o).Weapon, (o, v) => ((Belongings)o).Weapon = (Weapon[]?)v, null, null, () => new Weapon[0], () => new Weapon(), n => new Weapon[n], null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((Belongings)o).Any, (o, v) => ((Belongings)o).Any = (System.Xml.XmlElement[]?)v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Belongings)o).AnyAttr, (o, v) => ((Belongings)o).AnyAttr = (System.Xml.XmlAttribute[]?)v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)];
            return xmlMembers;
        }
    }
}
