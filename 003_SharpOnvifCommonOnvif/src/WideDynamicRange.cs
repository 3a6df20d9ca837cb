/*
 * Serializes and parses a wide dynamic range setting made of one Mode enum value and one float
 * Level, both in the ONVIF ver10 schema namespace. Both elements are always written, Mode first
 * and then Level, matching the declared Order values and the member table. With no Specified flag,
 * a Level of 0 is written like any other value. Reading assigns each field from its element, and a
 * field whose element is absent keeps its current value. No array member exists, so there is no
 * EndXmlRead step.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class WideDynamicRange : XmlContract
    {
        private WideDynamicMode modeField;

        private float levelField;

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

        protected override string XmlTypeName => "WideDynamicRange";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // The writer's ToXml turns the float into text and reader.ToSingle reads it back, so
            // those two calls decide the text format, not this class.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the name and the namespace must match, and anything else returns false. A
            // repeated Mode or Level overwrites the earlier value.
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
        public override XmlContract CreateXmlInstance() => new WideDynamicRange();
        /// <summary>
        /// Both members are non-nillable scalars with no specified accessors, which is what the two
        /// nulls after each setter mean. The Mode factory lambdas yield OFF and the Level ones
        /// yield 0f, and Mode also exposes the enum value list.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[]
        {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(WideDynamicMode), typeof(WideDynamicMode), XmlValueKind.Enum, isArray: false, localName: "Mode", namespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nillable: false, getter: (o) => (object)((WideDynamicRange)o).Mode, setter: (o, v) => ((WideDynamicRange)o).Mode = (WideDynamicMode)v, null, null, () => (WideDynamicMode)WideDynamicMode.OFF, () => (WideDynamicMode)WideDynamicMode.OFF, null, () => EnumXml.ValuesOfWideDynamicMode(), null, null),
            new XmlMember("Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, isArray: false, localName: "Level", namespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nillable: false, getter: (o) => (object)((WideDynamicRange)o).Level, setter: (o, v) => ((WideDynamicRange)o).Level = (float)v, null, null, () => (float)0f, () => (float)0f, null, null, null, null),
        };

        private static XmlMember[] s_xmlMembers;
    }
}
