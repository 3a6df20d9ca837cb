/*
 * Lists rotation options: repeated Mode elements, a DegreeList wrapper of integer Items, and an
 * optional RotateOptionsExtension child. Optional Reboot and Mirror attributes each have a
 * Specified flag. Writing emits flagged attributes and then captured ones on the start element,
 * then Mode, DegreeList and Extension. Reading appends each Mode and each Items value in document
 * order and sets a flag when its attribute appears. Unknown attributes are kept, but unknown
 * elements return false. EndXmlRead trims every array that Append built.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RotateOptions : SharpOnvifCommon.Xml.XmlContract {
    
    private RotateMode[] modeField;
    
    /// <summary>
    /// Written as one DegreeList element holding an Items child per value, unlike Mode, which
    /// repeats without a wrapper.
    /// </summary>
    private int[] degreeListField;
    
    private RotateOptionsExtension extensionField;
    
    private bool rebootField;
    
    private bool mirrorField;
    
    /// <summary>
    /// Must be set for Reboot to be written; assigning Reboot alone leaves it out of the output.
    /// </summary>
    private bool rebootFieldSpecified;
    
    /// <summary>
    /// Same gating for Mirror: false means the attribute is omitted even if Mirror is true.
    /// </summary>
    private bool mirrorFieldSpecified;
    
    private System.Xml.XmlAttribute[] anyAttrField;


    [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
    public RotateMode[] Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[] DegreeList {
        get {
            return this.degreeListField;
        }
        set {
            this.degreeListField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public RotateOptionsExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Reboot {
        get {
            return this.rebootField;
        }
        set {
            this.rebootField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RebootSpecified {
        get {
            return this.rebootFieldSpecified;
        }
        set {
            this.rebootFieldSpecified = value;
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

    protected override string XmlTypeName => "RotateOptions";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Reboot then Mirror, each only when flagged and both unqualified, followed by captured
        // attributes.
        if (this.rebootFieldSpecified) {
            writer.WriteAttributeString(null, "Reboot", writer.ToXml(rebootField));
        }
        if (this.mirrorFieldSpecified) {
            writer.WriteAttributeString(null, "Mirror", writer.ToXml(mirrorField));
        }
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Null writes nothing; each entry becomes its own sibling Mode element.
        if (this.modeField != null) {
            for (int i = 0; i < this.modeField.Length; i++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField[i]));
            }
        }
        // Null omits the wrapper entirely, while a non-null empty array still writes an empty
        // DegreeList. For example, [0, 90, 180] writes DegreeList containing three Items elements.
        if (this.degreeListField != null) {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "DegreeList");
            for (int i = 0; i < this.degreeListField.Length; i++) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(degreeListField[i]));
            }
            // Closes the DegreeList opened above; the start and end calls must stay paired around
            // the loop.
            writer.WriteEndElement();
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RotateOptionsExtension");
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName) {
            case "Reboot":
            {
                // A Reboot attribute with any namespace breaks out of the switch and is captured
                // in AnyAttr instead.
                if (!string.IsNullOrEmpty(reader.NamespaceUri)) break;
                this.rebootField = reader.ToBoolean(reader.AttributeValue);
                this.rebootFieldSpecified = true;
                return true;
            }
            case "Mirror":
            {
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
                // Appended, so repeated Mode elements accumulate in document order.
                reader.Append(ref this.modeField, EnumXml.ParseRotateMode(reader.ReadElementText()));
                return true;
            }

            case "DegreeList":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // ReadWrappedArray receives the item namespace, the item name and a callback. Each
                // callback run parses one Items text to an int and appends it, so a second
                // DegreeList element adds to the values of the first.
                reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => {
                    reader.Append(ref this.degreeListField, reader.ToInt32(reader.ReadElementText()));
                });
                return true;
            }

            case "Extension":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.extensionField = reader.ReadElementObject<SharpOnvifCommon.Onvif.RotateOptionsExtension>(() => new SharpOnvifCommon.Onvif.RotateOptionsExtension());
                return true;
            }
        }
        // No Any array exists here, so unmatched elements, and known names in another namespace,
        // are reported unhandled.
        return false;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // All three arrays were grown through Append, so each is passed to Trim.
        reader.Trim(ref this.modeField);
        reader.Trim(ref this.degreeListField);
        reader.Trim(ref this.anyAttrField);
    }
}
