/*
 * Holds tone compensation options in ONVIF schema XML: a repeating list of Mode strings and a bool
 * Level that is always written. Other child elements go to Any and all attributes to AnyAttr, and
 * EndXmlRead trims all three arrays that the reader grows.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The ToneCompensationOptions configuration contain options that control tone compensation.
    /// </summary>
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ToneCompensationOptions : XmlContract
    {

        private string[] modeField;

        private bool levelField;

        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        [XmlElementAttribute("Mode", Order=0)]
        public string[] Mode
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

        [XmlElementAttribute(Order=1)]
        public bool Level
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

        [XmlAnyElementAttribute(Order=2)]
        public XmlElement[] Any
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

        [XmlAnyAttributeAttribute()]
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

    protected override string XmlTypeName
    {
        get { return "ToneCompensationOptions"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// A null Mode array writes no Mode elements. For example, modes {"Off","On"} produce two Mode
    /// elements, then Level, then any extra elements.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        if (this.modeField != null)
        {
            for (int i = 0; i < this.modeField.Length; i++)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField[i]);
            }
        }
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each Mode element is appended rather than assigned, so repeated Mode elements build the list
    /// in document order. A Mode or Level element in another namespace ends up in Any, and true is
    /// returned for every element.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                reader.Append(ref this.modeField, reader.ReadElementText());
                return true;
            case "Level":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.levelField = reader.ToBoolean(reader.ReadElementText());
                return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims each array grown by Append: modes, extra elements and attributes.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.modeField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    }
}
