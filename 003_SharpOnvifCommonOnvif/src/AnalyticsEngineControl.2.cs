/*
 * Maps the AnalyticsEngineControl schema type to and from XML on top of ConfigurationEntity. It
 * holds engine and configuration tokens, repeated input and receiver tokens, multicast,
 * subscription and mode values, and catch-all arrays for unknown elements and attributes. Writing
 * runs the base attributes and content first, then this type's elements in a fixed sequence, then
 * the kept unknown elements. During reading, each attribute and child element passes through the
 * ReadXml overrides, which grow the repeated-value arrays one item at a time. EndXmlRead then
 * passes every such array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsEngineControl : ConfigurationEntity
{
    
    private string engineTokenField;
    
    private string engineConfigTokenField;
    
    /// <summary>
    /// Filled one element at a time through reader.Append while reading; when null, no InputToken
    /// element is written.
    /// </summary>
    private string[] inputTokenField;
    
    private string[] receiverTokenField;
    
    private MulticastConfiguration multicastField;
    
    private Config subscriptionField;
    
    private ModeOfOperation modeField;
    
    /// <summary>
    /// Receives child elements that neither this class nor the base claims, including known names
    /// in a foreign namespace, so WriteAny can emit them again after Mode.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Receives attributes that the base class declines.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order=0)]
    public string EngineToken
    {
        get { return this.engineTokenField; }
        set { this.engineTokenField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order=1)]
    public string EngineConfigToken
    {
        get { return this.engineConfigTokenField; }
        set { this.engineConfigTokenField = value; }
    }
    
    [System.Xml.Serialization.XmlElement("InputToken", Order=2)]
    public string[] InputToken
    {
        get { return this.inputTokenField; }
        set { this.inputTokenField = value; }
    }
    
    [System.Xml.Serialization.XmlElement("ReceiverToken", Order=3)]
    public string[] ReceiverToken
    {
        get { return this.receiverTokenField; }
        set { this.receiverTokenField = value; }
    }
    
    [System.Xml.Serialization.XmlElement(Order=4)]
    public MulticastConfiguration Multicast
    {
        get { return this.multicastField; }
        set { this.multicastField = value; }
    }
    
    [System.Xml.Serialization.XmlElement(Order=5)]
    public Config Subscription
    {
        get { return this.subscriptionField; }
        set { this.subscriptionField = value; }
    }
    
    [System.Xml.Serialization.XmlElement(Order=6)]
    public ModeOfOperation Mode
    {
        get { return this.modeField; }
        set { this.modeField = value; }
    }
    
    [System.Xml.Serialization.XmlAnyElement(Order=7)]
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
        get { return "AnalyticsEngineControl"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Base attributes go first, and the unknown attributes kept from reading follow them.
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Base content comes first; the calls after it keep the same sequence as the Order values
        // 0 to 7 on this class's properties.
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "EngineToken", this.engineTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "EngineConfigToken", this.engineConfigTokenField);
        // A null array writes no InputToken element. Otherwise each entry becomes its own sibling
        // element in index order, so an array of three tokens yields three InputToken elements.
        if (this.inputTokenField != null)
        {
            for (int i = 0; i < this.inputTokenField.Length; i++)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "InputToken", this.inputTokenField[i]);
            }
        }
        if (this.receiverTokenField != null)
        {
            for (int i = 0; i < this.receiverTokenField.Length; i++)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ReceiverToken", this.receiverTokenField[i]);
            }
        }
        // Complex members pass the writer both the element name and the schema type name, here
        // MulticastConfiguration.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Subscription", this.subscriptionField, "http://www.onvif.org/ver10/schema", "Config");
        // Mode is converted to its XML text through EnumXml.ToXml rather than written from the
        // field directly.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField)!);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // The base class gets the first chance at each attribute. Every attribute it declines is
        // kept in anyAttrField, so this method always reports the attribute as handled.
        if (base.ReadXmlAttribute(reader))
            return true;
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Elements are matched by local name and then by namespace, in any order. A known name in
        // a foreign namespace breaks out of the switch and is treated like an unknown element.
        switch (reader.LocalName)
        {
            case "EngineToken":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.engineTokenField = reader.ReadElementText();
                return true;
            case "EngineConfigToken":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.engineConfigTokenField = reader.ReadElementText();
                return true;
            case "InputToken":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                // Repeated elements accumulate: each InputToken is added through the ref field
                // instead of replacing the array.
                reader.Append(ref this.inputTokenField, reader.ReadElementText());
                return true;
            case "ReceiverToken":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                reader.Append(ref this.receiverTokenField, reader.ReadElementText());
                return true;
            case "Multicast":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                // ReadElementObject is given a factory for the MulticastConfiguration that holds
                // the nested content.
                this.multicastField = reader.ReadElementObject(() => new MulticastConfiguration());
                return true;
            case "Subscription":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.subscriptionField = reader.ReadElementObject(() => new Config());
                return true;
            case "Mode":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                // The element text is parsed into a ModeOfOperation through
                // EnumXml.ParseModeOfOperation.
                this.modeField = EnumXml.ParseModeOfOperation(reader.ReadElementText())!;
                return true;
        }
        // Names not handled above go to ConfigurationEntity next. Only what it also declines lands
        // in anyField, so this method never returns false.
        if (base.ReadXmlElement(reader))
            return true;
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        base.EndXmlRead(reader);
        // Runs after the base end-of-read step, once for each array that Append may have grown
        // during reading.
        reader.Trim(ref this.inputTokenField);
        reader.Trim(ref this.receiverTokenField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
