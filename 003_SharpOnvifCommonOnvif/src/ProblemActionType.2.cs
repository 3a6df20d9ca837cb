/*
 * Maps a WS-Addressing problem-action detail: an Action value, a SoapAction URI and extra
 * attributes, all in the WS-Addressing namespace. Writing emits the extra attributes, then Action
 * as a nested AttributedURIType and SoapAction as text. Reading fills those two fields, sends all
 * attributes to AnyAttr, and EndXmlRead passes that array to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2005/08/addressing")]
public class ProblemActionType : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// Action is a full AttributedURIType object, read and written as a nested element. SoapAction,
    /// by contrast, is plain text.
    /// </summary>
    private AttributedURIType actionField;

    private string soapActionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AttributedURIType Action
    {
        get
        {
            return this.actionField;
        }
        set
        {
            this.actionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
    public string SoapAction
    {
        get
        {
            return this.soapActionField;
        }
        set
        {
            this.soapActionField = value;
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

    protected override string XmlTypeName => "ProblemActionType";
    protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Both the Action element and its type name use the WS-Addressing namespace, not an ONVIF
        // one.
        writer.WriteElement("http://www.w3.org/2005/08/addressing", "Action", actionField, "http://www.w3.org/2005/08/addressing", "AttributedURIType");
        writer.WriteElementString("http://www.w3.org/2005/08/addressing", "SoapAction", soapActionField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Action":
                if (reader.NamespaceUri == "http://www.w3.org/2005/08/addressing")
                {
                    actionField = reader.ReadElementObject(() => new AttributedURIType());
                    return true;
                }
                break;
            case "SoapAction":
                if (reader.NamespaceUri == "http://www.w3.org/2005/08/addressing")
                {
                    // Stored as raw element text. Although the property is marked anyURI, no URI
                    // parsing happens here.
                    soapActionField = reader.ReadElementText();
                    return true;
                }
                break;
        }
        // There is no Any element field, so any other child, or Action or SoapAction in another
        // namespace, makes the method return false.
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the attribute array is passed to Trim, since this type builds no element array.
        reader.Trim(ref anyAttrField);
    }
}
