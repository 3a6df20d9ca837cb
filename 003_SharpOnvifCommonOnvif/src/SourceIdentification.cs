/*
 * Maps the ONVIF schema's SourceIdentification element to and from XML by hand, together with its
 * SourceIdentificationExtension child. Both classes are built on XmlContract. Writing emits the
 * extra attributes first, then Name, each Token and Extension in schema order. Reading takes one
 * attribute or child element per call and stores it in the matching field; repeated items are
 * appended to arrays that EndXmlRead trims afterwards. Each class also publishes a static, lazily
 * built XmlMember table that describes the same members with typed getters and setters, exposed
 * through XmlMembers alongside CreateXmlInstance for code that handles contracts generically.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SourceIdentification : XmlContract {
        private string nameField;

        /// <summary>
        /// Holds every Token child in document order; null means none were read or set, and writing
        /// then emits no Token elements.
        /// </summary>
        private string[] tokenField;

        private SourceIdentificationExtension extensionField;

        /// <summary>
        /// Attributes on the element that have no named property here, collected one at a time
        /// while reading and written back unchanged.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [XmlElement("Token", Order=1)]
        public string[] Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        [XmlElement(Order=2)]
        public SourceIdentificationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "SourceIdentification";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Element order here matches the Order values on the properties (Name 0, Token 1,
        /// Extension 2), so output follows the schema sequence.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            // A null array writes nothing; otherwise each entry becomes its own element, so an
            // array of "a" and "b" yields two Token elements in that order.
            if ((this.tokenField != null)) {
                int i = 0;
                for (; (i < this.tokenField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField[i]);
                }
            }
            // Gives the writer the element's schema type name as well as the value.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SourceIdentificationExtension");
        }

        /// <summary>
        /// This type declares no named attributes, so every attribute goes to the unknown-attribute
        /// array and the method returns true for each one.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first; a known name in a different namespace returns false at once
        /// instead of being tried against the other names, and any unrecognised element also
        /// returns false, leaving it to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "Name")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }
                this.nameField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "Token")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }
                // Token can repeat, so each occurrence is appended instead of replacing the array;
                // the field is passed by ref so Append can swap in a new array.
                reader.Append(ref this.tokenField, reader.ReadElementText());
                return true;
            }
            if ((reader.LocalName == "Extension")) {
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    return false;
                }
                // The factory gives the reader a fresh instance to fill from the child element's
                // content, replacing any Extension read earlier.
                this.extensionField = reader.ReadElementObject<SourceIdentificationExtension>(() => new SourceIdentificationExtension());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the reader's Trim over the two arrays that Append grows during reading; Name and
        /// Extension are single values and need no trimming.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.tokenField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Member table cached on first use and then shared by every instance of the class.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// EnsureInitialized publishes only one array even if several threads race on the first
        /// call, though BuildXmlMembers may run more than once in that case.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new SourceIdentification();
        /// <summary>
        /// One entry per serialized property, giving its XML name, namespace, order and kind, plus
        /// delegates that cast the contract to SourceIdentification to get or set the value; the
        /// array-valued entries also supply factories for empty and sized arrays.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [new XmlMember("Name", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((SourceIdentification)o).Name, (XmlContract o, object? v) => ((SourceIdentification)o).Name = (string)v!, null, null, null, null, null, null, null, null), new XmlMember("Token", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "Token", "http://www.onvif.org/ver10/schema", 1, false, (XmlContract o) => ((SourceIdentification)o).Token, (XmlContract o, object? v) => ((SourceIdentification)o).Token = (string[])v!, null, null, () => new string[0], null, n => new string[n], null, null, null), new XmlMember("Extension", XmlMemberKind.Element, typeof(SourceIdentificationExtension), typeof(SourceIdentificationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, (XmlContract o) => ((SourceIdentification)o).Extension, (XmlContract o, object? v) => ((SourceIdentification)o).Extension = (SourceIdentificationExtension)v!, null, null, () => new SourceIdentificationExtension(), () => new SourceIdentificationExtension(), null, null, null, null), new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (XmlContract o) => ((SourceIdentification)o).AnyAttr, (XmlContract o, object? v) => ((SourceIdentification)o).AnyAttr = (XmlAttribute[])v!, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null) ];
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SourceIdentificationExtension : XmlContract {
        /// <summary>
        /// Holds arbitrary child elements in document order, since the extension defines no named
        /// children.
        /// </summary>
        private XmlElement[] anyField;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "SourceIdentificationExtension";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every child element is accepted and appended, so this method never returns false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new SourceIdentificationExtension();
        private static XmlMember[] BuildXmlMembers() => [new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, (XmlContract o) => ((SourceIdentificationExtension)o).Any, (XmlContract o, object? v) => ((SourceIdentificationExtension)o).Any = (XmlElement[])v!, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null) ];
    }
}
