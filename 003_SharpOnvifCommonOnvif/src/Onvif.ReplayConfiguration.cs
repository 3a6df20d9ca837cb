/*
 * Reads and writes the ONVIF schema type ReplayConfiguration as XML: a SessionTimeout element plus
 * open-ended extra elements and attributes held as raw DOM nodes. The ReadXml overrides route each
 * incoming attribute and element into the three fields. Writing emits them back in the order
 * SessionTimeout, then Any. A static XmlMember table, built once and shared by all instances,
 * describes the same members for callers that work from metadata.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ReplayConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Held as the raw element text. The property is marked as an XML duration, but nothing in
        /// this class parses or checks the value, so a malformed timeout is stored and written back
        /// unchanged.
        /// </summary>
        private string sessionTimeoutField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="duration")]
        public string SessionTimeout {
            get {
                return this.sessionTimeoutField;
            }
            set {
                this.sessionTimeoutField = value;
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

        protected override string XmlTypeName { get { return "ReplayConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// This type has no named attributes, so only the AnyAttr wildcard is written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", this.sessionTimeoutField);
            // Extra elements follow SessionTimeout, keeping the Order 1 position they are given.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // All attributes land in AnyAttr, and returning true marks each one as consumed.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Only SessionTimeout in the ONVIF schema namespace is stored in the field. The same
            // local name under another namespace goes to Any, and a repeated SessionTimeout keeps
            // the last value.
            if (reader.LocalName == "SessionTimeout" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.sessionTimeoutField = reader.ReadElementText();
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Both arrays grown by Append are passed to reader.Trim here. The single
            // SessionTimeout string needs no such step.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Once the table exists, it is returned without locking. Otherwise LazyInitializer
            // publishes one built array, even if concurrent callers each ran BuildXmlMembers.
            var members = s_xmlMembers; if (members != null) return members;
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh ReplayConfiguration with all three fields null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ReplayConfiguration();

        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("SessionTimeout", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SessionTimeout", newNamespace: "http://www.onvif.org/ver10/schema", newOrder: 0, newMinOccurs: false,
                    getter: (o) => ((ReplayConfiguration)o).SessionTimeout,
                    setter: (o, v) => ((ReplayConfiguration)o).SessionTimeout = (string)v),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", newOrder: 1, newMinOccurs: false,
                    getter: (o) => ((ReplayConfiguration)o).Any,
                    setter: (o, v) => ((ReplayConfiguration)o).Any = (System.Xml.XmlElement[])v,
                    createEmptyArray: () => new System.Xml.XmlElement[0],
                    createArrayOfLength: (n) => new System.Xml.XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", newOrder: 0, newMinOccurs: true,
                    getter: (o) => ((ReplayConfiguration)o).AnyAttr,
                    setter: (o, v) => ((ReplayConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    createEmptyArray: () => new System.Xml.XmlAttribute[0],
                    createArrayOfLength: (n) => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
