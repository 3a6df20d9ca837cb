/*
 * Carries only extension content: every child element read is appended to anyField, and writing
 * emits those elements back, so whatever the type is given passes through without interpretation.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GenericEapPwdConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
{
    
    private System.Xml.XmlElement[] anyField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

    protected override string XmlTypeName => "GenericEapPwdConfigurationExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // No child has a name here, so no name or namespace check is made and true is always
        // returned.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Passes anyField by reference so the reader may replace the array after reading.
        reader.Trim(ref this.anyField);
    }
}
