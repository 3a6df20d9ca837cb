/*
 * Represents a focus status report with a position, a move state and an optional error string, and
 * converts it between XML and objects through the XmlContract hooks it overrides. Unrecognized
 * attributes go to AnyAttr and unrecognized child elements go to Any, so content outside the three
 * known elements survives a read and is written back out. Writing emits Position, MoveStatus and
 * Error in that order, followed by the captured elements. Captured attributes are written through
 * a separate hook. The static member table describes the same five members with accessors and
 * factories; it is built once and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusStatus : XmlContract {
        
        /// <summary>
        /// These are value types, so if Position or MoveStatus never appears during a read, the
        /// fields keep their C# default values.
        /// </summary>
        private float positionField;
        
        private MoveStatus moveStatusField;
        
        private string errorField;
        
        private XmlElement[] anyField;
        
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
        [XmlAnyElement(Order=3)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName => "FocusStatus";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Attributes are written through their own hook, separate from WriteXmlContent, because in
        /// XML they belong on the start tag rather than in the content.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            // Position is formatted by writer.ToXml and parsed back by reader.ToSingle, and
            // MoveStatus goes through EnumXml in both directions. Any change to their text form
            // belongs in those paired helpers.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(positionField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MoveStatus", EnumXml.ToXml(moveStatusField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", errorField);
            writer.WriteAny(anyField);
        }
        /// <summary>
        /// Every attribute on the element is captured into AnyAttr. None is mapped to a known
        /// member, and each one is reported as handled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Each case checks the namespace only after the local name matches, and a mismatch breaks
        /// out of the switch instead of returning. For example, a Position element in a vendor
        /// namespace skips the float parse and is appended to Any, so it is kept as raw XML and
        /// does not overwrite positionField.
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
            }
            // Execution reaches this line for unknown names and for known names in another
            // namespace. The method still returns true because the element has been consumed into
            // Any.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Both capture arrays, which Append filled one item at a time during the read, are passed
        /// to Trim once reading finishes.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;
        /// <summary>
        /// The list is built lazily on the first call and then reused, and XmlMembers on every
        /// instance returns this same static list.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new FocusStatus();

        /// <summary>
        /// Entries follow the element Order values 0 to 3 from the property attributes, and
        /// AnyAttr, which is not an element, also carries 0. Only MoveStatus supplies
        /// EnumXml.ValuesOfMoveStatus; its factories yield MoveStatus.IDLE, while those for
        /// Position yield 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("Position", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Position", "http://www.onvif.org/ver10/schema", 0, false,
                          o => ((FocusStatus)o).Position,
                          (o, v) => ((FocusStatus)o).Position = (float)v,
                          null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember("MoveStatus", XmlMemberKind.Element, typeof(MoveStatus), typeof(MoveStatus), XmlValueKind.Enum, false, "MoveStatus", "http://www.onvif.org/ver10/schema", 1, false,
                          o => ((FocusStatus)o).MoveStatus,
                          (o, v) => ((FocusStatus)o).MoveStatus = (MoveStatus)v,
                          null, null, () => SharpOnvifCommon.Onvif.MoveStatus.IDLE, () => SharpOnvifCommon.Onvif.MoveStatus.IDLE, null, () => EnumXml.ValuesOfMoveStatus(), null, null),
            new XmlMember("Error", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Error", "http://www.onvif.org/ver10/schema", 2, false,
                          o => ((FocusStatus)o).Error,
                          (o, v) => ((FocusStatus)o).Error = (string?)v,
                          null, null, null, null, null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false,
                          o => ((FocusStatus)o).Any,
                          (o, v) => ((FocusStatus)o).Any = (XmlElement[])v,
                          null, null, () => new XmlElement[0], null,
                          n => new XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                          o => ((FocusStatus)o).AnyAttr,
                          (o, v) => ((FocusStatus)o).AnyAttr = (XmlAttribute[])v,
                          null, null, () => new XmlAttribute[0], null,
                          n => new XmlAttribute[n], null, null, null),
        };
    }
}
