/*
 * Maps the ONVIF schema's G711DecOptions element to and from XML through the XmlContract
 * overrides. On write, the two integer lists each become a wrapper element holding one Items child
 * per value, followed by any extension elements. On read, children are matched by local name and
 * the schema namespace, and each Items value is converted back to an int. Anything not recognised
 * is kept in Any or AnyAttr, so extension content read in is written out again. EndXmlRead then
 * hands each array field to the reader by reference.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class G711DecOptions : SharpOnvifCommon.Xml.XmlContract
{
    
    /// <summary>
    /// Null means no Bitrate element is written at all; an empty array still writes an empty
    /// Bitrate wrapper.
    /// </summary>
    private int[] bitrateField;
    
    private int[] sampleRateRangeField;
    
    /// <summary>
    /// Holds every child element that ReadXmlElement did not match by name and namespace;
    /// WriteXmlContent writes these after both lists.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// This type defines no attributes of its own, so every attribute read ends up in this array.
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

    protected override string XmlTypeName => "G711DecOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // For Bitrate {16, 24} this writes a Bitrate element holding two Items children with texts
        // 16 and 24, each formatted by writer.ToXml.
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
        // Extension elements are written last, after the two ordered lists, matching Order=2 on
        // Any.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // No attribute is named on this type, so each one is appended to anyAttrField and true is
        // returned.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Bitrate":
                // A Bitrate element in any other namespace fails this check, falls through the
                // break and is stored in anyField instead.
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // Each Items child in the schema namespace is read as text, converted by
                    // ToInt32 and appended to bitrateField.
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
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () =>
                    {
                        reader.Append(ref this.sampleRateRangeField, reader.ToInt32(reader.ReadElementText()));
                    });
                    return true;
                }
                break;
        }
        // Reached for an unmatched name or a known name in another namespace; the element is kept
        // in anyField and true is returned.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Every array the read methods appended to is passed by reference, so the reader helper
        // may replace it once reading has ended.
        reader.Trim(ref this.bitrateField);
        reader.Trim(ref this.sampleRateRangeField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
