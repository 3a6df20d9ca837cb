/*
 * Keeps an open-ended set of XML child elements and attributes in the WS-Addressing namespace as
 * raw XmlElement and XmlAttribute arrays, with no typed fields. The write hooks send both arrays
 * back out unchanged. The read hooks accept every attribute and element offered and pass each
 * array by ref to the reader to grow. A static XmlMember table, built lazily, describes the same
 * two members for code that works from metadata rather than these hooks.
 */
using System.Xml;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2005/08/addressing")]
    public class ReferenceParametersType : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds the unmatched child elements. It is null on a new instance until a read appends to
        /// it or a caller assigns it.
        /// </summary>
        private XmlElement[] anyField;
        
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// GetXmlMembers publishes this table once, and every instance of the class shares it.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName {
            get { return "ReferenceParametersType"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.w3.org/2005/08/addressing"; }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every attribute is kept and none is refused, so this always returns true. The field
            // goes by ref because the reader may replace the array with a longer one.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Like attributes, every child element is accepted. An element in any namespace lands
            // here, because this type has no named children to match first.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Both arrays go by ref, so after this runs the properties may return different array
            // instances than they did during the read.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // The ??= skips LazyInitializer once the field is set. If two threads race,
            // BuildXmlMembers may run twice, but EnsureInitialized stores only one result, so both
            // threads see the same array.
            return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new ReferenceParametersType();

        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Gives two entries, matching Any and AnyAttr. The setter lambdas cast the object
            // argument, so a value of another type throws InvalidCastException. The factories
            // build an empty array or an array of length n.
            return new global::SharpOnvifCommon.Xml.XmlMember[] {
    new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, @"", default(string), 0, false, o => ((ReferenceParametersType)o).Any, (o, v) => ((ReferenceParametersType)o).Any = (global::System.Xml.XmlElement[])v, default, default, () => new global::System.Xml.XmlElement[0], default, n => new global::System.Xml.XmlElement[n]),
    new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", default(string), 0, true, o => ((ReferenceParametersType)o).AnyAttr, (o, v) => ((ReferenceParametersType)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, default, default, () => new global::System.Xml.XmlAttribute[0], default, n => new global::System.Xml.XmlAttribute[n]),
            };
        }
    }
}
