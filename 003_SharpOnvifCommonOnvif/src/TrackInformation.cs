/*
 * Holds one ONVIF TrackInformation record and moves it to and from XML in the ver10 schema
 * namespace. Writing emits the attributes from AnyAttr first. It then writes TrackToken,
 * TrackType, Description, DataFrom and DataTo in that order, followed by any extra elements.
 * Reading sends every attribute into AnyAttr. Each child element goes into its named field, or
 * into Any when its name or namespace is not matched, so no child element makes ReadXmlElement
 * return false. EndXmlRead trims the two catch-all arrays, and a shared, lazily built XmlMember
 * table describes the same members for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <summary>
    /// The Order values 0 to 5 on the properties match the write order in WriteXmlContent and the
    /// order numbers in BuildXmlMembers. Changing one without the others lets the attribute
    /// metadata and the hand-written code disagree.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class TrackInformation : XmlContract
    {
        
        private string trackTokenField;
        
        private TrackType trackTypeField;
        
        private string descriptionField;
        
        /// <summary>
        /// DataFrom and DataTo are non-nullable, so a record read without those elements keeps
        /// default(DateTime). WriteXmlContent passes both to the writer unconditionally.
        /// </summary>
        private System.DateTime dataFromField;
        
        private System.DateTime dataToField;
        
        /// <summary>
        /// Collects the child elements that ReadXmlElement does not map to a named field, in
        /// reading order. WriteXmlContent writes them after DataTo.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute read on this element; the type has no named attribute, so all
        /// of them land here.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Member table shared by all instances and built on the first call to GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public string TrackToken
        {
            get
            {
                return this.trackTokenField;
            }
            set
            {
                this.trackTokenField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public TrackType TrackType
        {
            get
            {
                return this.trackTypeField;
            }
            set
            {
                this.trackTypeField = value;
            }
        }
        
        [XmlElement(Order=2)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        [XmlElement(Order=3)]
        public System.DateTime DataFrom
        {
            get
            {
                return this.dataFromField;
            }
            set
            {
                this.dataFromField = value;
            }
        }
        
        [XmlElement(Order=4)]
        public System.DateTime DataTo
        {
            get
            {
                return this.dataToField;
            }
            set
            {
                this.dataToField = value;
            }
        }
        
        [XmlAnyElement(Order=5)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Element name and namespace the base class uses for this type; they pair with the
        /// namespace in the XmlType attribute above.
        /// </summary>
        protected override string XmlTypeName => "TrackInformation"; 
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Writes the five named elements in schema order before the extension elements. TrackType
        /// goes through EnumXml and the two dates through writer.ToXml, so their text form is
        /// decided there rather than here.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackType", EnumXml.ToXml(this.trackTypeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Description", this.descriptionField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataFrom", writer.ToXml(this.dataFromField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataTo", writer.ToXml(this.dataToField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Returns true for every attribute after appending it to AnyAttr; no attribute is treated
        /// as unknown.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Matches on local name first, then checks the namespace. A known name in another
        /// namespace breaks out of the switch and is kept in Any like any unknown element. For
        /// example, a TrackToken element in a vendor namespace is stored verbatim instead of
        /// setting TrackToken. Returns true in every case.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "TrackToken":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // A duplicate element overwrites the earlier value; the same holds for every
                    // named case below.
                    this.trackTokenField = reader.ReadElementText();
                    return true;
                case "TrackType":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The text goes through EnumXml.ParseTrackType, which decides what happens to
                    // a value it does not recognise.
                    this.trackTypeField = EnumXml.ParseTrackType(reader.ReadElementText());
                    return true;
                case "Description":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.descriptionField = reader.ReadElementText();
                    return true;
                case "DataFrom":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The element text is converted by reader.ToDateTime, which sets the accepted
                    // date format on read.
                    this.dataFromField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                case "DataTo":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.dataToField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                default:    break;
            }
            // Reached both for unknown names and for known names in a foreign namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after reading and trims the arrays that Append built up for Any and AnyAttr.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Once the field is set, the ??= skips the interlocked path. EnsureInitialized stores a
        /// single array even if two threads race, though BuildXmlMembers may then run more than
        /// once.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new TrackInformation();
        /// <summary>
        /// Lists one XmlMember per property with its getter, setter and defaults. TrackType
        /// defaults to TrackType.Video and the dates to default(DateTime). The catch-all arrays
        /// default to empty arrays rather than null.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember("TrackToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "TrackToken", "http://www.onvif.org/ver10/schema", 0, false,
                    getValue: o => ((TrackInformation)o).TrackToken,
                    setValue: (o, v) => ((TrackInformation)o).TrackToken = (string)v),
                new XmlMember("TrackType", XmlMemberKind.Element, typeof(TrackType), typeof(TrackType), XmlValueKind.Enum, false, "TrackType", "http://www.onvif.org/ver10/schema", 1, false,
                    getValue: o => ((TrackInformation)o).TrackType,
                    setValue: (o, v) => ((TrackInformation)o).TrackType = (TrackType)v,
                    defaultValue: () => TrackType.Video,
                    getEnumValue: () => TrackType.Video,
                    getEnumValues: () => EnumXml.ValuesOfTrackType()),
                new XmlMember("Description", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Description", "http://www.onvif.org/ver10/schema", 2, false,
                    getValue: o => ((TrackInformation)o).Description,
                    setValue: (o, v) => ((TrackInformation)o).Description = (string)v),
                new XmlMember("DataFrom", XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "DataFrom", "http://www.onvif.org/ver10/schema", 3, false,
                    getValue: o => ((TrackInformation)o).DataFrom,
                    setValue: (o, v) => ((TrackInformation)o).DataFrom = (System.DateTime)v,
                    defaultValue: () => default(System.DateTime),
                    getPrimitiveValue: () => default(System.DateTime)),
                new XmlMember("DataTo", XmlMemberKind.Element, typeof(System.DateTime), typeof(System.DateTime), XmlValueKind.Primitive, false, "DataTo", "http://www.onvif.org/ver10/schema", 4, false,
                    getValue: o => ((TrackInformation)o).DataTo,
                    setValue: (o, v) => ((TrackInformation)o).DataTo = (System.DateTime)v,
                    defaultValue: () => default(System.DateTime),
                    getPrimitiveValue: () => default(System.DateTime)),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 5, false,
                    getValue: o => ((TrackInformation)o).Any,
                    setValue: (o, v) => ((TrackInformation)o).Any = (System.Xml.XmlElement[])v,
                    getDefaultArray: () => new System.Xml.XmlElement[0],
                    createArray: n => new System.Xml.XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    getValue: o => ((TrackInformation)o).AnyAttr,
                    setValue: (o, v) => ((TrackInformation)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    getDefaultArray: () => new System.Xml.XmlAttribute[0],
                    createArray: n => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
