/*
 * Maps an ONVIF ColorCovariance to and from XML as float attributes: the diagonal terms XX, YY and
 * ZZ, the optional off-diagonal terms XY, XZ and YZ, and a colorspace URI. Each optional term has
 * a Specified flag. That flag decides whether writing emits the term, and reading sets it when the
 * attribute appears. The element has no child content. Unknown or namespaced attributes go to
 * AnyAttr and are written back after the known ones.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ColorCovariance : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// The three diagonal terms have no Specified flag and are emitted on every write, including
    /// when they are still 0.
    /// </summary>
    private float xXField;
    
    private float yYField;
    
    private float zZField;
    
    private float xYField;

    /// <summary>
    /// Presence flags for XY, XZ and YZ. Each property setter leaves its flag alone, so assigning
    /// XY = 0.5 without setting XYSpecified writes nothing for XY.
    /// </summary>
    private bool xYFieldSpecified;
    
    private float xZField;

    private bool xZFieldSpecified;
    
    private float yZField;

    private bool yZFieldSpecified;
    
    private string colorspaceField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float XX {
        get {
            return this.xXField;
        }
        set {
            this.xXField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float YY {
        get {
            return this.yYField;
        }
        set {
            this.yYField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float ZZ {
        get {
            return this.zZField;
        }
        set {
            this.zZField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float XY {
        get {
            return this.xYField;
        }
        set {
            this.xYField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool XYSpecified {
        get {
            return this.xYFieldSpecified;
        }
        set {
            this.xYFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float XZ {
        get {
            return this.xZField;
        }
        set {
            this.xZField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool XZSpecified {
        get {
            return this.xZFieldSpecified;
        }
        set {
            this.xZFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float YZ {
        get {
            return this.yZField;
        }
        set {
            this.yZField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool YZSpecified {
        get {
            return this.yZFieldSpecified;
        }
        set {
            this.yZFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
    public string Colorspace {
        get {
            return this.colorspaceField;
        }
        set {
            this.colorspaceField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get { return "ColorCovariance"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Worked case: XX is 1, YY is 2 and ZZ is 3, XY holds 0.4 with XYSpecified false, and XZ and
    /// YZ are unset. The output then carries XX, YY, ZZ, Colorspace and AnyAttr, with no XY, XZ or
    /// YZ attribute. Optional terms that are flagged follow the fixed ones in XY, XZ, YZ order.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAttributeString(null, "XX", writer.ToXml(this.xXField));
        writer.WriteAttributeString(null, "YY", writer.ToXml(this.yYField));
        writer.WriteAttributeString(null, "ZZ", writer.ToXml(this.zZField));
        if ((this.xYFieldSpecified == true)) {
            writer.WriteAttributeString(null, "XY", writer.ToXml(this.xYField));
        }
        if ((this.xZFieldSpecified == true)) {
            writer.WriteAttributeString(null, "XZ", writer.ToXml(this.xZField));
        }
        if ((this.yZFieldSpecified == true)) {
            writer.WriteAttributeString(null, "YZ", writer.ToXml(this.yZField));
        }
        writer.WriteAttributeString(null, "Colorspace", this.colorspaceField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Matches are limited to unqualified attributes, so a namespaced XY is kept in AnyAttr and
    /// does not set XYSpecified. This always returns true, because anything unmatched is appended
    /// to AnyAttr.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "XX":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.xXField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "YY":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.yYField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "ZZ":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.zZField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "XY":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.xYField = reader.ToSingle(reader.AttributeValue);
                    // Setting the flag here means an XY read from input is written back out. If XY
                    // is absent, the flag stays false and the field keeps its current value.
                    this.xYFieldSpecified = true;
                    return true;
                }
                break;
            case "XZ":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.xZField = reader.ToSingle(reader.AttributeValue);
                    this.xZFieldSpecified = true;
                    return true;
                }
                break;
            case "YZ":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.yZField = reader.ToSingle(reader.AttributeValue);
                    this.yZFieldSpecified = true;
                    return true;
                }
                break;
            case "Colorspace":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // Colorspace is stored as the raw attribute text, with no conversion.
                    this.colorspaceField = reader.AttributeValue;
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// AnyAttr is the only array built with Append here, so it is the only one trimmed.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyAttrField);
    }
}
}
