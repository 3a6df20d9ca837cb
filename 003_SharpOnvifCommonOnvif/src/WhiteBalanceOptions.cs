/*
 * Describes the white balance choices a source supports: a list of allowed modes and two
 * FloatRange objects named YrGain and YbGain, serialised to and from ONVIF schema XML. Each mode
 * is written as its own repeated Mode element. Each Mode read is appended to the array, which
 * EndXmlRead trims once reading finishes. The two ranges are nested objects read through
 * factories. Child elements with other names or namespaces are not stored. A static XmlMember
 * table, built on first use, describes the three members and marks Mode as a repeated enum
 * element.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalanceOptions : XmlContract
    {

        /// <summary>
        /// Mode values in document order; when the array is null, no Mode elements are written.
        /// </summary>
        private WhiteBalanceMode[] modeField;
        /// <summary>
        /// The gain ranges here are named YrGain and YbGain, unlike the CrGain and CbGain of
        /// WhiteBalance.
        /// </summary>
        private FloatRange yrGainField;
        private FloatRange ybGainField;

        /// <summary>
        /// Naming the element Mode on an array makes each item a separate sibling Mode element,
        /// with no wrapping element around them.
        /// </summary>
        [XmlElement("Mode", Order=0)]
        public WhiteBalanceMode[] Mode { get { return this.modeField; } set { this.modeField = value; } }

        [XmlElement(Order=1)]
        public FloatRange YrGain { get { return this.yrGainField; } set { this.yrGainField = value; } }

        [XmlElement(Order=2)]
        public FloatRange YbGain { get { return this.ybGainField; } set { this.ybGainField = value; } }

        protected override string XmlTypeName => "WhiteBalanceOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null or empty array writes nothing; three modes write three sibling Mode elements,
            // each converted by EnumXml.ToXml.
            if (this.modeField != null) { for (int _i = 0; _i < this.modeField.Length; _i++) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[_i])); } }
            // Both ranges are written with FloatRange as their schema type name, whether or not
            // they have been set.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YrGain", this.yrGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YbGain", this.ybGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each Mode element read is appended, so the array ends with one item per Mode
                    // element, in order; it is passed by reference because Append may replace it.
                    reader.Append(ref this.modeField, EnumXml.ParseWhiteBalanceMode(reader.ReadElementText()));
                    return true;
                case "YrGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each range is read into a fresh FloatRange from the factory; a repeated
                    // YrGain element replaces the earlier one.
                    this.yrGainField = reader.ReadElementObject(static () => new FloatRange());
                    return true;
                case "YbGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.ybGainField = reader.ReadElementObject(static () => new FloatRange());
                    return true;
            }
            // Unknown elements, and known names in a foreign namespace, return false and are not
            // stored here.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim runs once, after the last Mode has been appended, and may replace the array
            // through the reference.
            reader.Trim(ref this.modeField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Built on the first call through ??=; the cached array is then returned for every later
        /// call.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new WhiteBalanceOptions();

        /// <summary>
        /// Mode is described with the array type and the item type WhiteBalanceMode, an empty array
        /// as its default, AUTO as the item default, an n-item array factory and the list of
        /// allowed enum values. The two ranges are Contract members whose factories create new
        /// FloatRange objects.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "Mode",
                    XmlMemberKind.Element,
                    typeof(WhiteBalanceMode[]),
                    typeof(WhiteBalanceMode),
                    XmlValueKind.Enum,
                    true,
                    "Mode",
                    @"http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    static o => ((WhiteBalanceOptions)o).Mode,
                    static (o,v) => ((WhiteBalanceOptions)o).Mode = (WhiteBalanceMode[])v,
                    null,
                    null,
                    static () => new WhiteBalanceMode[0],
                    static () => WhiteBalanceMode.AUTO,
                    static n => new WhiteBalanceMode[n],
                    static () => EnumXml.ValuesOfWhiteBalanceMode(),
                    null,
                    null),
                new XmlMember(
                    "YrGain",
                    XmlMemberKind.Element,
                    typeof(FloatRange),
                    typeof(FloatRange),
                    XmlValueKind.Contract,
                    false,
                    "YrGain",
                    @"http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    static o => ((WhiteBalanceOptions)o).YrGain,
                    static (o,v) => ((WhiteBalanceOptions)o).YrGain = (FloatRange)v,
                    null,
                    null,
                    static () => new FloatRange(),
                    static () => new FloatRange(),
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "YbGain",
                    XmlMemberKind.Element,
                    typeof(FloatRange),
                    typeof(FloatRange),
                    XmlValueKind.Contract,
                    false,
                    "YbGain",
                    @"http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    static o => ((WhiteBalanceOptions)o).YbGain,
                    static (o,v) => ((WhiteBalanceOptions)o).YbGain = (FloatRange)v,
                    null,
                    null,
                    static () => new FloatRange(),
                    static () => new FloatRange(),
                    null,
                    null,
                    null,
                    null)
            };
        }
    }
}

#pragma warning restore CS1591
