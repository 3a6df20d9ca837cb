/*
 * Maps the ONVIF BacklightCompensationOptions20 type to and from XML through the XmlContract
 * hooks. Its Mode entries hold BacklightCompensationMode values, and each is converted through
 * EnumXml in both directions. Writing emits every Mode entry before Level. Reading routes each
 * child element by local name and namespace, then EndXmlRead trims the Mode array that Append
 * grew. A lazily built static descriptor table mirrors the two members for callers that work
 * through XmlMember delegates instead of the override methods.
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
    public class BacklightCompensationOptions20 : XmlContract
    {
        /// <summary>
        /// Stays null until a Mode element is read; each one read adds one parsed value.
        /// </summary>
        private BacklightCompensationMode[] modeField;

        private FloatRange levelField;

        /// <summary>
        /// Shared by all instances and filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement("Mode", Order = 0)]
        public BacklightCompensationMode[] Mode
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

        protected override string XmlTypeName { get { return "BacklightCompensationOptions20"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer) {
            if (this.modeField != null) {
                // Loops over the array so each value becomes its own Mode element; null or empty
                // writes nothing, and an array of three writes three elements.
                for (int i = 0; i < this.modeField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            // Called whether or not Level is set; the last two arguments name the element's XML
            // type as FloatRange in the schema namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", this.levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode":
                    // The namespace must match as well as the local name; otherwise control
                    // reaches the final return false.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // ParseBacklightCompensationMode turns the element text into one enum
                        // value, and Append takes the field by ref so it can replace the array as
                        // it grows.
                        reader.Append(ref this.modeField, EnumXml.ParseBacklightCompensationMode(reader.ReadElementText()));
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
            // Runs on the array accumulated by the Append calls above.
            reader.Trim(ref this.modeField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            XmlMember[] members = s_xmlMembers;
            if (members is null) {
                // If threads race here, only one built array is stored, and every caller returns
                // that same instance.
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
            }
            return members;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() {
            return new BacklightCompensationOptions20();
        }

        private static XmlMember[] BuildXmlMembers() {
            // Unlike the BacklightCompensationOptions table, the Level descriptor is flagged
            // isNullable; Mode uses OFF as its enum default and EnumXml for its value list.
            return new XmlMember[] {
                new XmlMember("Mode", XmlMemberKind.Element, typeof(BacklightCompensationMode[]), typeof(BacklightCompensationMode),
                    XmlValueKind.Enum, isArray: true, xmlName: "Mode", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 0,
                    getFunc: o => ((BacklightCompensationOptions20)o).Mode,
                    setFunc: (o, v) => ((BacklightCompensationOptions20)o).Mode = (BacklightCompensationMode[])v!,
                    emptyArray: () => new BacklightCompensationMode[0], enumDefault: () => (object)BacklightCompensationMode.OFF,
                    newArray: n => new BacklightCompensationMode[n], enumValues: () => EnumXml.ValuesOfBacklightCompensationMode()),
                new XmlMember("Level", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
                    XmlValueKind.Contract, xmlName: "Level", xmlNamespace: "http://www.onvif.org/ver10/schema", order: 1, isNullable: true,
                    getFunc: o => ((BacklightCompensationOptions20)o).Level,
                    setFunc: (o, v) => ((BacklightCompensationOptions20)o).Level = (FloatRange)v!,
                    createContract: () => new FloatRange(),
                    defaultValue: () => new FloatRange()),
            };
        }
    }
}
