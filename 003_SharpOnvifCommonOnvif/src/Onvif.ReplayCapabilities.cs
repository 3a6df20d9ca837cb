/*
 * Reads and writes the ONVIF schema type ReplayCapabilities as XML: one XAddr element, then any
 * number of unrecognised elements and attributes, which are kept as raw XmlElement and
 * XmlAttribute nodes. The read overrides fill the three fields from an IXmlReader, and the write
 * overrides emit the same fields to an IXmlWriter in schema order. GetXmlMembers exposes a lazily
 * built XmlMember table, shared by the whole type, that describes the same three members with
 * getters, setters and array factories.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ReplayCapabilities : SharpOnvifCommon.Xml.XmlContract {
        
        private string xAddrField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by every instance. It is null until GetXmlMembers first runs, and then holds the
        /// single published member table.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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

        protected override string XmlTypeName { get { return "ReplayCapabilities"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // XAddr is written before the Any elements, matching Order 0 and Order 1 on the
            // properties and in the member table.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Every attribute is appended to AnyAttr, so this always returns true and no attribute
            // is ever left unclaimed.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // A match needs both the local name and the ONVIF schema namespace, so an XAddr in
            // another namespace falls through to Any. If XAddr appears twice, the later text
            // overwrites the earlier.
            if (reader.LocalName == "XAddr" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.xAddrField = reader.ReadElementText();
                return true;
            }
            // Unmatched elements are kept as raw nodes rather than rejected, which is why both
            // branches return true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // After the first build, a plain read of the static field returns the table. Under a
            // race, EnsureInitialized may run BuildXmlMembers more than once, but only the first
            // stored array is kept and returned to all callers.
            var members = s_xmlMembers; if (members != null) return members;
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new ReplayCapabilities();

        private static XmlMember[] BuildXmlMembers() {
            // The entries mirror the properties. Only the two wildcard entries carry factories for
            // empty and sized arrays of their node type.
            return new XmlMember[] {
                new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "XAddr", newNamespace: "http://www.onvif.org/ver10/schema", newOrder: 0, newMinOccurs: false,
                    getter: (o) => ((ReplayCapabilities)o).XAddr,
                    setter: (o, v) => ((ReplayCapabilities)o).XAddr = (string)v),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", newOrder: 1, newMinOccurs: false,
                    getter: (o) => ((ReplayCapabilities)o).Any,
                    setter: (o, v) => ((ReplayCapabilities)o).Any = (System.Xml.XmlElement[])v,
                    createEmptyArray: () => new System.Xml.XmlElement[0],
                    createArrayOfLength: (n) => new System.Xml.XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", newOrder: 0, newMinOccurs: true,
                    getter: (o) => ((ReplayCapabilities)o).AnyAttr,
                    setter: (o, v) => ((ReplayCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    createEmptyArray: () => new System.Xml.XmlAttribute[0],
                    createArrayOfLength: (n) => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
