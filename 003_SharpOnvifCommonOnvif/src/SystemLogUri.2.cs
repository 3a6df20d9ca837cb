/*
 * Maps one system log entry, a log type plus a URI string, to and from ONVIF schema XML. Type and
 * Uri go to typed fields, every other child element lands in Any, and every attribute goes to
 * AnyAttr. Writing emits the attributes first, then Type, Uri and the kept extra elements in that
 * order, and EndXmlRead trims both open arrays.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Contains system log information.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemLogUri : XmlContract
    {

        /// <summary>
        /// Stored as an enum value and converted through EnumXml in both directions.
        /// </summary>
        private SystemLogType typeField;

        /// <summary>
        /// Kept as the raw element text; this class does no URI parsing or checking.
        /// </summary>
        private string uriField;

        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SystemLogType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    protected override string XmlTypeName
    {
        get { return "SystemLogUri"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Uri", this.uriField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// This method never returns false. A Type or Uri element outside the ONVIF namespace breaks
    /// out of the switch and is kept in Any along with unknown elements. For example, reading Type,
    /// Uri and then a vendor Note element sets typeField and uriField and leaves an Any array with
    /// one element.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Type":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.typeField = EnumXml.ParseSystemLogType(reader.ReadElementText());
                return true;
            case "Uri":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.uriField = reader.ReadElementText();
                return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims both arrays grown by Append; the two trims are independent of each other.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    }
}
