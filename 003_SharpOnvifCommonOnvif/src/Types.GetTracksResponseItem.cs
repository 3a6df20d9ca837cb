/*
 * Maps one track entry, made of a TrackToken string element followed by a TrackConfiguration under
 * the element name Configuration, then extension elements. Writing emits these in that order.
 * Reading matches by local name and the schema namespace, and ReadElementObject builds the nested
 * configuration from a factory. Unmatched elements and all attributes are kept in Any and AnyAttr.
 * GetTracksResponseList holds an array of these.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GetTracksResponseItem : SharpOnvifCommon.Xml.XmlContract
{
    
    private string trackTokenField;
    
    private TrackConfiguration configurationField;
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string TrackToken
    {
        get
        {
            return this.trackTokenField;
        }
        set
        {
            this.trackTokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public TrackConfiguration Configuration
    {
        get
        {
            return this.configurationField;
        }
        set
        {
            this.configurationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "GetTracksResponseItem";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Writes the token and then the configuration, with the schema type name
        // TrackConfiguration given separately from the element name Configuration.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Configuration", this.configurationField, "http://www.onvif.org/ver10/schema", "TrackConfiguration");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "TrackToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The element's text becomes the token; a later TrackToken replaces it.
                    this.trackTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Configuration":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The factory supplies a fresh TrackConfiguration, and the object returned
                    // replaces any earlier configuration.
                    this.configurationField = reader.ReadElementObject<TrackConfiguration>(() =>
                    {
                        return new TrackConfiguration();
                    });
                    return true;
                }
                break;
        }
        // A Configuration element in a foreign namespace also lands here, via the break above.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // The arrays are passed by reference so the reader may replace them after reading.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
