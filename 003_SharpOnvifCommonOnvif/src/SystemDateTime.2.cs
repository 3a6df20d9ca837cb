/*
 * Maps a device's date and time settings to and from XML in the ONVIF schema namespace.
 * WriteXmlAttributes emits the captured extra attributes, and WriteXmlContent then writes the six
 * child elements in the same sequence as their Order values. On reading, ReadXmlAttribute sends
 * every attribute into AnyAttr, ReadXmlElement fills one field per recognised child, and
 * EndXmlRead trims the attribute array that ReadXmlAttribute built up. Nested values are handed to
 * OnvifTimeZone, OnvifDateTime and SystemDateTimeExtension, which read and write their own
 * content.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The SystemDateTime element contains information about date and time configuration of a device.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemDateTime : XmlContract
    {

        /// <summary>
        /// Held as the enum value and turned into XML text only through EnumXml: ToXml on write,
        /// ParseSetDateTimeType on read.
        /// </summary>
        private SetDateTimeType dateTimeTypeField;

        private bool daylightSavingsField;

        private OnvifTimeZone timeZoneField;

        private OnvifDateTime uTCDateTimeField;

        private OnvifDateTime localDateTimeField;

        private SystemDateTimeExtension extensionField;

        /// <summary>
        /// Holds attributes that no named property maps; it is filled one entry at a time while
        /// reading and written back as it stands.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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
    /// Reports the type name and namespace for this class; both agree with the XmlType attribute on
    /// the class.
    /// </summary>
    protected override string XmlTypeName
    {
        get { return "SystemDateTime"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    /// <summary>
    /// Only the open attributes are written, because this class maps no named attributes.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes elements in Order 0 to 5. UTCDateTime and LocalDateTime share the type name DateTime,
    /// so on reading they are told apart by their element names alone.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DateTimeType", EnumXml.ToXml(this.dateTimeTypeField));
        // DaylightSavings is a plain bool with no Specified flag, so it is always passed to the
        // writer, even when it is false.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DaylightSavings", writer.ToXml(this.daylightSavingsField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "TimeZone", this.timeZoneField, "http://www.onvif.org/ver10/schema", "TimeZone");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "UTCDateTime", this.uTCDateTimeField, "http://www.onvif.org/ver10/schema", "DateTime");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "LocalDateTime", this.localDateTimeField, "http://www.onvif.org/ver10/schema", "DateTime");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "SystemDateTimeExtension");
    }

    /// <summary>
    /// Accepts and appends every attribute and returns true for each one, so no attribute is
    /// refused here.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Matches the local name first and then requires the ONVIF schema namespace. A known name in
    /// another namespace breaks out of the switch and returns false, like an unknown element. For
    /// example, a DaylightSavings element in a vendor namespace leaves daylightSavingsField
    /// unchanged.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "DateTimeType":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // A repeated element overwrites the earlier value, so the last one read wins.
                this.dateTimeTypeField = EnumXml.ParseSetDateTimeType(reader.ReadElementText());
                return true;
            case "DaylightSavings":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.daylightSavingsField = reader.ToBoolean(reader.ReadElementText());
                return true;
            case "TimeZone":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The factory builds each nested object, which then fills itself from the reader.
                this.timeZoneField = reader.ReadElementObject<OnvifTimeZone>(() => new OnvifTimeZone());
                return true;
            case "UTCDateTime":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.uTCDateTimeField = reader.ReadElementObject<OnvifDateTime>(() => new OnvifDateTime());
                return true;
            case "LocalDateTime":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.localDateTimeField = reader.ReadElementObject<OnvifDateTime>(() => new OnvifDateTime());
                return true;
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.extensionField = reader.ReadElementObject<SystemDateTimeExtension>(() => new SystemDateTimeExtension());
                return true;
        }
        return false;
    }

    /// <summary>
    /// Trims the array that ReadXmlAttribute grew one entry at a time; Trim takes it by reference
    /// so it can put a new array in place.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }
    }
}
