/*
 * Maps a polyline as a sequence of Point elements, each a Vector in the ver10 schema namespace.
 * The array is written entry by entry and rebuilt by appending each Point read. EndXmlRead then
 * passes the array to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Polyline : SharpOnvifCommon.Xml.XmlContract
{

    private Vector[] pointField;

    [System.Xml.Serialization.XmlElementAttribute("Point", Order=0)]
    public Vector[] Point
    {
        get
        {
            return this.pointField;
        }
        set
        {
            this.pointField = value;
        }
    }

    protected override string XmlTypeName => "Polyline";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        if ((this.pointField != null))
        {
            // Points are written in array order. A null array writes nothing, and no minimum count
            // is checked before writing.
            for (int i = 0; (i < this.pointField.Length); i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Point", this.pointField[i], "http://www.onvif.org/ver10/schema", "Vector");
            }
        }
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both the local name and the ver10 schema namespace must match. Otherwise the element is
        // left unread and false is returned.
        if (reader.LocalName == "Point" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
        {
            reader.Append(ref pointField, reader.ReadElementObject(() => new Vector()));
            return true;
        }
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Called once element reading ends, after Append may have replaced the array several
        // times.
        reader.Trim(ref pointField);
    }
}
