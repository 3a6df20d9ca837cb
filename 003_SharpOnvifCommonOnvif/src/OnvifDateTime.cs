/*
 * Models an ONVIF schema DateTime as a Time child followed by a Date child, each a nested
 * XmlContract. WriteXmlContent emits them in that fixed order. ReadXmlElement accepts each child
 * only in the ONVIF schema namespace and builds a fresh object for it. Any other element gets
 * false and is not stored.
 */
#nullable disable

using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OnvifDateTime : XmlContract
    {
        private Time timeField;

        private Date dateField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Time Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Date Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "DateTime";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// This order matches the Order values on the properties: Time (0) before Date (1).
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Time", this.timeField, "http://www.onvif.org/ver10/schema", "Time");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Date", this.dateField, "http://www.onvif.org/ver10/schema", "Date");
        }

        /// <summary>
        /// Matching uses the exact local name and an ordinal == on the namespace, so a Time in any
        /// other namespace returns false. Unlike a catch-all type, no unknown element is kept.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Time":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory gives ReadElementObject a fresh Time; a second Time element
                        // overwrites the first, because the field is simply reassigned.
                        this.timeField = reader.ReadElementObject(() => new Time());
                        return true;
                    }
                    return false;
                case "Date":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dateField = reader.ReadElementObject(() => new Date());
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Cached after the first call; concurrent first callers may each build a table, but all
        /// receive the one that is stored.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() =>
            s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new OnvifDateTime();

        /// <summary>
        /// Both members are Contract-kind elements in the ONVIF schema namespace, at orders 0 and
        /// 1, with factories that create new Time and Date objects.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember(@"Time", XmlMemberKind.Element, typeof(Time), typeof(Time), XmlValueKind.Contract, false, @"Time", @"http://www.onvif.org/ver10/schema", 0, false, o => ((OnvifDateTime)o).Time, (o, v) => ((OnvifDateTime)o).Time = (Time)v, null, null, () => new Time(), () => new Time(), null, null, null, null), new XmlMember(@"Date", XmlMemberKind.Element, typeof(Date), typeof(Date), XmlValueKind.Contract, false, @"Date", @"http://www.onvif.org/ver10/schema", 1, false, o => ((OnvifDateTime)o).Date, (o, v) => ((OnvifDateTime)o).Date = (Date)v, null, null, () => new Date(), () => new Date(), null, null, null, null) };
    }
}
