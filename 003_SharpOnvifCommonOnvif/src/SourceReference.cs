/*
 * Maps the ONVIF SourceReference element to and from XML: a Token child, any extra child elements,
 * an unqualified Type attribute and any extra attributes. Writing emits the Type attribute and the
 * extra attributes, then Token followed by the extra elements. Reading routes each attribute or
 * element to its named field when name and namespace match, and otherwise keeps it in the matching
 * catch-all array, which EndXmlRead trims. A lazily built XmlMember table describes the same four
 * members for generic use.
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
    public class SourceReference : XmlContract {
        private string tokenField;

        /// <summary>
        /// Unknown child elements, kept so they can be written back after Token.
        /// </summary>
        private XmlElement[] anyField;

        private string typeField;

        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        [XmlAnyElement(Order=1)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlAttribute(DataType="anyURI")]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
                return "SourceReference";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "Type", this.typeField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Type is recognised only when it has no namespace; a Type attribute in any namespace
        /// falls through to AnyAttr along with every other attribute, so no attribute is refused.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (((reader.LocalName == "Type") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.typeField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Unlike the other contracts here, a Token in the wrong namespace is not rejected: it
        /// falls through and is kept as an unknown element, so this method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "Token") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.tokenField = reader.ReadElementText();
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the two catch-all arrays that Append grows during reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new SourceReference();
        /// <summary>
        /// Element entries carry the schema namespace and the Order values from their properties
        /// (Token 0, Any 1); the Type entry has a null namespace, matching the unqualified
        /// attribute the reader checks for.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [new XmlMember("Token", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Token", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((SourceReference)o).Token, (XmlContract o, object? v) => ((SourceReference)o).Token = (string)v!, null, null, null, null, null, null, null, null), new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, (XmlContract o) => ((SourceReference)o).Any, (XmlContract o, object? v) => ((SourceReference)o).Any = (XmlElement[])v!, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null), new XmlMember("Type", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Type", null, 0, true, (XmlContract o) => ((SourceReference)o).Type, (XmlContract o, object? v) => ((SourceReference)o).Type = (string)v!, null, null, null, null, null, null, null, null), new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (XmlContract o) => ((SourceReference)o).AnyAttr, (XmlContract o, object? v) => ((SourceReference)o).AnyAttr = (XmlAttribute[])v!, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null) ];
    }
}
