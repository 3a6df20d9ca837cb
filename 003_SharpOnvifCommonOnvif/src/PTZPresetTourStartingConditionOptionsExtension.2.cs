/*
 * Carries the open extension content of the preset tour starting-condition options as raw
 * XmlElement nodes and writes them out in order through writer.WriteAny. ReadXmlElement appends
 * every child element to anyField, whatever its name or namespace. EndXmlRead then passes that
 * array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Extension point for PTZPresetTourStartingConditionOptions inside namespace http://www.onvif.org/ver10/schema 
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourStartingConditionOptionsExtension : XmlContract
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
            return "PTZPresetTourStartingConditionOptionsExtension";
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
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        // Returning true for every child means no element inside this extension is left unclaimed.
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}
