/*
 * Serializes and parses a repeated list of wide dynamic range Mode enum values and one FloatRange
 * for Level, in the ONVIF ver10 schema namespace. One Mode element is written per array entry,
 * then Level, in the order the attributes and the member table declare. While reading, Mode
 * elements are appended one by one and the array is handed to reader.Trim in EndXmlRead, while
 * each Level element read replaces the previous one. The static member table exposes both members
 * for generic access.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class WideDynamicRangeOptions : XmlContract
    {
        private WideDynamicMode[] modeField;

        private FloatRange levelField;

        [global::System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public WideDynamicMode[] Mode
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
        public FloatRange Level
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

        protected override string XmlTypeName => "WideDynamicRangeOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null or empty array leaves out every Mode element. Otherwise three entries, for
            // example, yield three Mode elements in array order.
            if (this.modeField != null)
            {
                for (int i = 0; i < this.modeField.Length; i++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
            }
            // Level is passed without a null check, and WriteElement decides how a null FloatRange
            // is handled.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", this.levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        // Repeated Mode elements build up through reader.Append in document order
                        // instead of overwriting each other.
                        reader.Append(ref this.modeField, EnumXml.ParseWideDynamicMode(reader.ReadElementText()));
                        return true;
                    }
                case "Level" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    {
                        this.levelField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only modeField is filled through Append, so it is the only field passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.modeField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new WideDynamicRangeOptions();
        /// <summary>
        /// Mode is a non-nillable enum array whose extra lambdas give an empty array, an OFF
        /// element value, an n-element array and the enum values. Level is a FloatRange contract
        /// and, unlike YrGain and YbGain in WhiteBalanceOptions20, it is marked non-nillable.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[]
        {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(WideDynamicMode[]), typeof(WideDynamicMode), XmlValueKind.Enum, isArray: true, localName: "Mode", namespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nillable: false, getter: (o) => ((WideDynamicRangeOptions)o).Mode, setter: (o, v) => ((WideDynamicRangeOptions)o).Mode = (WideDynamicMode[])v, null, null, () => (WideDynamicMode[])new WideDynamicMode[0], () => (WideDynamicMode)WideDynamicMode.OFF, (n) => new WideDynamicMode[n], () => EnumXml.ValuesOfWideDynamicMode(), null, null),
            new XmlMember("Level", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, isArray: false, localName: "Level", namespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nillable: false, getter: (o) => ((WideDynamicRangeOptions)o).Level, setter: (o, v) => ((WideDynamicRangeOptions)o).Level = (FloatRange)v, null, null, () => (FloatRange)new FloatRange(), () => (FloatRange)new FloatRange(), null, null, null, null),
        };

        private static XmlMember[] s_xmlMembers;
    }
}
