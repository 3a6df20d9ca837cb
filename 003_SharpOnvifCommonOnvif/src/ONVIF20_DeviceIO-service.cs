/*
 * Serializes an ONVIF relay output and its settings through the XmlContract hooks. RelayOutput
 * extends DeviceEntity and calls the base at each step, so inherited attributes and content come
 * first and its own Properties and extension content follow. RelayOutputSettings holds the mode,
 * delay and idle state that RelayOutput nests as Properties. Enum values pass through EnumXml in
 * both directions.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS9113 // Parameter is unread.
#pragma warning disable SYSLIB0003 // The member is obsolete.

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RelayOutput : DeviceEntity {
    
    /// <summary>
    /// Nested settings, read by RelayOutputSettings itself and written under the Properties element
    /// name with the RelayOutputSettings schema type.
    /// </summary>
    private RelayOutputSettings propertiesField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public RelayOutputSettings Properties {
        get {
            return this.propertiesField;
        }
        set {
            this.propertiesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RelayOutput";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Base attributes are written first, so inherited attributes always precede the extension
    /// attributes.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        base.WriteXmlContent(writer);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Properties", this.propertiesField, "http://www.onvif.org/ver10/schema", "RelayOutputSettings");
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// The base gets first claim on each attribute, and only those it refuses are kept as
    /// extensions. As a result this method never returns false.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        if (base.ReadXmlAttribute(reader)) {
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Order matters here: Properties is matched first, then the base may claim its own elements,
    /// and only then does the catch-all take the rest. Moving the Any append earlier would swallow
    /// inherited elements.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        if (reader.LocalName == "Properties" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            this.propertiesField = reader.ReadElementObject(() => new RelayOutputSettings());
            return true;
        }
        if (base.ReadXmlElement(reader)) {
            return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Base cleanup runs before this class trims the two arrays it grew with Append.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RelayOutputSettings : XmlContract {
    
    private RelayMode modeField;
    
    /// <summary>
    /// Duration kept as text and written and read without parsing.
    /// </summary>
    private string delayTimeField;
    
    private RelayIdleState idleStateField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public RelayMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="duration")]
    public string DelayTime {
        get {
            return this.delayTimeField;
        }
        set {
            this.delayTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public RelayIdleState IdleState {
        get {
            return this.idleStateField;
        }
        set {
            this.idleStateField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RelayOutputSettings";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// EnumXml turns the enums into their XML text, and all three elements are written in Order
    /// sequence.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DelayTime", this.delayTimeField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "IdleState", EnumXml.ToXml(this.idleStateField));
    }

    /// <summary>
    /// Mode and IdleState are parsed by type-specific EnumXml helpers, which decide how an unknown
    /// value is treated. Unmatched elements return false because there is no Any array.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.modeField = EnumXml.ParseRelayMode(reader.ReadElementText());
                return true;
            case "DelayTime" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.delayTimeField = reader.ReadElementText();
                return true;
            case "IdleState" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.idleStateField = EnumXml.ParseRelayIdleState(reader.ReadElementText());
                return true;
        }
        return false;
    }
}
