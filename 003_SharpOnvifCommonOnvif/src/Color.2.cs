/*
 * Maps an ONVIF Color to and from XML: three float coordinates, a colorspace URI and an optional
 * likelihood, all carried as attributes with no child content. X, Y, Z and Colorspace are written
 * on every call. Likelihood is written only while LikelihoodSpecified is true, and reading a
 * Likelihood attribute sets that flag. Unqualified attributes with a known name fill the typed
 * fields, and every other attribute is kept in AnyAttr.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Color : SharpOnvifCommon.Xml.XmlContract {
    
    private float xField;
    
    private float yField;
    
    private float zField;
    
    private string colorspaceField;
    
    private float likelihoodField;

    /// <summary>
    /// Controls whether Likelihood is written: a value left at 0 with this flag false produces no
    /// attribute. Setting the Likelihood property alone does not set this flag, so callers must
    /// also set LikelihoodSpecified.
    /// </summary>
    private bool likelihoodFieldSpecified;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float X {
        get {
            return this.xField;
        }
        set {
            this.xField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float Y {
        get {
            return this.yField;
        }
        set {
            this.yField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float Z {
        get {
            return this.zField;
        }
        set {
            this.zField = value;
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

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float Likelihood {
        get {
            return this.likelihoodField;
        }
        set {
            this.likelihoodField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LikelihoodSpecified {
        get {
            return this.likelihoodFieldSpecified;
        }
        set {
            this.likelihoodFieldSpecified = value;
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

    protected override string XmlTypeName { get { return "Color"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Coordinates pass through writer.ToXml for float formatting. Colorspace is already a string
    /// and is passed unchanged.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAttributeString(null, "X", writer.ToXml(this.xField));
        writer.WriteAttributeString(null, "Y", writer.ToXml(this.yField));
        writer.WriteAttributeString(null, "Z", writer.ToXml(this.zField));
        writer.WriteAttributeString(null, "Colorspace", this.colorspaceField);
        if ((this.likelihoodFieldSpecified == true)) {
            writer.WriteAttributeString(null, "Likelihood", writer.ToXml(this.likelihoodField));
        }
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Only attributes with no namespace match a case. A namespaced attribute named X, for example,
    /// falls through to AnyAttr instead of overwriting the coordinate. Every path returns true,
    /// because anything unmatched is kept.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "X":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // reader.ToSingle converts the attribute text; the same call handles Y, Z and
                    // Likelihood.
                    this.xField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "Y":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.yField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "Z":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.zField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            case "Colorspace":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.colorspaceField = reader.AttributeValue;
                    return true;
                }
                break;
            case "Likelihood":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.likelihoodField = reader.ToSingle(reader.AttributeValue);
                    // Marks the value as present so a later write emits it again, which keeps the
                    // attribute through a round trip.
                    this.likelihoodFieldSpecified = true;
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// AnyAttr is the only array built with Append here, so it alone is passed to reader.Trim.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.anyAttrField);
    }
}
}
