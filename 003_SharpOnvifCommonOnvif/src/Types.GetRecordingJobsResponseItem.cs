/*
 * Maps one recording job entry: a JobToken text element, then a nested JobConfiguration object,
 * then any extension elements. Writing emits them in that order. Reading matches each child by
 * local name and the schema namespace, and the nested element is read through ReadElementObject as
 * a RecordingJobConfiguration. Other elements, and every attribute, are collected into Any and
 * AnyAttr.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GetRecordingJobsResponseItem : SharpOnvifCommon.Xml.XmlContract
{
    
    private string jobTokenField;
    
    private RecordingJobConfiguration jobConfigurationField;
    
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string JobToken
    {
        get
        {
            return this.jobTokenField;
        }
        set
        {
            this.jobTokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RecordingJobConfiguration JobConfiguration
    {
        get
        {
            return this.jobConfigurationField;
        }
        set
        {
            this.jobConfigurationField = value;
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

    protected override string XmlTypeName => "GetRecordingJobsResponseItem";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // JobToken and JobConfiguration are passed to the writer with no null check here; the
        // schema type name for the nested object is given as its own namespace and name pair.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "JobToken", this.jobTokenField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "JobConfiguration", this.jobConfigurationField, "http://www.onvif.org/ver10/schema", "RecordingJobConfiguration");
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
            case "JobToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // ReadElementText takes the element's text as the token; a second JobToken
                    // would overwrite the first.
                    this.jobTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            case "JobConfiguration":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The factory gives the reader a new RecordingJobConfiguration to build from,
                    // and the result replaces any earlier value.
                    this.jobConfigurationField = reader.ReadElementObject<RecordingJobConfiguration>(() =>
                    {
                        return new RecordingJobConfiguration();
                    });
                    return true;
                }
                break;
        }
        // Unmatched names, and known names in another namespace, are kept in anyField.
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
