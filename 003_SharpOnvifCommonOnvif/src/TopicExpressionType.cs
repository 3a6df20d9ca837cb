/*
 * Maps the WS-Notification TopicExpressionType, an element with mixed content and a Dialect
 * attribute. Child elements and text are both appended to one XmlNode array in the order they are
 * read, and WriteXmlContent writes that array back out. An unqualified Dialect attribute is kept
 * in its own field; every other attribute goes to AnyAttr. Reading ends with EndXmlRead, and the
 * member descriptors are built once and cached in a static field.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionType : XmlContract {
        
        /// <summary>
        /// Typed as XmlNode rather than XmlElement so that text nodes and elements can share one
        /// array. This keeps their relative order when the element is read and written back.
        /// </summary>
        private System.Xml.XmlNode[] anyField;
        
        /// <summary>
        /// Set only from an unqualified Dialect attribute. A Dialect attribute in any namespace is
        /// stored in AnyAttr instead.
        /// </summary>
        private string dialectField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlNode[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect {
            get {
                return this.dialectField;
            }
            set {
                this.dialectField = value;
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
            get { return "TopicExpressionType"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://docs.oasis-open.org/wsn/b-2"; }
        }

        /// <summary>
        /// Writes Dialect before the unknown attributes. The value is passed through as it is,
        /// including when it was never set.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAttributeString(null, "Dialect", dialectField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// All content, text and elements alike, is written from the single Any array in the order
        /// it was collected.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Both the name and an empty or null namespace must match. Otherwise control falls
            // through to AnyAttr, so no attribute is discarded.
            if ((reader.LocalName == "Dialect")) {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.dialectField = reader.AttributeValue;
                    return true;
                }
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // ReadAnyNode is used, not ReadAnyElement, because the array holds XmlNode. The method
            // always returns true, so every child element is kept.
            reader.Append(ref this.anyField, reader.ReadAnyNode());
            return true;
        }

        /// <summary>
        /// Text between child elements becomes a text node in the same array. For example, the
        /// input a&lt;x/&gt;b yields three entries: a text node, an element and a text node.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            reader.Append(ref this.anyField, reader.CreateTextNode(text));
        }

        /// <summary>
        /// Called once after all content has been read. It lets the reader Trim both arrays that
        /// Append built up.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Fast path reads the cached array. On a race, LazyInitializer stores one array and every
        /// caller receives that one.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            XmlMember[]? members = TopicExpressionType.s_xmlMembers;
            if ((members == null))
            {
                members = LazyInitializer.EnsureInitialized(ref TopicExpressionType.s_xmlMembers, new global::System.Func<global::SharpOnvifCommon.Xml.XmlMember[]?>(BuildXmlMembers));
            }
            return members;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new TopicExpressionType();
        }

        /// <summary>
        /// Describes Any, Dialect and AnyAttr with lambdas that cast the object argument to this
        /// type. Dialect is a plain string attribute, so all of its trailing factory arguments are
        /// null. The two array members supply empty-array and length-n array factories.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return
                [new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlNode[]), typeof(System.Xml.XmlNode), global::SharpOnvifCommon.Xml.XmlValueKind.XmlNode, true, "", null, 0, false, (o) => {
                    global::SharpOnvifCommon.Onvif.TopicExpressionType t = (global::SharpOnvifCommon.Onvif.TopicExpressionType)o;
                    return t.Any;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.TopicExpressionType t = (global::SharpOnvifCommon.Onvif.TopicExpressionType)o;
                    t.Any = ((System.Xml.XmlNode[]?)(v));
                }, null, null, () => {
                    return new global::System.Xml.XmlNode[0];
                }, null, (n) => {
                    return new global::System.Xml.XmlNode[n];
                }, null, null, null), new global::SharpOnvifCommon.Xml.XmlMember("Dialect", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Dialect", null, 0, false, (o) => {
                    global::SharpOnvifCommon.Onvif.TopicExpressionType t = (global::SharpOnvifCommon.Onvif.TopicExpressionType)o;
                    return t.Dialect;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.TopicExpressionType t = (global::SharpOnvifCommon.Onvif.TopicExpressionType)o;
                    t.Dialect = ((string)(v));
                }, null, null, null, null, null, null, null, null), new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => {
                    global::SharpOnvifCommon.Onvif.TopicExpressionType t = (global::SharpOnvifCommon.Onvif.TopicExpressionType)o;
                    return t.AnyAttr;
                }, (o, v) => {
                    global::SharpOnvifCommon.Onvif.TopicExpressionType t = (global::SharpOnvifCommon.Onvif.TopicExpressionType)o;
                    t.AnyAttr = ((System.Xml.XmlAttribute[]?)(v));
                }, null, null, () => {
                    return new global::System.Xml.XmlAttribute[0];
                }, null, (n) => {
                    return new global::System.Xml.XmlAttribute[n];
                }, null, null, null)];
        }
    }
}
