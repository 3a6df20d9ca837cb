/*
 * Defines ONVIF schema data classes that convert themselves to and from XML through the
 * XmlContract base, writing their attributes and child elements and reading them back one item at
 * a time. Classes with open content gather every unrecognised element or attribute into arrays
 * grown with Append while reading, and pass those arrays to Trim in EndXmlRead. Typed members are
 * matched by local name and then by namespace, and anything unmatched returns false. Each class
 * also publishes a static XmlMember table, built once and cached, that gives each property's name,
 * kind, order, getter, setter and factories.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Dot1XConfigurationExtension : XmlContract {
        
        /// <summary>
        /// Holds every child element collected by ReadXmlElement; WriteXmlContent passes it to
        /// WriteAny unchanged. It stays null until something reads an element or sets Any.
        /// </summary>
        private XmlElement[] anyField;
        
        [XmlAnyElementAttribute(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "Dot1XConfigurationExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer) { writer.WriteAny(this.anyField); }
        /// <summary>
        /// Accepts every child element whatever its name or namespace and always returns true, so
        /// this type never reports an element as unhandled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) { reader.Append(ref this.anyField, reader.ReadAnyElement()); return true; }
        protected override void EndXmlRead(IXmlReader reader) { reader.Trim(ref this.anyField); }
        /// <summary>
        /// Cache for the member table; it is filled only through GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // EnsureInitialized publishes one array to every thread. Under contention
            // BuildXmlMembers may run more than once, but only one result is stored, so the
            // builder must stay free of side effects.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        /// <summary>
        /// Gives code that holds only an XmlContract a fresh, empty instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() { return new Dot1XConfigurationExtension(); }

        private static XmlMember[] BuildXmlMembers() {
            // Each getter and setter lambda casts its object argument to this class, so passing
            // another type throws InvalidCastException. The two factories make an empty array and
            // an array of length n for a collector to fill.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                    (o) => ((Dot1XConfigurationExtension)o).Any,
                    (o, v) => ((Dot1XConfigurationExtension)o).Any = (XmlElement[])v,
                    null, null, () => new XmlElement[0], null, (n) => new XmlElement[n], null, null, null),
            };
        }
    }

    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Dot3Configuration : XmlContract {

        /// <summary>
        /// Unknown child elements, filled through Append during ReadXmlElement.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Unknown attributes, filled through Append during ReadXmlAttribute and written back by
        /// WriteXmlAttributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        
        [XmlAnyElementAttribute(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Dot3Configuration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer) { writer.WriteAnyAttributes(this.anyAttrField); }
        protected override void WriteXmlContent(IXmlWriter writer) { writer.WriteAny(this.anyField); }
        /// <summary>
        /// Accepts every attribute on the element and always returns true, so all of them land in
        /// anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) { reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true; }
        protected override bool ReadXmlElement(IXmlReader reader) { reader.Append(ref this.anyField, reader.ReadAnyElement()); return true; }
        /// <summary>
        /// Both arrays are grown by Append, so both are passed to Trim once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) { reader.Trim(ref this.anyField); reader.Trim(ref this.anyAttrField); }
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new Dot3Configuration(); }

        private static XmlMember[] BuildXmlMembers() {
            // The element collector has order 0. The attribute collector is also listed with order
            // 0 but is of kind AnyAttribute.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                    (o) => ((Dot3Configuration)o).Any,
                    (o, v) => ((Dot3Configuration)o).Any = (XmlElement[])v,
                    null, null, () => new XmlElement[0], null, (n) => new XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    (o) => ((Dot3Configuration)o).AnyAttr,
                    (o, v) => ((Dot3Configuration)o).AnyAttr = (XmlAttribute[])v,
                    null, null, () => new XmlAttribute[0], null, (n) => new XmlAttribute[n], null, null, null),
            };
        }
    }

    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DurationRange : XmlContract {
        
        /// <summary>
        /// Kept as raw duration text, for example "PT5S", with no parsing or range check. Nothing
        /// here checks that Min is less than or equal to Max.
        /// </summary>
        private string minField;
        
        private string maxField;
        
        [XmlElementAttribute(Order=0, DataType="duration")]
        public string Min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [XmlElementAttribute(Order=1, DataType="duration")]
        public string Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }

        protected override string XmlTypeName { get { return "DurationRange"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        /// <summary>
        /// Writes Min before Max, matching the Order values 0 and 1 on the properties.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Min", this.minField); writer.WriteElementString("http://www.onvif.org/ver10/schema", "Max", this.maxField); }
        /// <summary>
        /// A matching local name in a different namespace breaks out of the switch and returns
        /// false, as an unknown name does, leaving that element to the caller. A repeated Min or
        /// Max overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) { switch (reader.LocalName) { case "Min": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break; this.minField = reader.ReadElementText(); return true; case "Max": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break; this.maxField = reader.ReadElementText(); return true; } return false; }
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new DurationRange(); }

        private static XmlMember[] BuildXmlMembers() {
            // Plain string elements, so all factory slots are null. The orders 0 and 1 must match
            // the XmlElementAttribute orders.
            return new XmlMember[] {
                new XmlMember("Min", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Min", "http://www.onvif.org/ver10/schema", 0, false,
                    (o) => ((DurationRange)o).Min,
                    (o, v) => ((DurationRange)o).Min = (string)v,
                    null, null, null, null, null, null, null, null),
                new XmlMember("Max", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Max", "http://www.onvif.org/ver10/schema", 1, false,
                    (o) => ((DurationRange)o).Max,
                    (o, v) => ((DurationRange)o).Max = (string)v,
                    null, null, null, null, null, null, null, null),
            };
        }
    }

    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DynamicDNSInformation : XmlContract {
        
        /// <summary>
        /// Written as text through EnumXml.ToXml and read back through EnumXml.ParseDynamicDNSType.
        /// </summary>
        private DynamicDNSType typeField;
        
        private string nameField;
        
        /// <summary>
        /// Duration text stored as read, with no parsing.
        /// </summary>
        private string tTLField;
        
        /// <summary>
        /// Nested object that is read through ReadElementObject with a fresh
        /// DynamicDNSInformationExtension.
        /// </summary>
        private DynamicDNSInformationExtension extensionField;
        
        /// <summary>
        /// Unknown attributes; this type has no collector for unknown elements.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        
        [XmlElementAttribute(Order=0)]
        public DynamicDNSType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlElementAttribute(Order=1, DataType="token")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [XmlElementAttribute(Order=2, DataType="duration")]
        public string TTL {
            get {
                return this.tTLField;
            }
            set {
                this.tTLField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public DynamicDNSInformationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "DynamicDNSInformation"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer) { writer.WriteAnyAttributes(this.anyAttrField); }
        /// <summary>
        /// Writes in schema order: Type, Name, TTL, then Extension. Type goes through EnumXml.ToXml
        /// and Extension is written with its own type name and namespace.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField)); writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField); writer.WriteElementString("http://www.onvif.org/ver10/schema", "TTL", this.tTLField); writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "DynamicDNSInformationExtension"); }
        protected override bool ReadXmlAttribute(IXmlReader reader) { reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true; }
        /// <summary>
        /// Type, Name and TTL are read as element text, and Type is then converted by
        /// ParseDynamicDNSType. Extension is built by the factory passed to ReadElementObject. Any
        /// other element, or a known name in a foreign namespace, returns false because this type
        /// keeps no element array.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) { switch (reader.LocalName) { case "Type": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break; this.typeField = EnumXml.ParseDynamicDNSType(reader.ReadElementText()); return true; case "Name": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break; this.nameField = reader.ReadElementText(); return true; case "TTL": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break; this.tTLField = reader.ReadElementText(); return true; case "Extension": if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break; this.extensionField = reader.ReadElementObject(() => new DynamicDNSInformationExtension()); return true; } return false; }
        /// <summary>
        /// Only the attribute array is grown by Append here, so only it is trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) { reader.Trim(ref this.anyAttrField); }
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new DynamicDNSInformation(); }

        private static XmlMember[] BuildXmlMembers() {
            // The Type entry supplies two factories that both return DynamicDNSType.NoUpdate, plus
            // EnumXml.ValuesOfDynamicDNSType for listing the allowed values. The Extension entry's
            // two factories each create a new DynamicDNSInformationExtension. Orders 0 to 3 match
            // the property attributes.
            return new XmlMember[] {
                new XmlMember("Type", XmlMemberKind.Element, typeof(DynamicDNSType), typeof(DynamicDNSType), XmlValueKind.Enum, false, "Type", "http://www.onvif.org/ver10/schema", 0, false,
                    (o) => ((DynamicDNSInformation)o).Type,
                    (o, v) => ((DynamicDNSInformation)o).Type = (DynamicDNSType)v,
                    null, null, () => DynamicDNSType.NoUpdate, () => DynamicDNSType.NoUpdate, null, () => EnumXml.ValuesOfDynamicDNSType(), null, null),
                new XmlMember("Name", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 1, true,
                    (o) => ((DynamicDNSInformation)o).Name,
                    (o, v) => ((DynamicDNSInformation)o).Name = (string)v,
                    null, null, null, null, null, null, null, null),
                new XmlMember("TTL", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "TTL", "http://www.onvif.org/ver10/schema", 2, true,
                    (o) => ((DynamicDNSInformation)o).TTL,
                    (o, v) => ((DynamicDNSInformation)o).TTL = (string)v,
                    null, null, null, null, null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(DynamicDNSInformationExtension), typeof(DynamicDNSInformationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true,
                    (o) => ((DynamicDNSInformation)o).Extension,
                    (o, v) => ((DynamicDNSInformation)o).Extension = (DynamicDNSInformationExtension)v,
                    null, null, () => new DynamicDNSInformationExtension(), () => new DynamicDNSInformationExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    (o) => ((DynamicDNSInformation)o).AnyAttr,
                    (o, v) => ((DynamicDNSInformation)o).AnyAttr = (XmlAttribute[])v,
                    null, null, () => new XmlAttribute[0], null, (n) => new XmlAttribute[n], null, null, null),
            };
        }
    }

    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DynamicDNSInformationExtension : XmlContract {
        
        /// <summary>
        /// Unknown child elements gathered while reading; this is the only content of the extension
        /// type.
        /// </summary>
        private XmlElement[] anyField;
        
        [XmlAnyElementAttribute(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName { get { return "DynamicDNSInformationExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer) { writer.WriteAny(this.anyField); }
        /// <summary>
        /// Accepts every child element and always returns true, as the other open-content types do.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) { reader.Append(ref this.anyField, reader.ReadAnyElement()); return true; }
        /// <summary>
        /// Trims the array that Append grew during ReadXmlElement.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) { reader.Trim(ref this.anyField); }
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        /// <summary>
        /// Used when code holding only the base type needs a blank instance of this type.
        /// </summary>
        public override XmlContract CreateXmlInstance() { return new DynamicDNSInformationExtension(); }

        private static XmlMember[] BuildXmlMembers() {
            // A single AnyElement entry with order 0, whose factories make an empty array and an
            // array of length n.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                    (o) => ((DynamicDNSInformationExtension)o).Any,
                    (o, v) => ((DynamicDNSInformationExtension)o).Any = (XmlElement[])v,
                    null, null, () => new XmlElement[0], null, (n) => new XmlElement[n], null, null, null),
            };
        }
    }
}
