/*
 * Holds extension content for ToneCompensation as raw XML elements, keeping every child element on
 * read and writing them back unchanged.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ToneCompensationExtension : XmlContract
    {

        private XmlElement[] anyField;

        [XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

    protected override string XmlTypeName
    {
        get { return "ToneCompensationExtension"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Takes every child element whatever its name or namespace, appends it to Any and returns
    /// true, even though the Any attribute names the ONVIF namespace.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims the array built up by Append.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
    }
}
