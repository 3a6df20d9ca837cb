/*
 * Maps the ONVIF BacklightCompensationOptions type to and from XML through the XmlContract hooks.
 * WriteXmlContent emits the Mode entries and then Level. ReadXmlElement fills the fields one child
 * element at a time, and EndXmlRead trims the Mode array that reading built up. GetXmlMembers
 * describes the same two members as XmlMember descriptors with getter and setter delegates, built
 * once and cached in a static array shared by every instance. The XmlElement attributes, the
 * writer and the descriptor table all keep the same order: Mode, then Level.
 */
#nullable disable
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    // Defines according to https://www.onvif.org/ver10/schema/onvif.xsd
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class BacklightCompensationOptions : XmlContract
    {
        /// <summary>
        /// Null on a new instance; ReadXmlElement adds one entry for each Mode element it reads.
        /// </summary>
        private WideDynamicMode[] modeField;

        private FloatRange levelField;

        /// <summary>
        /// Descriptor cache shared by all instances; it stays null until the first GetXmlMembers
        /// call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement("Mode", Order = 0)]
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

        [XmlElement(Order = 1)]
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

        protected override string XmlTypeName { get { return "BacklightCompensationOptions"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.modeField != null) {
                // Writes one Mode element per array entry, so a two-value array yields two sibling
                // Mode elements; a null or empty array writes none.
                for (int i = 0; i < this.modeField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            // Level is handed to WriteElement even when it is null, with FloatRange in the schema
            // namespace as its type name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", this.levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode":
                    // A Mode or Level element in any other namespace breaks out of the switch and
                    // is reported as not handled.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Each Mode element is parsed to one enum value and appended, so repeated
                        // Mode elements accumulate in document order.
                        reader.Append(ref this.modeField, EnumXml.ParseWideDynamicMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Level":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.levelField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.modeField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            XmlMember[] members = s_xmlMembers;
            if (members is null) {
                // EnsureInitialized publishes a single array to every caller even if racing
                // threads each run BuildXmlMembers; the null check above skips the call once the
                // cache is set.
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
            }
            return members;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new BacklightCompensationOptions();
        }

        private static XmlMember[] BuildXmlMembers() {
            // Mode is described as an enum array with OFF as its enum default, plus factories for
            // empty and sized arrays; Level is a contract whose create and default factories each
            // make a new FloatRange.
            return new XmlMember[] {
                new XmlMember("Mode", XmlMemberKind.Element, typeof(WideDynamicMode[]), typeof(WideDynamicMode),
                    XmlValueKind.Enum, isArray: true, xmlName: "Mode", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 0,
                    getFunc: o => ((BacklightCompensationOptions)o).Mode,
                    setFunc: (o, v) => ((BacklightCompensationOptions)o).Mode = (WideDynamicMode[])v!,
                    emptyArray: () => new WideDynamicMode[0], enumDefault: () => (object)WideDynamicMode.OFF,
                    newArray: n => new WideDynamicMode[n], enumValues: () => EnumXml.ValuesOfWideDynamicMode()),
                new XmlMember("Level", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
                    XmlValueKind.Contract, xmlName: "Level", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 1,
                    getFunc: o => ((BacklightCompensationOptions)o).Level,
                    setFunc: (o, v) => ((BacklightCompensationOptions)o).Level = (FloatRange)v!,
                    createContract: () => new FloatRange(),
                    defaultValue: () => new FloatRange()),
            };
        }
    }
}
