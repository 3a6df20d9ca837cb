/*
 * Describes a rotation setting as a Mode element, an optional Degree element, an optional
 * RotateExtension child and an optional Mirror attribute. Degree and Mirror are value types, so
 * each is paired with a Specified flag that decides whether it is written. Reading either one sets
 * its flag, so values read in are written back out. Unknown attributes are kept in AnyAttr. There
 * is no Any array, so unknown child elements are reported as not handled.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Rotate : SharpOnvifCommon.Xml.XmlContract {
    
    private RotateMode modeField;
    
    private int degreeField;
    
    private RotateExtension extensionField;
    
    private bool mirrorField;

    /// <summary>
    /// Setting Degree does not set this flag; without it, for example, Degree = 90 is silently left
    /// out of the output.
    /// </summary>
    private bool degreeFieldSpecified;

    /// <summary>
    /// Same rule for the Mirror attribute: it is written only once this flag is true.
    /// </summary>
    private bool mirrorFieldSpecified;

    private System.Xml.XmlAttribute[] anyAttrField;


    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public RotateMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int Degree {
        get {
            return this.degreeField;
        }
        set {
            this.degreeField = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps this flag out of XmlSerializer output; here it only gates WriteXmlContent.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DegreeSpecified {
        get {
            return this.degreeFieldSpecified;
        }
        set {
            this.degreeFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public RotateExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Mirror {
        get {
            return this.mirrorField;
        }
        set {
            this.mirrorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MirrorSpecified {
        get {
            return this.mirrorFieldSpecified;
        }
        set {
            this.mirrorFieldSpecified = value;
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

    protected override string XmlTypeName => "Rotate";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Mirror is written unqualified (null namespace), matching the read side, which accepts it
        // only with an empty namespace. It is written before any captured attributes.
        if (this.mirrorFieldSpecified) {
            writer.WriteAttributeString(null, "Mirror", writer.ToXml(mirrorField));
        }
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Mode has no Specified flag and is always written, using the enum default when never set.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
        // For example, degreeField 0 with the flag false writes no Degree element, while the flag
        // true writes Degree with text for 0.
        if (this.degreeFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Degree", writer.ToXml(degreeField));
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RotateExtension");
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName) {
            case "Mirror":
            {
                // A Mirror attribute carrying any namespace is not this one; break sends it to
                // AnyAttr below.
                if (!string.IsNullOrEmpty(reader.NamespaceUri)) break;
                this.mirrorField = reader.ToBoolean(reader.AttributeValue);
                this.mirrorFieldSpecified = true;
                return true;
            }
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.modeField = EnumXml.ParseRotateMode(reader.ReadElementText());
                return true;
            }

            case "Degree":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The text goes through reader.ToInt32, and the flag is set so the value survives
                // a later write.
                this.degreeField = reader.ToInt32(reader.ReadElementText());
                this.degreeFieldSpecified = true;
                return true;
            }

            case "Extension":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.extensionField = reader.ReadElementObject<SharpOnvifCommon.Onvif.RotateExtension>(() => new SharpOnvifCommon.Onvif.RotateExtension());
                return true;
            }
        }
        // Unmatched elements, or known names in a foreign namespace, return false since there is
        // no Any array to hold them.
        return false;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Only anyAttrField is built through Append here, so it alone is trimmed.
        reader.Trim(ref this.anyAttrField);
    }
}
