/*
 * Maps a time of day as three integer elements, Hour, Minute and Second, in the ONVIF schema
 * namespace. WriteXmlContent always writes all three in that order, and ReadXmlElement converts
 * the text of each element to an int with the reader's ToInt32.
 */
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The Time data type is composed by a hour, minute and seconds
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Time : XmlContract
    {

        /// <summary>
        /// This class does no range check on hours, minutes or seconds; values such as 25 or -1 are
        /// stored and written as given.
        /// </summary>
        private int hourField;

        private int minuteField;

        private int secondField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    protected override string XmlTypeName
    {
        get { return "Time"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    /// <summary>
    /// The writer's ToXml converts each int. Because these fields have no Specified flag, a zero is
    /// written rather than left out.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Hour", writer.ToXml(this.hourField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Minute", writer.ToXml(this.minuteField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Second", writer.ToXml(this.secondField));
    }

    /// <summary>
    /// Known names outside the ONVIF namespace, and unknown names, fall through to return false. A
    /// missing element leaves its field at 0, so a Time holding only Hour 7 reads as 7:00:00.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Hour":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.hourField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Minute":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.minuteField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Second":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.secondField = reader.ToInt32(reader.ReadElementText());
                return true;
        }
        return false;
    }
    }
}
