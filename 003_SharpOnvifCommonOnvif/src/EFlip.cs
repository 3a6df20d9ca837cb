/*
 * Maps the ONVIF schema EFlip type, a single flip mode plus open extension content, to and from
 * XML. Mode is written and read as enum text through EnumXml. Any child element other than a
 * schema-namespace Mode is kept in Any, and all attributes are kept in AnyAttr. Both arrays grow
 * through reader.Append during a read and are passed to Trim in EndXmlRead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EFlip : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// This is a value type, so it is never null. If no Mode element is read, it keeps the
        /// enum's default value, and WriteXmlContent still writes that value out.
        /// </summary>
        private EFlipMode modeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public EFlipMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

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
            get {
                return "EFlip";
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

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Mode is always written, and it comes before the captured extension elements,
            // matching Order 0 and 1 on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true. A Mode element in the schema namespace sets modeField, and every
        /// other element, including Mode in another namespace, is appended to anyField. A second
        /// Mode element overwrites the first.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "Mode") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.modeField = EnumXml.ParseEFlipMode(reader.ReadElementText());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims both arrays that Append grew during the read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() {
            return new EFlip();
        }

        /// <summary>
        /// Mode is described as a non-array enum member whose new value is EFlipMode.OFF and whose
        /// allowed values come from EnumXml. Any and AnyAttr are array members with no element name
        /// or namespace of their own.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(EFlipMode), typeof(EFlipMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false, o => ((EFlip)o).Mode, (o, v) => { ((EFlip)o).Mode = (EFlipMode)v; }, newItem: () => ( EFlipMode.OFF), newItemUntyped: () => ( EFlipMode.OFF), enumValues: () => EnumXml.ValuesOfEFlipMode()),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((EFlip)o).Any, (o, v) => { ((EFlip)o).Any = (System.Xml.XmlElement[]?)v; }, newItem: () => ( new System.Xml.XmlElement[0]), newArrayUntyped: (int n) => ( new System.Xml.XmlElement[n])),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((EFlip)o).AnyAttr, (o, v) => { ((EFlip)o).AnyAttr = (System.Xml.XmlAttribute[]?)v; }, newItem: () => ( new System.Xml.XmlAttribute[0]), newArrayUntyped: (int n) => ( new System.Xml.XmlAttribute[n]))            };
        }
    }
}
