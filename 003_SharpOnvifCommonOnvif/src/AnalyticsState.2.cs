/*
 * Maps the AnalyticsState schema type, keeping Error and State as plain strings along with
 * catch-all arrays for other elements and attributes. Writing emits the kept attributes, then
 * Error, State and the kept elements in that order. Reading accepts Error and State in any order
 * and stores everything else.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsState : SharpOnvifCommon.Xml.XmlContract
{
    
    private string errorField;
    
    private string stateField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order=0)]
    public string Error
    {
        get { return this.errorField; }
        set { this.errorField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order=1)]
    public string State
    {
        get { return this.stateField; }
        set { this.stateField = value; }
    }

    [System.Xml.Serialization.XmlAnyElement(Order=2)]
    public System.Xml.XmlElement[] Any
    {
        get { return this.anyField; }
        set { this.anyField = value; }
    }
    
    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName
    {
        get { return "AnalyticsState"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Error is written before State, matching Order values 0 and 1. Both are written as text
        // without any check of their content.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", this.errorField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", this.stateField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // No base class claims attributes here, so all of them go to anyAttrField.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // An Error or State element outside the ONVIF schema namespace breaks out of the switch
        // and is kept in anyField like any unknown element.
        switch (reader.LocalName)
        {
            case "Error":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                // A repeated Error element overwrites the earlier value, so the last one read
                // wins; State behaves the same way.
                this.errorField = reader.ReadElementText();
                return true;
            case "State":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.stateField = reader.ReadElementText();
                return true;
        }
        // Nothing is declined: every unmatched element is stored and true is returned.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays may have been grown by Append during reading, so each is passed to Trim.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
