/*
 * Carries a calendar date as three separate integers, Year, Month and Day, in the ONVIF schema
 * namespace and converts them to and from child elements. WriteXmlContent always writes all three
 * in schema order. ReadXmlElement takes each one back by name and parses it with ToInt32. The
 * values are stored as given; nothing in this class checks the calendar.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Date : XmlContract
    {
        /// <summary>
        /// Plain ints, so an unset Date holds 0 in all three fields.
        /// </summary>
        private int yearField;
        private int monthField;
        private int dayField;
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public int Year
        {
            get
            {
                return this.yearField;
            }
            set
            {
                this.yearField = value;
            }
        }
        [XmlElement(Order=1)]
        public int Month
        {
            get
            {
                return this.monthField;
            }
            set
            {
                this.monthField = value;
            }
        }
        [XmlElement(Order=2)]
        public int Day
        {
            get
            {
                return this.dayField;
            }
            set
            {
                this.dayField = value;
            }
        }

        protected override string XmlTypeName => "Date";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // All three are written every time, even when unset: a new Date writes Year, Month and
            // Day from the value 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Year", writer.ToXml(this.yearField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Month", writer.ToXml(this.monthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Day", writer.ToXml(this.dayField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each element is matched by name, so the three may arrive in any order, and a
            // repeated Year overwrites the earlier value.
            switch (reader.LocalName)
            {
                case "Year":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Month 13 or Day 0 is stored exactly as parsed, because nothing here
                        // checks that the three values form a real date.
                        this.yearField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Month":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.monthField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Day":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dayField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Unknown names, and the right names in another namespace, fall through to false.
            return false;
        }

        /// <summary>
        /// Built once on first use; if threads race, all callers still receive the same stored
        /// array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Date();

        /// <summary>
        /// Orders 0 to 2 match the XmlElement Order values on the properties, and each default
        /// factory yields 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("Year", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Year", "http://www.onvif.org/ver10/schema", 0, false, o => ((Date)o).Year, (o, v) => ((Date)o).Year = (System.Int32)v, null, null, () => default(System.Int32), () => default(System.Int32)),
            new XmlMember("Month", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Month", "http://www.onvif.org/ver10/schema", 1, false, o => ((Date)o).Month, (o, v) => ((Date)o).Month = (System.Int32)v, null, null, () => default(System.Int32), () => default(System.Int32)),
            new XmlMember("Day", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Day", "http://www.onvif.org/ver10/schema", 2, false, o => ((Date)o).Day, (o, v) => ((Date)o).Day = (System.Int32)v, null, null, () => default(System.Int32), () => default(System.Int32)),
        ];
    }
}
