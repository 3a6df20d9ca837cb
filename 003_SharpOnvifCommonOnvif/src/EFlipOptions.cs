/*
 * Maps the ONVIF schema EFlipOptions type, which holds a list of flip modes, to and from XML. Mode
 * is a repeated enum element: each array item is written as its own Mode element, and each Mode
 * element read is appended, so order is kept both ways. An optional Extension element and all
 * attributes are carried through as well. Append grows the arrays while reading, and EndXmlRead
 * trims them.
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
    public class EFlipOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Stays null until a Mode element is read or the property is set; a null array writes no
        /// Mode elements at all.
        /// </summary>
        private EFlipMode[] modeField;
        
        private EFlipOptionsExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement("Mode", Order=0)]
        public EFlipMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [XmlElement(Order=1)]
        public EFlipOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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
                return "EFlipOptions";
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
            // For example, an array of two modes writes two sibling Mode elements in array order,
            // each converted to text by EnumXml.ToXml. The null check means an unset list writes
            // nothing instead of failing.
            if ((this.modeField != null)) {
                for (int i = 0; (i < this.modeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            // Extension is written after all Mode elements, matching Order 1.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "EFlipOptionsExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each Mode element adds one parsed value, so three Mode elements yield a three-item array
        /// in document order. Mode or Extension in another namespace, and any other name, fall
        /// through to return false and are not consumed here.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.modeField, EnumXml.ParseEFlipMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(() => ( new EFlipOptionsExtension()));
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Trims modeField and anyAttrField, the two arrays grown by Append; extensionField is a
        /// single object and needs no trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() {
            return new EFlipOptions();
        }

        /// <summary>
        /// Mode is marked as an EFlipMode array with EFlipMode as its item type. Its newItem gives
        /// an empty array, while newItemUntyped gives a single EFlipMode.OFF and newArrayUntyped
        /// makes a sized array.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(EFlipMode[]), typeof(EFlipMode), XmlValueKind.Enum, true, "Mode", "http://www.onvif.org/ver10/schema", 0, true, o => ((EFlipOptions)o).Mode, (o, v) => { ((EFlipOptions)o).Mode = (EFlipMode[]?)v; }, newItem: () => ( new EFlipMode[0]), newItemUntyped: () => ( EFlipMode.OFF), newArrayUntyped: (int n) => ( new EFlipMode[n]), enumValues: () => EnumXml.ValuesOfEFlipMode()),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(EFlipOptionsExtension), typeof(EFlipOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((EFlipOptions)o).Extension, (o, v) => { ((EFlipOptions)o).Extension = (EFlipOptionsExtension?)v; }, newItem: () => ( new EFlipOptionsExtension()), newItemUntyped: () => ( new EFlipOptionsExtension())),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((EFlipOptions)o).AnyAttr, (o, v) => { ((EFlipOptions)o).AnyAttr = (System.Xml.XmlAttribute[]?)v; }, newItem: () => ( new System.Xml.XmlAttribute[0]), newArrayUntyped: (int n) => ( new System.Xml.XmlAttribute[n]))            };
        }
    }
}
