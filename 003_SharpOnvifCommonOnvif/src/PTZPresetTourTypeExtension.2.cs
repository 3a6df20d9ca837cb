/*
 * Holds extension content for a preset tour type as raw XmlElement nodes and writes them through
 * writer.WriteAny. Reading takes each child element, whatever its name or namespace, and adds it
 * to anyField through reader.Append. EndXmlRead passes that array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Extension point for PTZPresetTourType inside namespace http://www.onvif.org/ver10/schema 
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourTypeExtension : XmlContract
{

    private System.Xml.XmlElement[] anyField;

    [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
            return "PTZPresetTourTypeExtension";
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
        // Returns true for every child without examining it, so no element inside this extension
        // falls through to other handling.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}
