/*
 * Maps a topic expression, made of mixed XML content and a Dialect attribute, in the OASIS wsn/b-2
 * namespace. Text and child nodes are collected into one XmlNode array in the order read, so text
 * and elements stay interleaved. Dialect is the only named attribute; other attributes go to
 * AnyAttr, and EndXmlRead trims both arrays.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionType : XmlContract
    {

        /// <summary>
        /// Holds text and element nodes together, because the property carries both XmlText and
        /// XmlAnyElement.
        /// </summary>
        private XmlNode[] anyField;

        private string dialectField;

        private XmlAttribute[] anyAttrField;

        [XmlTextAttribute()]
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public XmlNode[] Any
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

        [XmlAttributeAttribute(DataType="anyURI")]
        public string Dialect
        {
            get
            {
                return this.dialectField;
            }
            set
            {
                this.dialectField = value;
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
        get { return "TopicExpressionType"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://docs.oasis-open.org/wsn/b-2"; }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Writes Dialect with a null namespace, which matches the read test that accepts only an
        // unqualified Dialect attribute.
        writer.WriteAttributeString(null, "Dialect", this.dialectField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// A Dialect attribute that has a namespace is not taken as the dialect; it goes into AnyAttr
    /// with the others. A repeated unqualified Dialect overwrites the earlier value.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        if (reader.LocalName == "Dialect" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.dialectField = reader.AttributeValue;
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref this.anyField, reader.ReadAnyNode());
        return true;
    }

    /// <summary>
    /// Text is wrapped in a text node and appended to the same array as the elements. For example,
    /// an expression of text, then an element, then more text keeps three nodes in that order.
    /// </summary>
    protected override void ReadXmlText(IXmlReader reader, string text)
    {
        reader.Append(ref this.anyField, reader.CreateTextNode(text));
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    }
}
