/*
 * Keeps the extension content of the PTZ spaces as raw XmlElement nodes and writes them back in
 * order through writer.WriteAny. ReadXmlElement appends each child element to anyField, whatever
 * its name or namespace. EndXmlRead then passes the array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Extension point for PTZSpaces inside namespace http://www.onvif.org/ver10/schema 
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZSpacesExtension : XmlContract
{

    private System.Xml.XmlElement[] anyField;

    [XmlAnyElement(Order=0)]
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

    protected override string XmlTypeName
    {
        get
        {
            return "PTZSpacesExtension";
        }
    }

    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Accepts every child unconditionally, appending each in document order before returning
        // true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}
