/*
 * Maps the AnalyticsStateInformation schema type, which pairs an analytics engine control token
 * string with a nested AnalyticsState and keeps unknown elements and attributes. Writing emits the
 * token, then the State object under its schema type name, then the kept elements. Reading creates
 * the nested AnalyticsState through ReadElementObject and routes every unmatched element and
 * attribute into the catch-all arrays.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsStateInformation : SharpOnvifCommon.Xml.XmlContract
{
    
    private string analyticsEngineControlTokenField;
    
    private AnalyticsState stateField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order=0)]
    public string AnalyticsEngineControlToken
    {
        get { return this.analyticsEngineControlTokenField; }
        set { this.analyticsEngineControlTokenField = value; }
    }
    
    [System.Xml.Serialization.XmlElement(Order=1)]
    public AnalyticsState State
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
        get { return "AnalyticsStateInformation"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // No base attributes exist here, so only the kept unknown attributes are written.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The order follows the properties: token first, then State with schema type
        // AnalyticsState, then unknown elements.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnalyticsEngineControlToken", this.analyticsEngineControlTokenField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "State", this.stateField, "http://www.onvif.org/ver10/schema", "AnalyticsState");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute is stored and reported as handled.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both names must also be in the ONVIF schema namespace; otherwise the switch is left and
        // the element is kept in anyField.
        switch (reader.LocalName)
        {
            case "AnalyticsEngineControlToken":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                // A later duplicate token element replaces the earlier value.
                this.analyticsEngineControlTokenField = reader.ReadElementText();
                return true;
            case "State":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                // A second State element replaces the first nested object rather than merging into
                // it.
                this.stateField = reader.ReadElementObject<AnalyticsState>(() => new AnalyticsState());
                return true;
        }
        // Every other element is stored, so true is always returned.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both catch-all arrays are trimmed once after reading ends.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
