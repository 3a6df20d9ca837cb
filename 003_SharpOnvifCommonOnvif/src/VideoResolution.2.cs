/*
 * Maps a width and height pair to and from XML in the ONVIF schema namespace. Each value is
 * written as a child element and read back by matching both local name and namespace. Any other
 * child is left to the caller by returning false.
 */
using System.Xml.Schema;

namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoResolution : Xml.XmlContract
{

    private int widthField;

    private int heightField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public int Width
    {
        get
        {
            return this.widthField;
        }
        set
        {
            this.widthField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int Height
    {
        get
        {
            return this.heightField;
        }
        set
        {
            this.heightField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoResolution";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        // Both elements are passed to the writer with no presence check, so a resolution that was
        // never set goes out as Width 0 and Height 0, always in that order.
        writer.WriteElementString(XmlTypeNamespace, "Width", writer.ToXml(this.widthField));
        writer.WriteElementString(XmlTypeNamespace, "Height", writer.ToXml(this.heightField));
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            // A Width in any other namespace skips this case and ends at return false, like an
            // unknown name.
            case "Width" when reader.NamespaceUri == XmlTypeNamespace:
                this.widthField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Height" when reader.NamespaceUri == XmlTypeNamespace:
                this.heightField = reader.ToInt32(reader.ReadElementText());
                return true;
        }
        return false;
    }

    #endregion // IXmlSerializable
}
