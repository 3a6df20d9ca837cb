namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Describes how a receiver connects: its connection mode, the media URI it reads from and the
/// stream setup it asks for.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ReceiverConfiguration : SharpOnvifCommon.Xml.XmlContract {

    private ReceiverMode modeField;

    private string mediaUriField;

    private StreamSetup streamSetupField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ReceiverMode Mode {
        get { return this.modeField; }
        set { this.modeField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=1)]
    public string MediaUri {
        get { return this.mediaUriField; }
        set { this.mediaUriField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public StreamSetup StreamSetup {
        get { return this.streamSetupField; }
        set { this.streamSetupField = value; }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
    public System.Xml.XmlElement[] Any {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "ReceiverConfiguration";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MediaUri", this.mediaUriField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "StreamSetup", this.streamSetupField, "http://www.onvif.org/ver10/schema", "StreamSetup");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
        {
            switch (reader.LocalName)
            {
                case "Mode":
                    this.modeField = EnumXml.ParseReceiverMode(reader.ReadElementText());
                    return true;
                case "MediaUri":
                    this.mediaUriField = reader.ReadElementText();
                    return true;
                case "StreamSetup":
                    this.streamSetupField = reader.ReadElementObject(() => new StreamSetup());
                    return true;
            }
        }

        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
