/*
 * Maps the ONVIF schema's SystemDateTime element to and from XML through the XmlContract hooks.
 * The element holds a time-setting mode, a daylight-saving flag, a time zone, UTC and local clock
 * values, and an extension. Writing emits the six child elements in the fixed order 0 to 5, plus
 * any extra attributes. Reading goes element by element through ReadXmlElement and attribute by
 * attribute through ReadXmlAttribute, and EndXmlRead trims the attribute array those calls
 * collected. The nested time zone, date-time and extension values are built by their own contract
 * classes through ReadElementObject, and a static XmlMember table describes the same members for
 * code driven by metadata.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The namespace here serves only the System.Xml.Serialization attributes; the hand-written
    /// read and write methods repeat it as string literals, so a change in one place must be copied
    /// to the others.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemDateTime : XmlContract
    {
        private SetDateTimeType dateTimeTypeField;
        private bool daylightSavingsField;
        private OnvifTimeZone timeZoneField;
        private OnvifDateTime uTCDateTimeField;
        private OnvifDateTime localDateTimeField;
        private SystemDateTimeExtension extensionField;
        /// <summary>
        /// Collects every attribute given to ReadXmlAttribute, since that method accepts attributes
        /// without checking their names.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        /// <summary>
        /// Cache of member descriptors, shared by all instances and filled by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The Order values on these properties match the call sequence in WriteXmlContent and the
        /// order numbers in BuildXmlMembers, so all three must be changed together.
        /// </summary>
        [XmlElement(Order = 0)]
        public SetDateTimeType DateTimeType
        {
            get
            {
                return this.dateTimeTypeField;
            }
            set
            {
                this.dateTimeTypeField = value;
            }
        }

        [XmlElement(Order = 1)]
        public bool DaylightSavings
        {
            get
            {
                return this.daylightSavingsField;
            }
            set
            {
                this.daylightSavingsField = value;
            }
        }

        [XmlElement(Order = 2)]
        public OnvifTimeZone TimeZone
        {
            get
            {
                return this.timeZoneField;
            }
            set
            {
                this.timeZoneField = value;
            }
        }

        [XmlElement(Order = 3)]
        public OnvifDateTime UTCDateTime
        {
            get
            {
                return this.uTCDateTimeField;
            }
            set
            {
                this.uTCDateTimeField = value;
            }
        }

        [XmlElement(Order = 4)]
        public OnvifDateTime LocalDateTime
        {
            get
            {
                return this.localDateTimeField;
            }
            set
            {
                this.localDateTimeField = value;
            }
        }

        [XmlElement(Order = 5)]
        public SystemDateTimeExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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
        /// Schema type name and namespace as literals, matching the XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeName { get { return "SystemDateTime"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes back whatever attributes ReadXmlAttribute kept in anyAttrField, so extra
        /// attributes read from input appear again on output.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits the elements in schema order. Enum and bool values are turned into text first,
        /// through EnumXml.ToXml and writer.ToXml. Nested contracts are passed whole, with the
        /// element name and their schema type name.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DateTimeType", EnumXml.ToXml(this.dateTimeTypeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DaylightSavings", writer.ToXml(this.daylightSavingsField));
            // The schema type name TimeZone differs from the C# class OnvifTimeZone; the string is
            // what gets passed, not the class name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TimeZone", this.timeZoneField, "http://www.onvif.org/ver10/schema", "TimeZone");
            // UTCDateTime and LocalDateTime share the schema type DateTime, so only the element
            // name tells them apart.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "UTCDateTime", this.uTCDateTimeField, "http://www.onvif.org/ver10/schema", "DateTime");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "LocalDateTime", this.localDateTimeField, "http://www.onvif.org/ver10/schema", "DateTime");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SystemDateTimeExtension");
        }

        /// <summary>
        /// Appends each attribute to anyAttrField whatever its name or namespace, and always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// Dispatches on the local name, then checks the namespace. A known name in a different
        /// namespace breaks out of the switch and ends with false, as does any unknown name. For
        /// example, DaylightSavings in the ONVIF schema namespace sets the flag from its text via
        /// reader.ToBoolean, while the same name in another namespace is not stored. Unlike
        /// SystemLogUri, nothing here collects unknown elements.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A null local name becomes the empty string, which matches no case and so leads to
            // false.
            switch (reader.LocalName ?? "")
            {
                case "DateTimeType":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dateTimeTypeField = EnumXml.ParseSetDateTimeType(reader.ReadElementText());
                        return true;
                    }

                    break;
                case "DaylightSavings":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.daylightSavingsField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }

                    break;
                case "TimeZone":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Nested contracts are read by ReadElementObject, which is given a factory
                        // for the instance it fills.
                        this.timeZoneField = reader.ReadElementObject(() => new OnvifTimeZone());
                        return true;
                    }

                    break;
                case "UTCDateTime":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.uTCDateTimeField = reader.ReadElementObject(() => new OnvifDateTime());
                        return true;
                    }

                    break;
                case "LocalDateTime":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.localDateTimeField = reader.ReadElementObject(() => new OnvifDateTime());
                        return true;
                    }

                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new SystemDateTimeExtension());
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Passes the attribute array grown by ReadXmlAttribute to reader.Trim; there is no element
        /// array, because unknown elements are not kept.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Returns the cached table once it is set. Otherwise LazyInitializer.EnsureInitialized
        /// stores a single built array, so even if racing threads each run BuildXmlMembers, every
        /// caller gets the same stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// The instance property returns the static table, so every SystemDateTime shares one
        /// member list.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh empty instance, which lets shared code create this type through the base
        /// class.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new SystemDateTime();
        }

        /// <summary>
        /// Describes each member with its element name, kind, C# type, namespace, order number, and
        /// getter and setter lambdas that cast the target object. The DateTimeType entry supplies
        /// Manual from its value factories and lists legal values through
        /// EnumXml.ValuesOfSetDateTimeType. The contract entries supply factories for new nested
        /// instances. The AnyAttr entry has an empty name, a null namespace and the array factory n
        /// =&gt; new XmlAttribute[n].
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("DateTimeType", XmlMemberKind.Element, typeof(SetDateTimeType), typeof(SetDateTimeType), XmlValueKind.Enum, false, "DateTimeType", "http://www.onvif.org/ver10/schema", 0, false, o => ((SystemDateTime) o).DateTimeType, (o, v) => ((SystemDateTime) o).DateTimeType = (SetDateTimeType) v, null, null, () => SetDateTimeType.Manual, () => SetDateTimeType.Manual, null, () => EnumXml.ValuesOfSetDateTimeType(), null, null),
                new XmlMember("DaylightSavings", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "DaylightSavings", "http://www.onvif.org/ver10/schema", 1, false, o => ((SystemDateTime)o).DaylightSavings, (o, v) => ((SystemDateTime)o).DaylightSavings = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new XmlMember("TimeZone", XmlMemberKind.Element, typeof(OnvifTimeZone), typeof(OnvifTimeZone), XmlValueKind.Contract, false, "TimeZone", "http://www.onvif.org/ver10/schema", 2, true, o => ((SystemDateTime)o).TimeZone, (o, v) => ((SystemDateTime)o).TimeZone = (OnvifTimeZone)v, null, null, () => new OnvifTimeZone(), () => new OnvifTimeZone(), null, null, null, null),
                new XmlMember("UTCDateTime", XmlMemberKind.Element, typeof(OnvifDateTime), typeof(OnvifDateTime), XmlValueKind.Contract, false, "UTCDateTime", "http://www.onvif.org/ver10/schema", 3, true, o => ((SystemDateTime)o).UTCDateTime, (o, v) => ((SystemDateTime)o).UTCDateTime = (OnvifDateTime)v, null, null, () => new OnvifDateTime(), () => new OnvifDateTime(), null, null, null, null),
                new XmlMember("LocalDateTime", XmlMemberKind.Element, typeof(OnvifDateTime), typeof(OnvifDateTime), XmlValueKind.Contract, false, "LocalDateTime", "http://www.onvif.org/ver10/schema", 4, true, o => ((SystemDateTime)o).LocalDateTime, (o, v) => ((SystemDateTime)o).LocalDateTime = (OnvifDateTime)v, null, null, () => new OnvifDateTime(), () => new OnvifDateTime(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(SystemDateTimeExtension), typeof(SystemDateTimeExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true, o => ((SystemDateTime)o).Extension, (o, v) => ((SystemDateTime)o).Extension = (SystemDateTimeExtension)v, null, null, () => new SystemDateTimeExtension(), () => new SystemDateTimeExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((SystemDateTime)o).AnyAttr, (o, v) => ((SystemDateTime)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
            };
        }
    }
}
