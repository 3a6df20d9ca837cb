/*
 * Models the status of a PTZ preset tour: its state, the spot it is currently at, an optional
 * extension object, and any extra attributes kept as raw XmlAttribute nodes. Writing emits the
 * three elements in the fixed order State, CurrentTourSpot, Extension. Reading dispatches each
 * child by local name and namespace, so the order of incoming elements is not enforced. Attributes
 * are collected one at a time through Append and trimmed in EndXmlRead. GetXmlMembers describes
 * the four members in a lazily built static table, with default factories such as Idle for State
 * and fresh objects for the two contract members.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourStatus : XmlContract
    {
        /// <summary>
        /// Enum value type, so it always has a value. On a new instance it holds the enum's default
        /// member.
        /// </summary>
        private PTZPresetTourState stateField;
        /// <summary>
        /// Child contract that ReadElementObject fills when a CurrentTourSpot element arrives. It
        /// is null until then.
        /// </summary>
        private PTZPresetTourSpot currentTourSpotField;
        private PTZPresetTourStatusExtension extensionField;
        /// <summary>
        /// Unknown attributes are kept here so they can be written back by WriteXmlAttributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        /// <summary>
        /// Member table shared by all instances. It is built on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public PTZPresetTourState State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        [XmlElement(Order = 1)]
        public PTZPresetTourSpot CurrentTourSpot
        {
            get
            {
                return this.currentTourSpotField;
            }
            set
            {
                this.currentTourSpotField = value;
            }
        }

        [XmlElement(Order = 2)]
        public PTZPresetTourStatusExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "PTZPresetTourStatus";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Attributes are written before the content, echoing whatever ReadXmlAttribute
            // collected or a caller set.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // State is written unconditionally, because an enum field cannot be absent.
            // EnumXml.ToXml supplies its XML text.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", EnumXml.ToXml(this.stateField));
            // The trailing namespace and type name pair identifies the schema type of the child,
            // which is PTZPresetTourSpot here.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "CurrentTourSpot", this.currentTourSpotField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSpot");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStatusExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted and appended, so this override always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case also checks the namespace, so an element with a matching local name from
            // another namespace falls through to default.
            switch (reader.LocalName)
            {
                case "State" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The element text is parsed by EnumXml.ParsePTZPresetTourState. A second
                    // State element overwrites the first.
                    this.stateField = EnumXml.ParsePTZPresetTourState(reader.ReadElementText());
                    return true;

                case "CurrentTourSpot" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The factory supplies the instance that ReadElementObject reads into. A
                    // repeated element replaces the earlier object.
                    this.currentTourSpotField = reader.ReadElementObject(() => new PTZPresetTourSpot());
                    return true;

                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new PTZPresetTourStatusExtension());
                    return true;

                default:
                    // Returning false reports the element as not handled by this type.
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is trimmed, because it is the only array field here.
            reader.Trim(ref this.anyAttrField);
        }
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Each entry records the member's name, kind, types, value kind, getter, setter and
            // factories. The numbers 0, 1 and 2 passed for the three elements match the Order
            // values on their properties.
            return global::System.Threading.LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                static () => new global::SharpOnvifCommon.Xml.XmlMember[]
                {
                    new global::SharpOnvifCommon.Xml.XmlMember("State", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourState), typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourState), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "State", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((PTZPresetTourStatus)o).State, (o, v) => ((PTZPresetTourStatus)o).State = (global::SharpOnvifCommon.Onvif.PTZPresetTourState)v, null, null, () => global::SharpOnvifCommon.Onvif.PTZPresetTourState.Idle, () => global::SharpOnvifCommon.Onvif.PTZPresetTourState.Idle, null, () => global::SharpOnvifCommon.Onvif.EnumXml.ValuesOfPTZPresetTourState()),
                    new global::SharpOnvifCommon.Xml.XmlMember("CurrentTourSpot", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourSpot), typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourSpot), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "CurrentTourSpot", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((PTZPresetTourStatus)o).CurrentTourSpot, (o, v) => ((PTZPresetTourStatus)o).CurrentTourSpot = (global::SharpOnvifCommon.Onvif.PTZPresetTourSpot)v, null, null, () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSpot(), () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSpot()),
                    new global::SharpOnvifCommon.Xml.XmlMember("Extension", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourStatusExtension), typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourStatusExtension), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, (o) => ((PTZPresetTourStatus)o).Extension, (o, v) => ((PTZPresetTourStatus)o).Extension = (global::SharpOnvifCommon.Onvif.PTZPresetTourStatusExtension)v, null, null, () => new global::SharpOnvifCommon.Onvif.PTZPresetTourStatusExtension(), () => new global::SharpOnvifCommon.Onvif.PTZPresetTourStatusExtension()),
                    new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((PTZPresetTourStatus)o).AnyAttr, (o, v) => ((PTZPresetTourStatus)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n]),
                });
        }

        /// <summary>
        /// Exposes the shared static table through the base class.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourStatus();
        }
    }
}
