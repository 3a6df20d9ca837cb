/*
 * Maps one recording entry, made of three ordered children: a RecordingToken string, a
 * RecordingConfiguration under the name Configuration, and a GetTracksResponseList under the name
 * Tracks. Writing emits them in that order, followed by extension elements. Reading dispatches on
 * local name plus the schema namespace, creating each nested object through a factory passed to
 * ReadElementObject. Unmatched elements and every attribute are kept in Any and AnyAttr.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GetRecordingsResponseItem : SharpOnvifCommon.Xml.XmlContract
{
    
    private string recordingTokenField;
    
    private RecordingConfiguration configurationField;
    
    /// <summary>
    /// Holds the nested track list, whose own reader appends one GetTracksResponseItem per Track
    /// child.
    /// </summary>
    private GetTracksResponseList tracksField;
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string RecordingToken
    {
        get
        {
            return this.recordingTokenField;
        }
        set
        {
            this.recordingTokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RecordingConfiguration Configuration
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
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public GetTracksResponseList Tracks
    {
        get
        {
            return this.tracksField;
        }
        set
        {
            this.tracksField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

    protected override string XmlTypeName => "GetRecordingsResponseItem";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Writes the three known children in schema order before extension content, matching Order
        // 0 to 3 on the properties.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Configuration", this.configurationField, "http://www.onvif.org/ver10/schema", "RecordingConfiguration");
        // The type name GetTracksResponseList is passed alongside the element name Tracks, since
        // the two differ.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Tracks", this.tracksField, "http://www.onvif.org/ver10/schema", "GetTracksResponseList");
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
            case "RecordingToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The token is the element's text; a repeated RecordingToken keeps only the
                    // last one read.
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Configuration":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // A new RecordingConfiguration comes from the factory for the reader to fill
                    // from the nested element, and it replaces any earlier value.
                    this.configurationField = reader.ReadElementObject<RecordingConfiguration>(() =>
                    {
                        return new RecordingConfiguration();
                    });
                    return true;
                }
                break;
            case "Tracks":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // Reading Tracks hands control to GetTracksResponseList's own read methods,
                    // which collect each Track child.
                    this.tracksField = reader.ReadElementObject<GetTracksResponseList>(() =>
                    {
                        return new GetTracksResponseList();
                    });
                    return true;
                }
                break;
        }
        // An element with an unknown name, or a known name outside the schema namespace, ends up
        // in anyField.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // The arrays are passed by reference so the reader may replace them once reading ends.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
