using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Extension point that keeps every child element and attribute it is given, so content it does not
/// know survives a read and write round trip.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDImgOptionsExtension : SharpOnvifCommon.Xml.XmlContract
{
    private System.Xml.XmlElement[] anyField;
    private System.Xml.XmlAttribute[] anyAttrField;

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

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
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


    /// <summary>
    /// Gets the name of the XML type.
    /// </summary>
    protected override string XmlTypeName
    {
        get { return "OSDImgOptionsExtension"; }
    }

    /// <summary>
    /// Gets the namespace of the XML type.
    /// </summary>
    protected override string XmlTypeNamespace
    {
        get { return Namespaces.tt; }
    }
    
    /// <summary>
    /// Writes the XML encoded attributes.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes the XML encoded element.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Stored elements are written back in the order they were read.
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Reads an XML attribute.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Sets the value of a child element.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every child element is taken, whatever its name or namespace, so this method always
        // returns true.
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    
    /// <summary>
    /// Called when all of the child elements that have defined have been read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays are trimmed here, because Append grows them element by element while
        // reading.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
