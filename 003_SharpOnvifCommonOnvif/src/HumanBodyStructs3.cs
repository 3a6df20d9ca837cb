/*
 * Maps two ONVIF human-body analytics XML types, Bottoms and Box, to and from XML by subclassing
 * XmlContract and overriding its write and read hooks. On write, the shared IXmlWriter takes the
 * catch-all attributes first, then the known child elements in schema order, then any captured
 * extra elements. On read, each attribute and child element is handed to the read hooks one at a
 * time, and anything not recognised is kept in Any or AnyAttr. A static member table, built once
 * per type and shared by all instances, exposes the same fields as XmlMember metadata for generic
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Holds clothing-bottoms details: three free-text strings and a nested ColorDescriptor. Every
    /// field may stay null when the matching element is absent from the input.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Bottoms : XmlContract {
        
        private string categoryField;
        
        private ColorDescriptor colorField;
        
        private string grainField;
        
        private string styleField;
        
        /// <summary>
        /// Collects child elements that did not match a known name and namespace, so they can be
        /// written back after the known fields.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute read from the element, because ReadXmlAttribute has no named
        /// attributes to match.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared by all Bottoms instances. It stays null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Grain {
            get {
                return this.grainField;
            }
            set {
                this.grainField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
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
                return "Bottoms";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        /// <summary>
        /// Only the captured extra attributes are written, since the type declares no named
        /// attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// The element order Category, Color, Grain, Style, then Any matches the Order values on
        /// the properties and the indexes in BuildXmlMembers. Reordering these calls would produce
        /// XML out of schema sequence.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Category", categoryField);
            // Color lives in the humanbody namespace, but its content type is ColorDescriptor from
            // the ver10 schema namespace, so both pairs are passed.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Grain", grainField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Style", styleField);
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every attribute is appended to AnyAttr, and returning true tells the caller it has been
        /// consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on the local name first and checks the namespace second. For example, a Category
        /// element in another namespace hits the case label, fails the check, breaks out of the
        /// switch and is stored in Any rather than in Category.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Category":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") {
                        break;
                    }
                    this.categoryField = reader.ReadElementText();
                    return true;
                case "Color":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") {
                        break;
                    }
                    // The factory supplies the empty ColorDescriptor that the reader fills from
                    // the nested element.
                    this.colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor());
                    return true;
                case "Grain":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") {
                        break;
                    }
                    this.grainField = reader.ReadElementText();
                    return true;
                case "Style":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") {
                        break;
                    }
                    this.styleField = reader.ReadElementText();
                    return true;
            }
            // Reached both for unknown local names and for known names in a foreign namespace. The
            // method returns true either way, so no child element is ever reported as unhandled.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all attributes and children have been appended. Both catch-all arrays go
        /// through reader.Trim here, rather than after each Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Hides the base static method. The null check skips the LazyInitializer call once the
        /// table exists. If threads race on first use, EnsureInitialized may call BuildXmlMembers
        /// more than once, but only one array is kept.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Lets code holding an XmlContract reference reach this type's static table without
        /// knowing the concrete type.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a blank instance so generic readers can create the right type before filling it.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new Bottoms();
        }

        /// <summary>
        /// Entries list each property with its kind, types, XML name, namespace and order, plus
        /// static getter and setter lambdas that cast the object, so values are accessed without
        /// reflection. Any and AnyAttr have an empty name and no namespace, and carry factories for
        /// an empty array and for an array of a given length.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember(nameof(Bottoms.Category), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, nameof(Bottoms.Category), "http://www.onvif.org/ver20/analytics/humanbody", 0, true, static o => ((Bottoms)o).Category, static (o, v) => ((Bottoms)o).Category = (string)v, null, null, null, null, null, null, null, null),
                    new XmlMember(nameof(Bottoms.Color), XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), XmlValueKind.Contract, false, nameof(Bottoms.Color), "http://www.onvif.org/ver20/analytics/humanbody", 1, true, static o => ((Bottoms)o).Color, static (o, v) => ((Bottoms)o).Color = (ColorDescriptor)v, null, null, static () => new ColorDescriptor(), static () => new ColorDescriptor(), null, null, null, null),
                    new XmlMember(nameof(Bottoms.Grain), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, nameof(Bottoms.Grain), "http://www.onvif.org/ver20/analytics/humanbody", 2, true, static o => ((Bottoms)o).Grain, static (o, v) => ((Bottoms)o).Grain = (string)v, null, null, null, null, null, null, null, null),
                    new XmlMember(nameof(Bottoms.Style), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, nameof(Bottoms.Style), "http://www.onvif.org/ver20/analytics/humanbody", 3, true, static o => ((Bottoms)o).Style, static (o, v) => ((Bottoms)o).Style = (string)v, null, null, null, null, null, null, null, null),
                    new XmlMember(nameof(Bottoms.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, static o => ((Bottoms)o).Any, static (o, v) => ((Bottoms)o).Any = (System.Xml.XmlElement[])v, null, null, null, static () => new System.Xml.XmlElement[0], static n => new System.Xml.XmlElement[n], null, null, null),
                    new XmlMember(nameof(Bottoms.AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, static o => ((Bottoms)o).AnyAttr, static (o, v) => ((Bottoms)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, null, static () => new System.Xml.XmlAttribute[0], static n => new System.Xml.XmlAttribute[n], null, null, null),
                };
        }
    }
    
    /// <summary>
    /// Holds a box's ColorDescriptor and an optional Lug flag. Lug uses a separate Specified flag
    /// because a bool cannot be null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Box : XmlContract {
        
        private ColorDescriptor colorField;
        
        private bool lugField;
        
        /// <summary>
        /// Marks whether Lug is present. A default of false means Lug is omitted on write even when
        /// its value is true.
        /// </summary>
        private bool lugFieldSpecified;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Lug {
            get {
                return this.lugField;
            }
            set {
                this.lugField = value;
            }
        }
        
        /// <summary>
        /// Excluded from XML by XmlIgnore. It only controls whether Lug is written and records
        /// whether Lug was read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LugSpecified {
            get {
                return this.lugFieldSpecified;
            }
            set {
                this.lugFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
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
                return "Box";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Color is written unconditionally, while Lug is gated by its Specified flag. For example,
        /// Lug = true with LugSpecified = false writes no Lug element, and Lug = false with
        /// LugSpecified = true writes Lug with false converted by writer.ToXml.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            if (lugFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Lug", writer.ToXml(lugField));
            }
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Follows the same pattern as Bottoms: a known name in the humanbody namespace fills its
        /// field, and every other element falls through into Any.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Color":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") {
                        break;
                    }
                    this.colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor());
                    return true;
                case "Lug":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") {
                        break;
                    }
                    // The text is parsed with reader.ToBoolean, and LugSpecified is set so that a
                    // value read in is written back out. Without that, a document containing Lug
                    // false would lose the element on a round trip.
                    this.lugField = reader.ToBoolean(reader.ReadElementText());
                    this.lugFieldSpecified = true;
                    return true;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Both catch-all arrays are passed to reader.Trim once reading of this element is done.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Uses the same lazy, race-tolerant initialisation as Bottoms.GetXmlMembers, but with a
        /// separate static array for Box.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance() {
            return new Box();
        }

        /// <summary>
        /// The Lug entry is the only one here with getter and setter lambdas for its Specified
        /// flag, and factories returning default(bool). This gives generic code the same presence
        /// check that WriteXmlContent applies. The order indexes 0 to 2 follow the Order
        /// attributes, and AnyAttr uses 0 as in Bottoms.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                    new XmlMember(nameof(Box.Color), XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), XmlValueKind.Contract, false, nameof(Box.Color), "http://www.onvif.org/ver20/analytics/humanbody", 0, true, static o => ((Box)o).Color, static (o, v) => ((Box)o).Color = (ColorDescriptor)v, null, null, static () => new ColorDescriptor(), static () => new ColorDescriptor(), null, null, null, null),
                    new XmlMember(nameof(Box.Lug), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, nameof(Box.Lug), "http://www.onvif.org/ver20/analytics/humanbody", 1, true, static o => ((Box)o).Lug, static (o, v) => ((Box)o).Lug = (bool)v, static o => ((Box)o).LugSpecified, static (o, v) => ((Box)o).LugSpecified = v, static () => default(bool), static () => default(bool), null, null, null, null),
                    new XmlMember(nameof(Box.Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, static o => ((Box)o).Any, static (o, v) => ((Box)o).Any = (System.Xml.XmlElement[])v, null, null, null, static () => new System.Xml.XmlElement[0], static n => new System.Xml.XmlElement[n], null, null, null),
                    new XmlMember(nameof(Box.AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, static o => ((Box)o).AnyAttr, static (o, v) => ((Box)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, null, static () => new System.Xml.XmlAttribute[0], static n => new System.Xml.XmlAttribute[n], null, null, null),
                };
        }
    }
}
