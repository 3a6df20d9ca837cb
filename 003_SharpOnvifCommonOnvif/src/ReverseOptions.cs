/*
 * Holds a list of ReverseMode values, each written as its own repeated Mode element, plus an
 * optional ReverseOptionsExtension child and extra attributes. On read, each Mode element is
 * appended in document order, so two Mode elements yield a two-entry array. Unknown attributes are
 * kept in AnyAttr. There is no Any array, so unknown child elements are reported as not handled.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ReverseOptions : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Null means no Mode elements were read or set; reading grows the array one entry at a time
    /// through Append.
    /// </summary>
    private ReverseMode[] modeField;
    
    private ReverseOptionsExtension extensionField;
    
    private System.Xml.XmlAttribute[] anyAttrField;


    [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
    public ReverseMode[] Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ReverseOptionsExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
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

    protected override string XmlTypeName => "ReverseOptions";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // A null array writes nothing. Otherwise each entry becomes a sibling Mode element with no
        // wrapper, so two values produce two Mode elements.
        if (this.modeField != null) {
            for (int i = 0; i < this.modeField.Length; i++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField[i]));
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ReverseOptionsExtension");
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
            case "Mode":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // Append rather than assignment, so repeated Mode elements accumulate instead of
                // overwriting one another.
                reader.Append(ref this.modeField, EnumXml.ParseReverseMode(reader.ReadElementText()));
                return true;
            }

            case "Extension":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.extensionField = reader.ReadElementObject<SharpOnvifCommon.Onvif.ReverseOptionsExtension>(() => new SharpOnvifCommon.Onvif.ReverseOptionsExtension());
                return true;
            }
        }
        // Any other element, or Mode/Extension in a foreign namespace, returns false because this
        // type has nowhere to keep it.
        return false;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // modeField is trimmed alongside anyAttrField because both were built through Append.
        reader.Trim(ref this.modeField);
        reader.Trim(ref this.anyAttrField);
    }
}
