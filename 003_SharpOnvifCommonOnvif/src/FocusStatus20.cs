/*
 * Represents a focus status made of a position, a move state, an optional error string and a
 * nested FocusStatus20Extension object, plus any extra attributes. It converts these to and from
 * XML through the XmlContract hooks it overrides. Writing emits the four elements in Order 0 to 3,
 * with the extension written as a nested contract rather than a string. Reading fills the known
 * elements and hands Extension to ReadElementObject together with a factory for a fresh extension
 * instance. Unlike FocusStatus, this type has no Any array; open-ended element content lives
 * inside the extension object instead.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusStatus20 : XmlContract {
        
        private float positionField;
        
        private MoveStatus moveStatusField;
        
        private string errorField;
        
        /// <summary>
        /// This field stays null unless an Extension element in the ONVIF schema namespace is read
        /// or the property is set.
        /// </summary>
        private FocusStatus20Extension extensionField;
        
        /// <summary>
        /// This is the only open-content capture on this type. Unknown attributes are appended
        /// here, while unknown elements have no field of their own.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MoveStatus MoveStatus {
            get {
                return this.moveStatusField;
            }
            set {
                this.moveStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FocusStatus20Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "FocusStatus20";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(positionField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MoveStatus", EnumXml.ToXml(moveStatusField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", errorField);
            // Extension is the only element written from a contract object rather than a string.
            // The extra namespace and type-name pair identify FocusStatus20Extension as its schema
            // type.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "FocusStatus20Extension");
        }
        /// <summary>
        /// Every attribute is kept in AnyAttr and reported as handled; none is mapped to a known
        /// member.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Known local names are accepted only in the ONVIF schema namespace. A wrong namespace
        /// breaks out of the switch and falls through to the final return.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Position":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        positionField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "MoveStatus":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        moveStatusField = EnumXml.ParseMoveStatus(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Error":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        errorField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // ReadElementObject is given a static lambda that creates an empty
                        // FocusStatus20Extension to fill. If a second Extension element appears,
                        // it replaces the first, because the field is simply reassigned.
                        extensionField = reader.ReadElementObject(static () => new FocusStatus20Extension());
                        return true;
                    }
                    break;
            }
            // Unlike FocusStatus, an unmatched child is neither read nor stored here: the method
            // returns false without reading it. For example, a vendor element in another namespace
            // is not appended anywhere by this class.
            return false;
        }
        /// <summary>
        /// Only the attribute array is trimmed here, because this type collects no element array.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;
        /// <summary>
        /// This static cache is shared by all instances and is filled on the first call.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new FocusStatus20();

        /// <summary>
        /// The Extension entry is marked XmlValueKind.Contract, and its factories build a new
        /// FocusStatus20Extension, the same type ReadXmlElement creates. Keep the two in step if
        /// the extension type changes.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("Position", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Position", "http://www.onvif.org/ver10/schema", 0, false,
                          o => ((FocusStatus20)o).Position,
                          (o, v) => ((FocusStatus20)o).Position = (float)v,
                          null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember("MoveStatus", XmlMemberKind.Element, typeof(MoveStatus), typeof(MoveStatus), XmlValueKind.Enum, false, "MoveStatus", "http://www.onvif.org/ver10/schema", 1, false,
                          o => ((FocusStatus20)o).MoveStatus,
                          (o, v) => ((FocusStatus20)o).MoveStatus = (MoveStatus)v,
                          null, null, () => SharpOnvifCommon.Onvif.MoveStatus.IDLE, () => SharpOnvifCommon.Onvif.MoveStatus.IDLE, null, () => EnumXml.ValuesOfMoveStatus(), null, null),
            new XmlMember("Error", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Error", "http://www.onvif.org/ver10/schema", 2, true,
                          o => ((FocusStatus20)o).Error,
                          (o, v) => ((FocusStatus20)o).Error = (string?)v,
                          null, null, null, null, null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(FocusStatus20Extension), typeof(FocusStatus20Extension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true,
                          o => ((FocusStatus20)o).Extension,
                          (o, v) => ((FocusStatus20)o).Extension = (FocusStatus20Extension?)v,
                          null, null, static () => new FocusStatus20Extension(), static () => new FocusStatus20Extension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                          o => ((FocusStatus20)o).AnyAttr,
                          (o, v) => ((FocusStatus20)o).AnyAttr = (XmlAttribute[])v,
                          null, null, () => new XmlAttribute[0], null,
                          n => new XmlAttribute[n], null, null, null),
        };
    }
}
