/*
 * Defines three XML contracts from ONVIF schemas, each deriving from XmlContract and overriding
 * its write and read hooks. Each class keeps its data in private fields and writes them in
 * WriteXmlContent; Belonging also writes in WriteXmlAttributes. ReadXmlElement, and
 * ReadXmlAttribute in Belonging, fill those fields one node at a time, and EndXmlRead passes the
 * collected arrays to the reader's Trim. Behaviour1Removed and BehaviourExtension hold only
 * arbitrary child elements. Belonging adds six named humanbody elements, two of them booleans
 * gated by Specified flags, plus arbitrary attributes. Each class also exposes a static table of
 * XmlMember descriptors that is built once and then cached.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Holds only arbitrary child elements. Unlike BehaviourExtension, it has no XmlType attribute
    /// and does not override XmlTypeName or XmlTypeNamespace, so those values come from the base
    /// class.
    /// </summary>
    public class Behaviour1Removed : XmlContract
    {
        /// <summary>
        /// Starts as null. It is filled only through the ref-based Append in ReadXmlElement, or
        /// directly through the Any setter.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Static, so one descriptor table is shared by every instance of this class. It stays null
        /// until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        /// <summary>
        /// The class has no named members, so writing the any elements is its whole content.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Any Element
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every child element is taken as an any element, whatever its name or namespace, because
        /// nothing here filters by name.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Any Element
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            // Always true, because no child element is left unhandled by this class.
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The field is passed by ref, so Trim may replace the array itself, not just its
            // contents.
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Builds the table on the first call and returns the cached array after that. Under a
        /// race, LazyInitializer can run BuildXmlMembers more than once, but it stores only one
        /// result, so all callers end up with the same array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Forwards to the static accessor, so an instance reports the same per-class table as
        /// GetXmlMembers.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty object of this exact type, so code holding only an XmlContract can
        /// make another of the same kind.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new Behaviour1Removed();
        }

        /// <summary>
        /// One descriptor, for Any. Its lambdas cast the object to this class to get and set the
        /// property, one factory makes an empty array, and another makes an array of length n. The
        /// 0 matches the property's XmlAnyElement Order.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]{
                        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, 
                            static o => ((Behaviour1Removed)o).Any, 
                            static (o, v) => ((Behaviour1Removed)o).Any = (XmlElement[])v,
                            null, null, 
                            static () => new XmlElement[0], 
                            null, 
                            static n => new XmlElement[n], 
                            null, null, null)};
        }
    }

    /// <summary>
    /// Same shape as Behaviour1Removed, but tagged with the ONVIF ver10 schema namespace, which it
    /// also reports through XmlTypeName and XmlTypeNamespace.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class BehaviourExtension : XmlContract
    {
        private XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }

        protected override string XmlTypeName => "BehaviourExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Any Element
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Like Behaviour1Removed, every child element goes into Any and the method always returns
        /// true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Any Element
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new BehaviourExtension();
        }

        /// <summary>
        /// Mirrors the Behaviour1Removed table; only the cast target in the lambdas differs.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]{
                        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, 
                            static o => ((BehaviourExtension)o).Any, 
                            static (o, v) => ((BehaviourExtension)o).Any = (XmlElement[])v,
                            null, null, 
                            static () => new XmlElement[0], 
                            null, 
                            static n => new XmlElement[n], 
                            null, null, null)};
        }
    }

    /// <summary>
    /// A humanbody belonging with four nested contract elements, two optional booleans, and
    /// catch-all slots for unknown elements and attributes.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Belonging : XmlContract
    {
        private Bag bagField;
        private Umbrella umbrellaField;
        /// <summary>
        /// A bool cannot tell false from absent. The paired Specified flag below records whether
        /// the LiftSomething element exists at all.
        /// </summary>
        private bool liftSomethingField;
        private bool liftSomethingFieldSpecified;
        private Box boxField;
        private Cart cartField;
        /// <summary>
        /// Same pairing as LiftSomething: the weaponFieldSpecified flag decides whether Weapon is
        /// present.
        /// </summary>
        private bool weaponField;
        private bool weaponFieldSpecified;
        /// <summary>
        /// Receives every child element that does not match a named case in ReadXmlElement.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Receives every attribute, because the class declares no named attributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public Bag Bag
        {
            get { return this.bagField; }
            set { this.bagField = value; }
        }

        [XmlElement(Order=1)]
        public Umbrella Umbrella
        {
            get { return this.umbrellaField; }
            set { this.umbrellaField = value; }
        }
        
        [XmlElement(Order=2)]
        public bool LiftSomething
        {
            get { return this.liftSomethingField; }
            set { this.liftSomethingField = value; }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; it only controls whether LiftSomething
        /// is written.
        /// </summary>
        [XmlIgnore]
        public bool LiftSomethingSpecified
        {
            get { return this.liftSomethingFieldSpecified; }
            set { this.liftSomethingFieldSpecified = value; }
        }
        
        [XmlElement(Order=3)]
        public Box Box
        {
            get { return this.boxField; }
            set { this.boxField = value; }
        }
        
        [XmlElement(Order=4)]
        public Cart Cart
        {
            get { return this.cartField; }
            set { this.cartField = value; }
        }
        
        [XmlElement(Order=5)]
        public bool Weapon
        {
            get { return this.weaponField; }
            set { this.weaponField = value; }
        }
        
        [XmlIgnore]
        public bool WeaponSpecified
        {
            get { return this.weaponFieldSpecified; }
            set { this.weaponFieldSpecified = value; }
        }
        
        [XmlAnyElement(Order=6)]
        public XmlElement[] Any
        {
            get { return this.anyField; }
            set { this.anyField = value; }
        }
        
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName => "Belonging";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";


        /// <summary>
        /// Only arbitrary attributes exist here, so this single call covers all attribute output.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Any Attributes
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Elements are written in the same sequence as their Order values 0 to 6, and unknown
        /// elements go last. The contract fields are passed even when null; what happens then rests
        /// with the writer.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Bag", this.bagField, "http://www.onvif.org/ver20/analytics/humanbody", "Bag");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Umbrella", this.umbrellaField, "http://www.onvif.org/ver20/analytics/humanbody", "Umbrella");
            // The boolean is written only when its flag is set. For example, Weapon = true with
            // WeaponSpecified = false produces no Weapon element, while LiftSomething = false with
            // LiftSomethingSpecified = true writes the element carrying false.
            if (this.liftSomethingFieldSpecified == true)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "LiftSomething", writer.ToXml(this.liftSomethingField));
            }
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Box", this.boxField, "http://www.onvif.org/ver20/analytics/humanbody", "Box");
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Cart", this.cartField, "http://www.onvif.org/ver20/analytics/humanbody", "Cart");
            if (this.weaponFieldSpecified == true)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Weapon", writer.ToXml(this.weaponField));
            }
            // Any Element
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is appended to anyAttrField, and the method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Any Attribute
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The switch matches on local name first, then checks the namespace inside each case. A
        /// matching name in the wrong namespace breaks out of the switch and is kept as an any
        /// element.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Bag":
                    // For example, a Bag element in some other namespace is not parsed as a Bag
                    // contract; it ends up as an XmlElement in anyField.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        break;
                    }
                    // The factory lambda supplies a fresh Bag for the reader to fill. A repeated
                    // Bag element replaces the earlier one, because the field is simply
                    // reassigned.
                    this.bagField = reader.ReadElementObject<Bag>(() => new Bag());
                    return true;
                case "Umbrella":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        break;
                    }
                    this.umbrellaField = reader.ReadElementObject<Umbrella>(() => new Umbrella());
                    return true;
                case "LiftSomething":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        break;
                    }
                    // The element text is turned into a bool by the reader's ToBoolean.
                    this.liftSomethingField = reader.ToBoolean(reader.ReadElementText());
                    // Setting the flag makes a value that was read get written back, even when
                    // that value is false.
                    this.liftSomethingFieldSpecified = true;
                    return true;
                case "Box":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        break;
                    }
                    this.boxField = reader.ReadElementObject<Box>(() => new Box());
                    return true;
                case "Cart":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        break;
                    }
                    this.cartField = reader.ReadElementObject<Cart>(() => new Cart());
                    return true;
                case "Weapon":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")
                    {
                        break;
                    }
                    // Same as LiftSomething: reading a Weapon element always marks it as
                    // specified.
                    this.weaponField = reader.ToBoolean(reader.ReadElementText());
                    this.weaponFieldSpecified = true;
                    return true;
            }
            // Any Element
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both catch-all arrays are passed by ref, so Trim may replace either array.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new Belonging();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Eight descriptors in the same sequence as the properties. Each order number matches
            // the property's Order, except AnyAttr, which has no element order and uses 0. The
            // boolean entries are the only ones that also supply getters and setters for their
            // Specified flags. The two array entries get an array-of-length-n factory in place of
            // a second single-value factory.
            return new[]{
                        new XmlMember("Bag", XmlMemberKind.Element, typeof(Bag), typeof(Bag), XmlValueKind.Contract, false, "Bag", "http://www.onvif.org/ver20/analytics/humanbody", 0, true, 
                            static o => ((Belonging)o).Bag, 
                            static (o, v) => ((Belonging)o).Bag = (Bag)v,
                            null, null, 
                            static () => new Bag(), 
                            static () => new Bag(), 
                            null, null, null, null),
                        new XmlMember("Umbrella", XmlMemberKind.Element, typeof(Umbrella), typeof(Umbrella), XmlValueKind.Contract, false, "Umbrella", "http://www.onvif.org/ver20/analytics/humanbody", 1, true, 
                            static o => ((Belonging)o).Umbrella, 
                            static (o, v) => ((Belonging)o).Umbrella = (Umbrella)v,
                            null, null, 
                            static () => new Umbrella(), 
                            static () => new Umbrella(), 
                            null, null, null, null),
                        new XmlMember("LiftSomething", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "LiftSomething", "http://www.onvif.org/ver20/analytics/humanbody", 2, true, 
                            static o => ((Belonging)o).LiftSomething, 
                            static (o, v) => ((Belonging)o).LiftSomething = (bool)v,
                            static o => ((Belonging)o).LiftSomethingSpecified, 
                            static (o, v) => ((Belonging)o).LiftSomethingSpecified = v, 
                            static () => (bool)false, 
                            static () => (bool)false, 
                            null, null, null, null),
                        new XmlMember("Box", XmlMemberKind.Element, typeof(Box), typeof(Box), XmlValueKind.Contract, false, "Box", "http://www.onvif.org/ver20/analytics/humanbody", 3, true, 
                            static o => ((Belonging)o).Box, 
                            static (o, v) => ((Belonging)o).Box = (Box)v,
                            null, null, 
                            static () => new Box(), 
                            static () => new Box(), 
                            null, null, null, null),
                        new XmlMember("Cart", XmlMemberKind.Element, typeof(Cart), typeof(Cart), XmlValueKind.Contract, false, "Cart", "http://www.onvif.org/ver20/analytics/humanbody", 4, true, 
                            static o => ((Belonging)o).Cart, 
                            static (o, v) => ((Belonging)o).Cart = (Cart)v,
                            null, null, 
                            static () => new Cart(), 
                            static () => new Cart(), 
                            null, null, null, null),
                        new XmlMember("Weapon", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Weapon", "http://www.onvif.org/ver20/analytics/humanbody", 5, true, 
                            static o => ((Belonging)o).Weapon, 
                            static (o, v) => ((Belonging)o).Weapon = (bool)v,
                            static o => ((Belonging)o).WeaponSpecified, 
                            static (o, v) => ((Belonging)o).WeaponSpecified = v, 
                            static () => (bool)false, 
                            static () => (bool)false, 
                            null, null, null, null),
                        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 6, false, 
                            static o => ((Belonging)o).Any, 
                            static (o, v) => ((Belonging)o).Any = (XmlElement[])v,
                            null, null, 
                            static () => new XmlElement[0], 
                            null, 
                            static n => new XmlElement[n], 
                            null, null, null),
                        new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, 
                            static o => ((Belonging)o).AnyAttr, 
                            static (o, v) => ((Belonging)o).AnyAttr = (XmlAttribute[])v,
                            null, null, 
                            static () => new XmlAttribute[0], 
                            null, 
                            static n => new XmlAttribute[n], 
                            null, null, null)};
        }
    }
}
