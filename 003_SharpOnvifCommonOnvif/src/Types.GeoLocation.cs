/*
 * Maps the GeoLocation schema type, whose longitude, latitude and elevation travel as unqualified
 * XML attributes rather than child elements. Each value has a companion Specified flag. Reading an
 * attribute sets its flag, and writing emits an attribute only while its flag is set, so an
 * attribute absent on input stays absent on output. Attributes and child elements the type does
 * not name are kept in AnyAttr and Any and written back.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GeoLocation : SharpOnvifCommon.Xml.XmlContract
{
    
    private System.Xml.XmlElement[] anyField;
    
    private double lonField;
    
    /// <summary>
    /// Assigning lon through its property does not set this flag, so a caller must also set
    /// lonSpecified or the value is left out on write; a lon of 0 with the flag false yields no
    /// attribute.
    /// </summary>
    private bool lonFieldSpecified;
    
    private double latField;
    
    private bool latFieldSpecified;
    
    /// <summary>
    /// Elevation is a float, unlike lon and lat, so it is parsed with ToSingle.
    /// </summary>
    private float elevationField;
    
    private bool elevationFieldSpecified;
    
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
    public double lon
    {
        get
        {
            return this.lonField;
        }
        set
        {
            this.lonField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool lonSpecified
    {
        get
        {
            return this.lonFieldSpecified;
        }
        set
        {
            this.lonFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double lat
    {
        get
        {
            return this.latField;
        }
        set
        {
            this.latField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool latSpecified
    {
        get
        {
            return this.latFieldSpecified;
        }
        set
        {
            this.latFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float elevation
    {
        get
        {
            return this.elevationField;
        }
        set
        {
            this.elevationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool elevationSpecified
    {
        get
        {
            return this.elevationFieldSpecified;
        }
        set
        {
            this.elevationFieldSpecified = value;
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

    protected override string XmlTypeName => "GeoLocation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // The three known attributes are written with a null namespace, the same unqualified form
        // ReadXmlAttribute accepts, and come before any extension attributes.
        if (this.lonFieldSpecified)
        {
            writer.WriteAttributeString(null, "lon", writer.ToXml(this.lonField));
        }
        if (this.latFieldSpecified)
        {
            writer.WriteAttributeString(null, "lat", writer.ToXml(this.latField));
        }
        if (this.elevationFieldSpecified)
        {
            writer.WriteAttributeString(null, "elevation", writer.ToXml(this.elevationField));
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
            case "lon":
                // Only an unqualified lon counts as the longitude; a lon attribute carrying a
                // namespace falls through the break into anyAttrField.
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.lonField = reader.ToDouble(reader.AttributeValue);
                    // Setting the flag here is what makes a value read from XML be written out
                    // again.
                    this.lonFieldSpecified = true;
                    return true;
                }
                break;
            case "lat":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.latField = reader.ToDouble(reader.AttributeValue);
                    this.latFieldSpecified = true;
                    return true;
                }
                break;
            case "elevation":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.elevationField = reader.ToSingle(reader.AttributeValue);
                    this.elevationFieldSpecified = true;
                    return true;
                }
                break;
        }
        // Unknown attributes, and known names in a namespace, are appended here, and true is
        // returned either way.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // No child element is named on this type, so each one goes to anyField.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Both arrays are passed by reference so the reader helper may replace them once reading
        // ends.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
