/*
 * Keeps the extension content of a preset tour status as raw XmlElement nodes and writes them back
 * through writer.WriteAny. Reading accepts each child element regardless of name or namespace and
 * appends it to anyField. EndXmlRead then passes that array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Extension point for PTZPresetTourStatus inside namespace http://www.onvif.org/ver10/schema 
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourStatusExtension : XmlContract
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
            return "PTZPresetTourStatusExtension";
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
        // Because this returns true unconditionally, any unknown element inside the extension is
        // stored here instead of being left unclaimed.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}
