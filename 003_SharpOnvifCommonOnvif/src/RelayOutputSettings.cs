/*
 * Maps the ONVIF RelayOutputSettings type (a relay's mode, delay time and idle state) to and from
 * XML as three schema elements. Both enums pass through EnumXml: ToXml on write and a
 * type-specific Parse on read. DelayTime stays the raw element text, so a value such as PT1S
 * round-trips unchanged. The type has no base content and no extension arrays, so reading returns
 * false for anything it does not recognize. A static member table, built once, gives
 * metadata-driven callers the same three members, with Monostable and closed as the enum defaults.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayOutputSettings : SharpOnvifCommon.Xml.XmlContract
    {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RelayMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=1)]
        public string DelayTime {
            get {
                return this.delayTimeField;
            }
            set {
                this.delayTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public RelayIdleState IdleState {
            get {
                return this.idleStateField;
            }
            set {
                this.idleStateField = value;
            }
        }
        private RelayMode modeField;
        /// <summary>
        /// Kept as text, and nothing here checks that it is a valid xs:duration.
        /// </summary>
        private string delayTimeField;
        private RelayIdleState idleStateField;

        protected override string XmlTypeName { get { return "RelayOutputSettings"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // Elements are written in the 0, 1, 2 sequence set by the Order values on the
            // properties, and each value is converted to text before writing.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DelayTime", delayTimeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "IdleState", EnumXml.ToXml(idleStateField));
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // Each enum element is matched by local name and schema namespace, and its text is
                // converted by the parser specific to that enum.
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": modeField = EnumXml.ParseRelayMode(reader.ReadElementText()); return true;
                // The text is stored exactly as read, with no trimming or validation in this
                // method.
                case "DelayTime" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": delayTimeField = reader.ReadElementText(); return true;
                case "IdleState" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": idleStateField = EnumXml.ParseRelayIdleState(reader.ReadElementText()); return true;
                // Returning false leaves unknown elements, and known names in a foreign namespace,
                // to the caller, because this type has no Any array to hold them.
                default: return false;
            }
        }

        private static Xml.XmlMember[]? s_xmlMembers;
        /// <summary>
        /// Uses the same pattern as the other types: the cached array is returned once built, and
        /// LazyInitializer fills it only while it is null.
        /// </summary>
        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RelayOutputSettings();
        /// <summary>
        /// Built from this type's three members alone, with no base table combined in. The indexes
        /// 0, 1 and 2 match the Order values on the properties.
        /// </summary>
        private static Xml.XmlMember[] BuildXmlMembers() => new Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("Mode", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RelayMode), typeof(RelayMode), SharpOnvifCommon.Xml.XmlValueKind.Enum,
                false, "Mode", "http://www.onvif.org/ver10/schema", 0, false, o => { return ((RelayOutputSettings)o).Mode; }, (o, v) => { ((RelayOutputSettings)o).Mode = (RelayMode)v; }, null, null, () => RelayMode.Monostable, () => RelayMode.Monostable, null, () => EnumXml.ValuesOfRelayMode(), null, null),
            new SharpOnvifCommon.Xml.XmlMember("DelayTime", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                false, "DelayTime", "http://www.onvif.org/ver10/schema", 1, false, o => { return ((RelayOutputSettings)o).DelayTime; }, (o, v) => { ((RelayOutputSettings)o).DelayTime = (string)v; }, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("IdleState", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RelayIdleState), typeof(RelayIdleState), SharpOnvifCommon.Xml.XmlValueKind.Enum,
                false, "IdleState", "http://www.onvif.org/ver10/schema", 2, false, o => { return ((RelayOutputSettings)o).IdleState; }, (o, v) => { ((RelayOutputSettings)o).IdleState = (RelayIdleState)v; }, null, null, () => RelayIdleState.closed, () => RelayIdleState.closed, null, () => EnumXml.ValuesOfRelayIdleState(), null, null),
        };
    }
}
