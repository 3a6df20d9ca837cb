/*
 * Maps a TLS configuration, a certificate identifier plus open extension elements and attributes,
 * to and from ONVIF schema XML. CertificateID is the only named element. Every other child element
 * is collected in Any, every attribute goes to AnyAttr, and EndXmlRead trims both arrays after
 * reading.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// TLS configuration
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class TLSConfiguration : XmlContract
    {

        /// <summary>
        /// Declared with the XML token data type, but stored and written exactly as the string that
        /// was read; this class does no normalising.
        /// </summary>
        private string certificateIDField;

        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="token")]
        public string CertificateID
        {
            get
            {
                return this.certificateIDField;
            }
            set
            {
                this.certificateIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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
        get { return "TLSConfiguration"; }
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
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// A CertificateID element from another namespace breaks out of the switch and is stored in
    /// Any, so true is returned for every element. A repeated CertificateID replaces the earlier
    /// value.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "CertificateID":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.certificateIDField = reader.ReadElementText();
                return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    }
}
