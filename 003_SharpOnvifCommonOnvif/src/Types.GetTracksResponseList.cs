/*
 * Maps a list of tracks written as repeated Track elements directly under the list element, with
 * no wrapper and no Items children. Each Track read becomes a new GetTracksResponseItem appended
 * to trackField, and attributes go to AnyAttr. There is no Any field, so ReadXmlElement returns
 * false for anything other than a Track.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GetTracksResponseList : SharpOnvifCommon.Xml.XmlContract
{
    
    private GetTracksResponseItem[] trackField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Track", Order=0)]
    public GetTracksResponseItem[] Track
    {
        get
        {
            return this.trackField;
        }
        set
        {
            this.trackField = value;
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

    protected override string XmlTypeName => "GetTracksResponseList";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // A null array writes no Track elements; an array of three writes three sibling Track
        // elements in array order.
        if ((this.trackField != null))
        {
            for (int i = 0; (i < this.trackField.Length); i = (i + 1))
            {
                // Each item is written under the element name Track, with its schema type name
                // GetTracksResponseItem passed separately.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Track", this.trackField[i], "http://www.onvif.org/ver10/schema", "GetTracksResponseItem");
            }
        }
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
            case "Track":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // Each Track in the schema namespace is built by a new GetTracksResponseItem's
                    // read methods and appended to trackField.
                    reader.Append(ref this.trackField, reader.ReadElementObject<GetTracksResponseItem>(() =>
                    {
                        return new GetTracksResponseItem();
                    }));
                    return true;
                }
                break;
        }
        // Any other element, or a Track in another namespace, is not consumed here and false is
        // returned, since there is no extension array to hold it.
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays are passed by reference so the reader may replace them once reading ends.
        reader.Trim(ref this.trackField);
        reader.Trim(ref this.anyAttrField);
    }
}
