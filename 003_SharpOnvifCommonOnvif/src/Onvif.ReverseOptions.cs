/*
 * Reads and writes the ONVIF schema type ReverseOptions as XML: a repeated Mode element listing
 * ReverseMode values, an optional nested ReverseOptionsExtension, and open-ended attributes. There
 * is no element wildcard, so an unknown child element is not stored, and ReadXmlElement returns
 * false for it. Mode values are converted through EnumXml, and the extension is read and written
 * as a nested contract. A lazily built XmlMember table shared by all instances describes the three
 * members.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ReverseOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Null until the first Mode element is read or a caller assigns it. Each read appends one
        /// value.
        /// </summary>
        private ReverseMode[] modeField;
        
        private ReverseOptionsExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public ReverseMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ReverseOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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

        protected override string XmlTypeName { get { return "ReverseOptions"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes no Mode elements at all. Otherwise one Mode element is written
            // per entry, in array order, so three values produce three sibling elements.
            if (this.modeField != null) {
                for (int i = 0; i < this.modeField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            // Written after all Mode elements. The extra type name and namespace identify the
            // ReverseOptionsExtension schema type for the nested element.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField,
"http://www.onvif.org/ver10/schema", "ReverseOptionsExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each Mode element adds one parsed value to the array, so repeated elements
                    // accumulate rather than overwrite.
                    reader.Append(ref this.modeField, EnumXml.ParseReverseMode(reader.ReadElementText()));
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The nested element is read into a new ReverseOptionsExtension made by the
                    // factory. A second Extension element replaces the first.
                    this.extensionField = reader.ReadElementObject(() => new ReverseOptionsExtension());
                    return true;
            }
            // Unknown elements, and known names in other namespaces, are not consumed here: the
            // method returns false for them, unlike the attribute path, which accepts everything.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            // Only the arrays grown by Append are trimmed; Extension is a single object.
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Returns the cached table once it is built. LazyInitializer keeps a single array when
            // several first calls run at the same time.
            var members = s_xmlMembers; if (members != null) return members;
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new ReverseOptions();

        private static XmlMember[] BuildXmlMembers() {
            // Mode is an enum array entry with both array factories and OFF as its per-item empty
            // value. Extension is a contract entry whose empty and default values are new
            // ReverseOptionsExtension instances.
            return new XmlMember[] {
                new XmlMember("Mode", XmlMemberKind.Element, typeof(ReverseMode[]), typeof(ReverseMode), XmlValueKind.Enum, true, "Mode", newNamespace: "http://www.onvif.org/ver10/schema", newOrder: 0, newMinOccurs: true,
                    getter: (o) => ((ReverseOptions)o).Mode,
                    setter: (o, v) => ((ReverseOptions)o).Mode = (ReverseMode[])v,
                    createEmptyArray: () => new ReverseMode[0],
                    createEmptyValue: () => ReverseMode.OFF,
                    createArrayOfLength: (n) => new ReverseMode[n],
                    getEnumInfos: () => EnumXml.ValuesOfReverseMode()),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(ReverseOptionsExtension), typeof(ReverseOptionsExtension), XmlValueKind.Contract, false, "Extension", newNamespace: "http://www.onvif.org/ver10/schema", newOrder: 1, newMinOccurs: true,
                    getter: (o) => ((ReverseOptions)o).Extension,
                    setter: (o, v) => ((ReverseOptions)o).Extension = (ReverseOptionsExtension)v,
                    createDefaultValue: () => new ReverseOptionsExtension(),
                    createEmptyValue: () => new ReverseOptionsExtension()),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", newOrder: 0, newMinOccurs: true,
                    getter: (o) => ((ReverseOptions)o).AnyAttr,
                    setter: (o, v) => ((ReverseOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    createEmptyArray: () => new System.Xml.XmlAttribute[0],
                    createArrayOfLength: (n) => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
