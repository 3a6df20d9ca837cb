using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// 9.28 Documentation
    /// 
    /// This element is a wrapper to allow documentation to be included in a WSDL through the 
    /// extensibility elements on the tag. This element can contain any elements, as defined by 
    /// one or more Web Service extensions. This element can contain mixed content (SGML mixed style)
    ///  (different extensions can define activity flow, business rules, calls to external services, 
    ///  etc, in with natural language specifications of a WS-BaseNotification WSDL operation).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public class Documentation : SharpOnvifCommon.Xml.XmlContract {
        /// <summary>
        /// Holds child elements and text nodes together, in the order they were read, because Any
        /// is the target of both the text and the any-element attributes.
        /// </summary>
        private System.Xml.XmlNode[] anyField;

        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <remarks/>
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

        protected override string XmlTypeName {
            get {
                return "Documentation";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/t-1";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every child element is taken, whatever its name or namespace, so this type never
            // reports an element as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyNode());
            return true;
        }

        /// <summary>
        /// Text between elements becomes a text node appended in place, which keeps the mixed
        /// content in order: text, element, text gives three nodes.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            reader.Append(ref this.anyField, reader.CreateTextNode(text));
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// The cached array is returned directly. On first use EnsureInitialized publishes a single
        /// array, even if concurrent callers each run BuildXmlMembers.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            var members = s_xmlMembers;
            return (members != null) ? members : global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Documentation();

        /// <summary>
        /// Any has no element name or namespace and order 0, since it stands for whatever content
        /// was read.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new global::SharpOnvifCommon.Xml.XmlMember[]
        {
            new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlNode[]), typeof(global::System.Xml.XmlNode), global::SharpOnvifCommon.Xml.XmlValueKind.XmlNode, true, "", null, 0, false,
                o => ((Documentation)o).Any,
                (o, v) => ((Documentation)o).Any = (global::System.Xml.XmlNode[])v,
                emptySequence: () => (object)Array.Empty<global::System.Xml.XmlNode>(),
                arrayFactory: n => new global::System.Xml.XmlNode[n]),
        };
    }
}
