/*
 * Maps a PTZ preset tour of the ONVIF ver10 schema. It carries a name, status, auto-start flag,
 * starting condition, an ordered list of tour spots and an extension, with a token attribute and
 * extra attributes. Writing emits token and the extra attributes first, then the elements in
 * property order, with one TourSpot element per array entry. Reading takes token from an
 * unqualified attribute and sends other attributes to AnyAttr. It matches each element by local
 * name and the ver10 schema namespace, appending repeated TourSpot elements. EndXmlRead then
 * passes the two arrays to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PresetTour : SharpOnvifCommon.Xml.XmlContract
{

    private string nameField;

    private PTZPresetTourStatus statusField;

    /// <summary>
    /// A plain bool with no specified flag. AutoStart is always written, as false when never set.
    /// </summary>
    private bool autoStartField;

    private PTZPresetTourStartingCondition startingConditionField;

    /// <summary>
    /// Holds the tour's spots in document order. Each spot maps to its own sibling TourSpot
    /// element.
    /// </summary>
    private PTZPresetTourSpot[] tourSpotField;

    private PTZPresetTourExtension extensionField;

    /// <summary>
    /// Carried as an XML attribute in no namespace rather than as an element. The read and write
    /// sides both rely on that empty namespace.
    /// </summary>
    private string tokenField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public PTZPresetTourStatus Status
    {
        get
        {
            return this.statusField;
        }
        set
        {
            this.statusField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public bool AutoStart
    {
        get
        {
            return this.autoStartField;
        }
        set
        {
            this.autoStartField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public PTZPresetTourStartingCondition StartingCondition
    {
        get
        {
            return this.startingConditionField;
        }
        set
        {
            this.startingConditionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("TourSpot", Order=4)]
    public PTZPresetTourSpot[] TourSpot
    {
        get
        {
            return this.tourSpotField;
        }
        set
        {
            this.tourSpotField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public PTZPresetTourExtension Extension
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

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string token
    {
        get
        {
            return this.tokenField;
        }
        set
        {
            this.tokenField = value;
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

    protected override string XmlTypeName => "PresetTour";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // token is written with a null namespace, matching ReadXmlAttribute, which accepts token
        // only when its namespace is empty. The extra attributes follow it.
        writer.WriteAttributeString(null, "token", tokenField);
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The element order here follows the property Order values 0 to 5: Name, Status,
        // AutoStart, StartingCondition, each TourSpot, then Extension.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", nameField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Status", statusField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStatus");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoStart", writer.ToXml(autoStartField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "StartingCondition", startingConditionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingCondition");
        // A null array writes no TourSpot. Otherwise each spot is written as its own element in
        // array order, so two spots give two consecutive TourSpot elements.
        if ((this.tourSpotField != null))
        {
            for (int i = 0; (i < this.tourSpotField.Length); i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "TourSpot", this.tourSpotField[i], "http://www.onvif.org/ver10/schema", "PTZPresetTourSpot");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourExtension");
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // An attribute named token in any non-empty namespace does not set tokenField. It falls
        // through and is stored in AnyAttr instead.
        if (reader.LocalName == "token" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            tokenField = reader.AttributeValue;
            return true;
        }
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        // Every attribute is consumed, so this method returns true on both paths.
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Each case checks the ver10 schema namespace. A name match in another namespace breaks
        // out, and like an unknown name it ends in false, since this type has no Any field for
        // elements.
        switch (reader.LocalName)
        {
            case "Name":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    nameField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Status":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    statusField = reader.ReadElementObject(() => new PTZPresetTourStatus());
                    return true;
                }
                break;
            case "AutoStart":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // AutoStart text is converted with reader.ToBoolean, the counterpart of the
                    // ToXml call used when writing.
                    autoStartField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "StartingCondition":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    startingConditionField = reader.ReadElementObject(() => new PTZPresetTourStartingCondition());
                    return true;
                }
                break;
            case "TourSpot":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // Repeated TourSpot elements are each handed to Append with the array by
                    // reference, so they build up in document order.
                    reader.Append(ref tourSpotField, reader.ReadElementObject(() => new PTZPresetTourSpot()));
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    extensionField = reader.ReadElementObject(() => new PTZPresetTourExtension());
                    return true;
                }
                break;
        }
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only the arrays that Append builds are trimmed. tokenField and the single-object fields
        // need no end step.
        reader.Trim(ref tourSpotField);
        reader.Trim(ref anyAttrField);
    }
}
