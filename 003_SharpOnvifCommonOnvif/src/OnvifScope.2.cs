/*
 * Reads and writes an ONVIF scope as a definition kind plus a scope item string, both as
 * schema-namespace child elements. ScopeDef is converted with EnumXml.ToXml on write and
 * EnumXml.ParseScopeDefinition on read. ScopeItem passes through as element text. Any other
 * element, or either name in another namespace, makes ReadXmlElement return false.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OnvifScope : XmlContract
{
    
    /// <summary>
    /// Keeps the enum's default (zero) value if ScopeDef is absent on read, and WriteXmlContent
    /// still writes that value.
    /// </summary>
    private ScopeDefinition scopeDefField;
    
    private string scopeItemField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ScopeDefinition ScopeDef
    {
        get
        {
            return this.scopeDefField;
        }
        set
        {
            this.scopeDefField = value;
        }
    }
    
    /// <summary>
    /// The reader below does not enforce the anyURI DataType and stores ScopeItem as plain text.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=1)]
    public string ScopeItem
    {
        get
        {
            return this.scopeItemField;
        }
        set
        {
            this.scopeItemField = value;
        }
    }

    protected override string XmlTypeName => "Scope";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScopeDef", EnumXml.ToXml(this.scopeDefField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScopeItem", this.scopeItemField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "ScopeDef":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.scopeDefField = EnumXml.ParseScopeDefinition(reader.ReadElementText());
                    return true;
                }
                break;
            case "ScopeItem":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.scopeItemField = reader.ReadElementText();
                    return true;
                }
                break;
        }

        return false;
    }
}
