/*
 * Maps the pane-layout options of the ONVIF ver10 schema: a list of candidate Area rectangles, an
 * optional Extension and extra attributes. Writing emits one Area element per array entry and then
 * Extension. Reading collects repeated Area elements through reader.Append, takes a single
 * Extension object, and stores every attribute in AnyAttr. EndXmlRead passes both arrays to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PaneLayoutOptions : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// Holds zero or more rectangles. Each one maps to its own sibling Area element, with no
    /// wrapper element.
    /// </summary>
    private Rectangle[] areaField;

    private PaneOptionExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("Area", Order=0)]
    public Rectangle[] Area
    {
        get
        {
            return this.areaField;
        }
        set
        {
            this.areaField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public PaneOptionExtension Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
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

    protected override string XmlTypeName => "PaneLayoutOptions";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // A null array writes no Area elements at all. Entries are written in index order, so
        // three rectangles give three Area elements in that order.
        if ((this.areaField != null))
        {
            for (int i = 0; (i < this.areaField.Length); i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Area", this.areaField[i], "http://www.onvif.org/ver10/schema", "Rectangle");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PaneOptionExtension");
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // This type has no Any field for elements. Any child other than Area or Extension in the
        // ver10 schema namespace, including those names in another namespace, makes the method
        // return false.
        switch (reader.LocalName)
        {
            case "Area":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // Each Area read is handed to Append together with the array by reference.
                    // This lets repeated elements build up in document order.
                    reader.Append(ref areaField, reader.ReadElementObject(() => new Rectangle()));
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    extensionField = reader.ReadElementObject(() => new PaneOptionExtension());
                    return true;
                }
                break;
        }
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the two arrays that Append may replace during reading are trimmed. extensionField
        // is a single object and needs no end step.
        reader.Trim(ref areaField);
        reader.Trim(ref anyAttrField);
    }
}
