/*
 * Maps the GeoOrientation schema type, which carries roll, pitch and yaw as unqualified float
 * attributes. Each has a Specified flag that reading sets and writing checks. An angle that was
 * never read, or never flagged by a caller, produces no attribute. Extension attributes and child
 * elements are kept in AnyAttr and Any, read and written around the three named angles.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GeoOrientation : SharpOnvifCommon.Xml.XmlContract
{
    
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Float, parsed with ToSingle, as are pitch and yaw.
    /// </summary>
    private float rollField;
    
    /// <summary>
    /// The roll property setter leaves this flag untouched, so setting roll to 0 without
    /// rollSpecified writes no roll attribute.
    /// </summary>
    private bool rollFieldSpecified;
    
    private float pitchField;
    
    private bool pitchFieldSpecified;
    
    private float yawField;
    
    private bool yawFieldSpecified;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float roll
    {
        get
        {
            return this.rollField;
        }
        set
        {
            this.rollField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool rollSpecified
    {
        get
        {
            return this.rollFieldSpecified;
        }
        set
        {
            this.rollFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float pitch
    {
        get
        {
            return this.pitchField;
        }
        set
        {
            this.pitchField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool pitchSpecified
    {
        get
        {
            return this.pitchFieldSpecified;
        }
        set
        {
            this.pitchFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float yaw
    {
        get
        {
            return this.yawField;
        }
        set
        {
            this.yawField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool yawSpecified
    {
        get
        {
            return this.yawFieldSpecified;
        }
        set
        {
            this.yawFieldSpecified = value;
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

    protected override string XmlTypeName => "GeoOrientation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Writes roll, pitch and yaw, in that order, with a null namespace, each only when its
        // flag is set, then any extension attributes.
        if (this.rollFieldSpecified)
        {
            writer.WriteAttributeString(null, "roll", writer.ToXml(this.rollField));
        }
        if (this.pitchFieldSpecified)
        {
            writer.WriteAttributeString(null, "pitch", writer.ToXml(this.pitchField));
        }
        if (this.yawFieldSpecified)
        {
            writer.WriteAttributeString(null, "yaw", writer.ToXml(this.yawField));
        }
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "roll":
                // A roll attribute with a namespace is not taken as the angle; it breaks out of
                // the switch and is kept in anyAttrField.
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.rollField = reader.ToSingle(reader.AttributeValue);
                    // Marking the angle as present here lets a value read from XML survive a round
                    // trip through WriteXmlAttributes.
                    this.rollFieldSpecified = true;
                    return true;
                }
                break;
            case "pitch":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.pitchField = reader.ToSingle(reader.AttributeValue);
                    this.pitchFieldSpecified = true;
                    return true;
                }
                break;
            case "yaw":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.yawField = reader.ToSingle(reader.AttributeValue);
                    this.yawFieldSpecified = true;
                    return true;
                }
                break;
        }
        // Every attribute not claimed above is stored here, and true is returned.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Every child element is extension content, since this type names none.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // The arrays are passed by reference so the reader may replace them after reading.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
