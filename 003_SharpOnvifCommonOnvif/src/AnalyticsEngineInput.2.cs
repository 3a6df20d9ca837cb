/*
 * Maps the AnalyticsEngineInput schema type to and from XML on top of ConfigurationEntity. It
 * holds three nested objects: source identification, a video encoder configuration used as video
 * input, and metadata input. It also keeps arrays for unrecognised elements and attributes.
 * Writing emits base attributes and content before this type's members, and the Any elements last.
 * Reading lets this class claim its three element names first, then offers anything else to the
 * base class, and keeps whatever remains. EndXmlRead then passes both catch-all arrays to
 * reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class AnalyticsEngineInput : ConfigurationEntity
{
    
    private SourceIdentification sourceIdentificationField;
    
    private VideoEncoderConfiguration videoInputField;
    
    private MetadataInput metadataInputField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order=0)]
    public SourceIdentification SourceIdentification
    {
        get { return this.sourceIdentificationField; }
        set { this.sourceIdentificationField = value; }
    }
    
    [System.Xml.Serialization.XmlElement(Order=1)]
    public VideoEncoderConfiguration VideoInput
    {
        get { return this.videoInputField; }
        set { this.videoInputField = value; }
    }

    [System.Xml.Serialization.XmlElement(Order=2)]
    public MetadataInput MetadataInput
    {
        get { return this.metadataInputField; }
        set { this.metadataInputField = value; }
    }
    
    [System.Xml.Serialization.XmlAnyElement(Order=3)]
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
        get { return "AnalyticsEngineInput"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Base attributes come before the kept unknown attributes.
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Base content must come before SourceIdentification, VideoInput and MetadataInput, which
        // follow the Order values 0 to 2 declared on the properties.
        base.WriteXmlContent(writer);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SourceIdentification", this.sourceIdentificationField, "http://www.onvif.org/ver10/schema", "SourceIdentification");
        // VideoInput is written with the schema type name VideoEncoderConfiguration, which differs
        // from its element name.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoInput", this.videoInputField, "http://www.onvif.org/ver10/schema", "VideoEncoderConfiguration");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataInput", this.metadataInputField, "http://www.onvif.org/ver10/schema", "MetadataInput");
        // Kept unknown elements are written last, after the three typed members.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Attributes the base declines end up in anyAttrField, so every attribute counts as
        // handled.
        if (base.ReadXmlAttribute(reader))
            return true;
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Each name must also be in the ONVIF schema namespace. A match on local name alone breaks
        // out of the switch and falls through to the base class and then to anyField.
        switch (reader.LocalName)
        {
            case "SourceIdentification":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.sourceIdentificationField = reader.ReadElementObject<SourceIdentification>(() => new SourceIdentification());
                return true;
            case "VideoInput":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.videoInputField = reader.ReadElementObject<VideoEncoderConfiguration>(() => new VideoEncoderConfiguration());
                return true;
            case "MetadataInput":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    break;
                this.metadataInputField = reader.ReadElementObject<MetadataInput>(() => new MetadataInput());
                return true;
        }
        // Base elements are tried only after this class's names. Anything left over is kept so
        // WriteAny can emit it again.
        if (base.ReadXmlElement(reader))
            return true;
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Base end-of-read work runs first. Only the two catch-all arrays need Trim here, since
        // the other members hold single objects.
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
