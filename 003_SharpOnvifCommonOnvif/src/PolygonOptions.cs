/*
 * Describes the polygon limits a device accepts in the ONVIF ver10 schema: an optional
 * RectangleOnly flag, a VertexLimits range, and extra elements and attributes. RectangleOnly is
 * paired with a separate specified flag because a bool always has a value. Writing emits
 * RectangleOnly only when that flag is set, then VertexLimits, then the extra elements. Reading
 * sets the value and the flag together, and sends unknown elements and all attributes to the Any
 * arrays, which EndXmlRead passes to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PolygonOptions : SharpOnvifCommon.Xml.XmlContract
{

    private bool rectangleOnlyField;

    /// <summary>
    /// Records whether RectangleOnly carries a value. Since the bool itself cannot be absent, this
    /// flag alone decides whether the element is written.
    /// </summary>
    private bool rectangleOnlyFieldSpecified;

    private IntRange vertexLimitsField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public bool RectangleOnly
    {
        get
        {
            return this.rectangleOnlyField;
        }
        set
        {
            this.rectangleOnlyField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RectangleOnlySpecified
    {
        get
        {
            return this.rectangleOnlyFieldSpecified;
        }
        set
        {
            this.rectangleOnlyFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public IntRange VertexLimits
    {
        get
        {
            return this.vertexLimitsField;
        }
        set
        {
            this.vertexLimitsField = value;
        }
    }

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

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "PolygonOptions";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Example: RectangleOnly set to true while RectangleOnlySpecified stays false writes no
        // RectangleOnly element at all.
        if (this.rectangleOnlyFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RectangleOnly", writer.ToXml(this.rectangleOnlyField));
        }
        // VertexLimits is written as a nested IntRange object under its ver10 schema type name. It
        // has no specified flag.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "VertexLimits", vertexLimitsField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "RectangleOnly":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // Reading sets both the value and the flag. A parsed false still counts as
                    // present, so the next write emits it again.
                    rectangleOnlyField = reader.ToBoolean(reader.ReadElementText());
                    this.rectangleOnlyFieldSpecified = true;
                    return true;
                }
                break;
            case "VertexLimits":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    vertexLimitsField = reader.ReadElementObject(() => new IntRange());
                    return true;
                }
                break;
        }
        // Unknown names, and the known names in another namespace, fall through to Any. This
        // method therefore returns true for every child element.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
