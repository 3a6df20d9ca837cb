/*
 * Holds an hour, minute and second as plain integers and maps them to three child elements in the
 * ONVIF schema namespace. WriteXmlContent always emits all three, converting each through the
 * writer's ToXml. ReadXmlElement parses each one back with the reader's ToInt32. No range is
 * enforced here, so any int value is written and read as it stands. The static member table
 * describes the three fields, in the same order, for code driven by descriptors.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Time : XmlContract
    {

        /// <summary>
        /// Zero until set or read. Because there is no Specified flag, a value of 0 is still
        /// written as an element.
        /// </summary>
        private int hourField;

        private int minuteField;

        private int secondField;

        /// <remarks/>
        [XmlElement(Order=0)]
        public int Hour
        {
            get
            {
                return this.hourField;
            }
            set
            {
                this.hourField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=1)]
        public int Minute
        {
            get
            {
                return this.minuteField;
            }
            set
            {
                this.minuteField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=2)]
        public int Second
        {
            get
            {
                return this.secondField;
            }
            set
            {
                this.secondField = value;
            }
        }

        protected override string XmlTypeName { get { return "Time"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements go out in the order Hour, Minute, Second, following the Order 0 to 2
            // attributes. For 13:05:09 the output is Hour 13, Minute 5, Second 9, each as the text
            // ToXml produces.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Hour", writer.ToXml(this.hourField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Minute", writer.ToXml(this.minuteField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Second", writer.ToXml(this.secondField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A known local name in a different namespace breaks out of the switch and reaches
            // return false, the same as an unknown name. A repeated element overwrites the earlier
            // value.
            switch (reader.LocalName) { case "Hour": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.hourField = reader.ToInt32(reader.ReadElementText()); return true; } break; case "Minute": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.minuteField = reader.ToInt32(reader.ReadElementText()); return true; } break; case "Second": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.secondField = reader.ToInt32(reader.ReadElementText()); return true; } break; }
            return false;
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new Time(); }
        /// <summary>
        /// Each of the three entries ends with two factories returning 0, matching the int default
        /// of the fields.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() { return new XmlMember[] { new XmlMember("Hour", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Hour", "http://www.onvif.org/ver10/schema", 0, false, o => ((Time)o).Hour, (o, v) => ((Time)o).Hour = (int)v, null, null, () =>0, () => 0), new XmlMember("Minute", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Minute", "http://www.onvif.org/ver10/schema", 1, false, o => ((Time)o).Minute, (o, v) => ((Time)o).Minute = (int)v, null, null, () =>0, () => 0), new XmlMember("Second", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Second", "http://www.onvif.org/ver10/schema", 2, false, o => ((Time)o).Second, (o, v) => ((Time)o).Second = (int)v, null, null, () =>0, () => 0) }; }
    }
}
