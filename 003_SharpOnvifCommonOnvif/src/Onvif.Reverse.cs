/*
 * Reads and writes the ONVIF schema type Reverse as XML: a single Mode element holding a
 * ReverseMode enum value, followed by open-ended extra elements and attributes kept as raw nodes.
 * Enum text goes through EnumXml in both directions. The read overrides route each attribute and
 * element into the three fields. A shared, lazily built XmlMember table describes the members,
 * including the enum's empty and default value and its list of allowed values.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Reverse : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Because this is a value type, Mode always holds a value, even when no Mode element was
        /// read.
        /// </summary>
        private ReverseMode modeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ReverseMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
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

        protected override string XmlTypeName { get { return "Reverse"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // EnumXml.ToXml turns the enum into its XML text. The element is written on every
            // call, before any extra elements.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Every attribute is accepted into AnyAttr.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Mode must match both the local name and the namespace. Its text is converted by
            // EnumXml.ParseReverseMode, and a second Mode element replaces the first value.
            if (reader.LocalName == "Mode" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.modeField = EnumXml.ParseReverseMode(reader.ReadElementText());
                return true;
            }
            // Everything else, including a Mode in a foreign namespace, is kept as a raw element,
            // so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Trims the two arrays grown by Append; the enum field needs no trimming.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // The table is cached after the first build. LazyInitializer keeps one array even if
            // several threads race to build it.
            var members = s_xmlMembers; if (members != null) return members;
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Reverse();

        private static XmlMember[] BuildXmlMembers() {
            // Mode is the only entry of kind Enum. It supplies ReverseMode.OFF as both its empty
            // and default value, plus the value list from EnumXml. The wildcard entries supply
            // array factories instead.
            return new XmlMember[] {
                new XmlMember("Mode", XmlMemberKind.Element, typeof(ReverseMode), typeof(ReverseMode), XmlValueKind.Enum, false, "Mode", newNamespace: "http://www.onvif.org/ver10/schema", newOrder: 0, newMinOccurs: false,
                    getter: (o) => ((Reverse)o).Mode,
                    setter: (o, v) => ((Reverse)o).Mode = (ReverseMode)v,
                    createEmptyValue: () => ReverseMode.OFF,
                    createDefaultValue: () => ReverseMode.OFF,
                    getEnumInfos: () => EnumXml.ValuesOfReverseMode()),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", newOrder: 1, newMinOccurs: false,
                    getter: (o) => ((Reverse)o).Any,
                    setter: (o, v) => ((Reverse)o).Any = (System.Xml.XmlElement[])v,
                    createEmptyArray: () => new System.Xml.XmlElement[0],
                    createArrayOfLength: (n) => new System.Xml.XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", newOrder: 0, newMinOccurs: true,
                    getter: (o) => ((Reverse)o).AnyAttr,
                    setter: (o, v) => ((Reverse)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    createEmptyArray: () => new System.Xml.XmlAttribute[0],
                    createArrayOfLength: (n) => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
