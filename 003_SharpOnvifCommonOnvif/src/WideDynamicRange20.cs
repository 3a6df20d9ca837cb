/*
 * Holds the same Mode and Level pair as WideDynamicRange, but Level is optional. The
 * LevelSpecified flag decides whether Level is written and records whether it was read. Mode is
 * always written, and Level follows it only when the flag is set. Parsing a Level element sets
 * both the value and the flag, so a round trip keeps the element present or absent as it was. The
 * member table exposes the flag through specified accessors so that generic code can follow it
 * too.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class WideDynamicRange20 : XmlContract
    {
        private WideDynamicMode modeField;

        private float levelField;

        /// <summary>
        /// Setting Level alone does not set this flag. Callers must also set LevelSpecified to
        /// true, or the value is dropped on write.
        /// </summary>
        private bool levelFieldSpecified;

        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WideDynamicMode Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of System.Xml.Serialization output; it only controls
        /// whether Level is written.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelSpecified
        {
            get
            {
                return this.levelFieldSpecified;
            }
            set
            {
                this.levelFieldSpecified = value;
            }
        }

        protected override string XmlTypeName => "WideDynamicRange20";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // With Level = 0.7 and LevelSpecified false, only Mode is written; with the flag true,
            // Mode and then Level are written.
            if (this.levelFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        this.modeField = EnumXml.ParseWideDynamicMode(reader.ReadElementText());
                        return true;
                    }
                case "Level" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        this.levelField = reader.ToSingle(reader.ReadElementText());
                        // Marks the value as present, so a parsed Level is written back out even
                        // when it is 0.
                        this.levelFieldSpecified = true;
                        return true;
                    }
                default:
                    return false;
            }
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new WideDynamicRange20();
        /// <summary>
        /// Unlike in WideDynamicRange, Level here is nillable and has specifiedGetter and
        /// specifiedSetter bound to LevelSpecified.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[]
        {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(WideDynamicMode), typeof(WideDynamicMode), XmlValueKind.Enum, isArray: false, localName: "Mode", namespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nillable: false, getter: (o) => (object)((WideDynamicRange20)o).Mode, setter: (o, v) => ((WideDynamicRange20)o).Mode = (WideDynamicMode)v, null, null, () => (WideDynamicMode)WideDynamicMode.OFF, () => (WideDynamicMode)WideDynamicMode.OFF, null, () => EnumXml.ValuesOfWideDynamicMode(), null, null),
            new XmlMember("Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, isArray: false, localName: "Level", namespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nillable: true, getter: (o) => (object)((WideDynamicRange20)o).Level, setter: (o, v) => ((WideDynamicRange20)o).Level = (float)v, specifiedGetter: (o) => ((WideDynamicRange20)o).LevelSpecified, specifiedSetter: (o, v) => ((WideDynamicRange20)o).LevelSpecified = v, () => (float)0f, () => (float)0f, null, null, null, null),
        };

        private static XmlMember[] s_xmlMembers;
    }
}
