/*
 * Carries a session timeout, kept as text, plus open-ended extra elements and attributes, in the
 * ONVIF schema namespace. Writing emits captured attributes, then SessionTimeout, then the extra
 * elements. Reading keeps SessionTimeout when it is in the schema namespace and sends every other
 * element to Any and every attribute to AnyAttr. EndXmlRead then trims both arrays.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ReplayConfiguration : SharpOnvifCommon.Xml.XmlContract {
    
    private string sessionTimeoutField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;


    /// <summary>
    /// The xs:duration value stays a string: for example "PT30S" is stored and written back exactly
    /// as read, never converted to a TimeSpan, so callers parse and format it themselves.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="duration")]
    public string SessionTimeout {
        get {
            return this.sessionTimeoutField;
        }
        set {
            this.sessionTimeoutField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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

    protected override string XmlTypeName => "ReplayConfiguration";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", this.sessionTimeoutField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "SessionTimeout":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The raw element text is assigned as is; text that is not a valid duration is not
                // rejected at this point.
                this.sessionTimeoutField = reader.ReadElementText();
                return true;
            }

        }

        // Everything not matched above, including SessionTimeout in another namespace, is appended
        // to Any and reported as handled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
