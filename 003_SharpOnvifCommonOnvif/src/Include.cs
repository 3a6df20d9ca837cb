/*
 * Maps the XOP Include element of the W3C include namespace, which refers to data through its href
 * attribute. Reading sorts attributes into href or AnyAttr and keeps every child element in Any;
 * writing emits href, then the remaining attributes, then the child elements. EndXmlRead passes
 * both open arrays to Trim once reading ends, and the member table lists the same three members.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.w3.org/2004/08/xop/include")]
    public class Include : global::SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Kept as the raw attribute string; nothing here parses or checks it as a URI despite the
        /// anyURI data type.
        /// </summary>
        private string hrefField;

        [XmlAnyElement(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [XmlAttribute(DataType="anyURI")]
        public string href {
            get {
                return this.hrefField;
            }
            set {
                this.hrefField = value;
            }
        }

        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        protected override string XmlTypeName {
            get { return "Include"; }
        }
        protected override string XmlTypeNamespace {
            get { return "http://www.w3.org/2004/08/xop/include"; }
        }
        /// <summary>
        /// href goes first with a null namespace, so it is written unqualified, matching the
        /// empty-namespace test on read.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "href", this.hrefField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Only an unqualified href fills hrefField; an href in some namespace, and every other
        /// attribute, falls through to anyAttrField, so the method returns true for all attributes.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Example: href="cid:part1" is stored in hrefField, while a prefixed p:href="a" bound
            // to another namespace is appended to anyAttrField.
            if (reader.LocalName == "href" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.hrefField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Accepts every child element regardless of name or namespace, appending each to anyField
        /// in document order.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance() {
            return new Include();
        }
        private static XmlMember[] BuildXmlMembers() {
            // href is the only named member; the Any and AnyAttr entries describe the open content
            // kept by ReadXmlElement and ReadXmlAttribute.
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                    o => ((Include)o).Any, (o, v) => ((Include)o).Any = (System.Xml.XmlElement[])v, null, null,
                    () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("href", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "href", null, 0, false,
                    o => ((Include)o).href, (o, v) => ((Include)o).href = (string)v, null, null,
                    null, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    o => ((Include)o).AnyAttr, (o, v) => ((Include)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null,
                    () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
