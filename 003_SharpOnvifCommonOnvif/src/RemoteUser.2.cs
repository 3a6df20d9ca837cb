/*
 * Stores a username string, a password string and a derived-password flag as an XML contract in
 * the ONVIF schema namespace. On write, captured extra attributes go on the start element first.
 * Then Username, Password, UseDerivedPassword and any captured extra elements follow, in that
 * order. On read, each child element is dispatched by local name and namespace. Anything not
 * recognised is kept in Any, and every attribute goes to AnyAttr, so no input is dropped.
 * EndXmlRead then passes both arrays to Trim.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RemoteUser : SharpOnvifCommon.Xml.XmlContract {
    
    private string usernameField;
    
    private string passwordField;
    
    private bool useDerivedPasswordField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;


    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Username {
        get {
            return this.usernameField;
        }
        set {
            this.usernameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Password {
        get {
            return this.passwordField;
        }
        set {
            this.passwordField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public bool UseDerivedPassword {
        get {
            return this.useDerivedPasswordField;
        }
        set {
            this.useDerivedPasswordField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

    protected override string XmlTypeName => "RemoteUser";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Username", this.usernameField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Password", this.passwordField);
        // UseDerivedPassword has no Specified flag, so it is always written; an instance whose
        // flag was never assigned writes the bool default, false.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "UseDerivedPassword", writer.ToXml(this.useDerivedPasswordField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // This type declares no named XML attributes, so every attribute, whatever its name, is
        // appended to AnyAttr and reported as handled.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // A known local name in another namespace hits break, which leaves the switch and falls
        // through to the Any capture below. For example, a Username element from a foreign
        // namespace lands in Any, not usernameField.
        switch (reader.LocalName)
        {
            case "Username":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.usernameField = reader.ReadElementText();
                return true;
            }

            case "Password":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.passwordField = reader.ReadElementText();
                return true;
            }

            case "UseDerivedPassword":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The element text is converted through reader.ToBoolean before it is stored; a
                // repeated element overwrites the earlier value.
                this.useDerivedPasswordField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }

        }

        // Reached for unmatched names and for namespace mismatches alike; returning true means no
        // child element is ever reported as unhandled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Any and AnyAttr were grown one item at a time through Append, so both are passed to Trim
        // once reading is over.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
