/*
 * Maps the ONVIF schema's G726DecOptions element to and from XML, with the same shape as the G711
 * options. Bitrate and SampleRateRange are integer lists, written as wrapper elements that hold
 * one Items child per value, followed by extension elements. Reading matches children by local
 * name and the schema namespace and parses each Items text with ToInt32. Unrecognised attributes
 * and elements go into AnyAttr and Any and are written back. EndXmlRead finishes by passing every
 * array field to the reader by reference.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class G726DecOptions : SharpOnvifCommon.Xml.XmlContract
{
    
    /// <summary>
    /// Left null, the Bitrate wrapper is omitted on write; an empty array produces an empty
    /// wrapper.
    /// </summary>
    private int[] bitrateField;
    
    private int[] sampleRateRangeField;
    
    /// <summary>
    /// Collects child elements not claimed by the Bitrate or SampleRateRange cases; they are
    /// written after both lists.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// With no named attributes on this type, every attribute read is stored here.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[] Bitrate
    {
        get
        {
            return this.bitrateField;
        }
        set
        {
            this.bitrateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[] SampleRateRange
    {
        get
        {
            return this.sampleRateRangeField;
        }
        set
        {
            this.sampleRateRangeField = value;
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

    protected override string XmlTypeName => "G726DecOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // With SampleRateRange {8000, 16000}, the next block writes one SampleRateRange wrapper
        // holding two Items children with texts 8000 and 16000.
        if ((this.bitrateField != null))
        {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "Bitrate");
            for (int i = 0; (i < this.bitrateField.Length); i = (i + 1))
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.bitrateField[i]));
            }
            writer.WriteEndElement();
        }
        if ((this.sampleRateRangeField != null))
        {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateRange");
            for (int i = 0; (i < this.sampleRateRangeField.Length); i = (i + 1))
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.sampleRateRangeField[i]));
            }
            writer.WriteEndElement();
        }
        // Extension elements follow the ordered lists, as Order=2 on Any requires.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is appended to anyAttrField, because none has a name this type
        // recognises.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Bitrate":
                // A Bitrate in a foreign namespace skips this block, breaks out of the switch and
                // lands in anyField.
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () =>
                    {
                        reader.Append(ref this.bitrateField, reader.ToInt32(reader.ReadElementText()));
                    });
                    return true;
                }
                break;
            case "SampleRateRange":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // The callback runs once per Items child, so a wrapper with three children
                    // appends three converted ints to sampleRateRangeField.
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () =>
                    {
                        reader.Append(ref this.sampleRateRangeField, reader.ToInt32(reader.ReadElementText()));
                    });
                    return true;
                }
                break;
        }
        // Catch-all for unmatched elements, which keeps them in anyField rather than dropping
        // them.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // The arrays are passed by reference so the reader helper may replace each one after
        // reading ends.
        reader.Trim(ref this.bitrateField);
        reader.Trim(ref this.sampleRateRangeField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
