/*
 * Wraps a sequence of SystemLogUri entries, each written and read as a SystemLog element in the
 * ONVIF schema namespace, with the array order matching the document order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// List of system log URIs.
    /// </summary>
    [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemLogUriList : XmlContract
    {

        private SystemLogUri[] systemLogField;

        [XmlElementAttribute("SystemLog", Order=0)]
        public SystemLogUri[] SystemLog
        {
            get
            {
                return this.systemLogField;
            }
            set
            {
                this.systemLogField = value;
            }
        }

    protected override string XmlTypeName
    {
        get { return "SystemLogUriList"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    /// <summary>
    /// A null array writes no SystemLog elements; otherwise each entry becomes one element, written
    /// in array order.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        if (this.systemLogField != null)
        {
            for (int i = 0; i < this.systemLogField.Length; i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "SystemLog", this.systemLogField[i], "http://www.onvif.org/ver10/schema", "SystemLogUri");
            }
        }
    }

    /// <summary>
    /// Each matching element is read as a new SystemLogUri and appended, so document order is kept;
    /// any other element returns false.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.LocalName == "SystemLog" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
        {
            reader.Append(ref this.systemLogField, reader.ReadElementObject<SystemLogUri>(() => new SystemLogUri()));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trims the array built up by the Append calls.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.systemLogField);
    }
    }
}
