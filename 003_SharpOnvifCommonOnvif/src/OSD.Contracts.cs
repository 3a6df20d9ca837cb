/*
 * Maps the ONVIF schema's on-screen-display text types to and from XML. OSDTextConfiguration holds
 * single values (type and format strings, font size, two colors, plain text and a persistence
 * flag). OSDTextOptions holds lists of type and format strings, a font size range and two color
 * option objects. Each of these has an extension type that keeps arbitrary child elements and
 * attributes. Write hooks emit named attributes without a namespace and children in the ONVIF
 * schema namespace in Order sequence; read hooks match one attribute or element by local name and
 * namespace and return true when they consume it. EndXmlRead trims every array that Append grew,
 * and optional value-type members carry a Specified flag that controls whether they are written
 * and is set when they are read.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Has AnyAttr but no element wildcard, so unknown attributes are kept while unknown child elements
/// make ReadXmlElement return false.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class OSDTextConfiguration : XmlContract {
    private string typeField;

    private string dateFormatField;

    private string timeFormatField;

    /// <summary>
    /// FontSize and its flag go together: the value is written only when FontSizeSpecified is true.
    /// For example, FontSize = 12 with the flag left false writes no FontSize element.
    /// </summary>
    private int fontSizeField;

    private bool fontSizeFieldSpecified;

    private OSDColor fontColorField;

    private OSDColor backgroundColorField;

    private string plainTextField;

    private OSDTextConfigurationExtension extensionField;

    /// <summary>
    /// Paired with its flag in the same way as FontSize, so an IsPersistentText left unflagged is
    /// written as if it were absent, whatever its value.
    /// </summary>
    private bool isPersistentTextField;

    private bool isPersistentTextFieldSpecified;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string Type {
        get { return this.typeField; }
        set { this.typeField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public string DateFormat {
        get { return this.dateFormatField; }
        set { this.dateFormatField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public string TimeFormat {
        get { return this.timeFormatField; }
        set { this.timeFormatField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public int FontSize {
        get { return this.fontSizeField; }
        set { this.fontSizeField = value; }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FontSizeSpecified {
        get { return this.fontSizeFieldSpecified; }
        set { this.fontSizeFieldSpecified = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public OSDColor FontColor {
        get { return this.fontColorField; }
        set { this.fontColorField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public OSDColor BackgroundColor {
        get { return this.backgroundColorField; }
        set { this.backgroundColorField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public string PlainText {
        get { return this.plainTextField; }
        set { this.plainTextField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public OSDTextConfigurationExtension Extension {
        get { return this.extensionField; }
        set { this.extensionField = value; }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool IsPersistentText {
        get { return this.isPersistentTextField; }
        set { this.isPersistentTextField = value; }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IsPersistentTextSpecified {
        get { return this.isPersistentTextFieldSpecified; }
        set { this.isPersistentTextFieldSpecified = value; }
    }


    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "OSDTextConfiguration";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// IsPersistentText is written before the wildcard attributes, and only when flagged. ToXml
    /// turns the bool into its XML text.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        if ((this.isPersistentTextFieldSpecified == true))
        {
            writer.WriteAttributeString(null, "IsPersistentText", writer.ToXml(this.isPersistentTextField));
        }
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Children follow Order 0 to 7. The string and object members are handed to the writer
    /// whatever their value, and only FontSize is guarded by its flag.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DateFormat", this.dateFormatField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TimeFormat", this.timeFormatField);
        if ((this.fontSizeFieldSpecified == true))
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FontSize", writer.ToXml(this.fontSizeField));
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "FontColor", this.fontColorField, "http://www.onvif.org/ver10/schema", "OSDColor");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "BackgroundColor", this.backgroundColorField, "http://www.onvif.org/ver10/schema", "OSDColor");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "PlainText", this.plainTextField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "OSDTextConfigurationExtension");
    }

    /// <summary>
    /// Only an IsPersistentText without a namespace is parsed, and reading it sets the flag so that
    /// a later write emits it again. Every other attribute, including a namespaced
    /// IsPersistentText, is appended to AnyAttr, so this always returns true.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        if ((reader.LocalName == "IsPersistentText")
                    && (string.IsNullOrEmpty(reader.NamespaceUri) == true)) {
            this.isPersistentTextField = reader.ToBoolean(reader.AttributeValue);
            this.isPersistentTextFieldSpecified = true;
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each name is accepted only in the ONVIF schema namespace. A wrong namespace breaks out of
    /// the switch and, like an unknown name, returns false, because this type keeps no element
    /// wildcard. A repeated element overwrites the earlier value.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
        case "Type":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.typeField = reader.ReadElementText();
            return true;

        case "DateFormat":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.dateFormatField = reader.ReadElementText();
            return true;

        case "TimeFormat":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.timeFormatField = reader.ReadElementText();
            return true;

        case "FontSize":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            // The text goes through ToInt32 and the flag is set, mirroring the guarded write. For
            // example, <FontSize>24</FontSize> gives FontSize 24 with FontSizeSpecified true.
            this.fontSizeField = reader.ToInt32(reader.ReadElementText());
            this.fontSizeFieldSpecified = true;
            return true;

        case "FontColor":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            // FontColor and BackgroundColor share the OSDColor type and differ only in element
            // name.
            this.fontColorField = reader.ReadElementObject<OSDColor>(()=> new OSDColor());
            return true;

        case "BackgroundColor":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.backgroundColorField = reader.ReadElementObject<OSDColor>(()=> new OSDColor());
            return true;

        case "PlainText":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.plainTextField = reader.ReadElementText();
            return true;

        case "Extension":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.extensionField = reader.ReadElementObject<OSDTextConfigurationExtension>(()=> new OSDTextConfigurationExtension());
            return true;
        }
        return false;
    }

    /// <summary>
    /// AnyAttr is the only array Append fills in this class, so it is the only one trimmed.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim<XmlAttribute>(ref this.anyAttrField);
    }
}

/// <summary>
/// Full wildcard: every attribute goes to AnyAttr and every child element to Any, and both read
/// hooks always return true, so nothing inside this type is rejected.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class OSDTextConfigurationExtension : XmlContract {
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
    public System.Xml.XmlElement[] Any {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "OSDTextConfigurationExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim<XmlAttribute>(ref this.anyAttrField);
    }
}

/// <summary>
/// Unlike OSDTextConfiguration, Type, DateFormat and TimeFormat are lists here, each filled by
/// repeated elements, and the font size is an IntRange rather than a single number.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class OSDTextOptions : XmlContract {
    private string[] typeField;

    private IntRange fontSizeRangeField;

    private string[] dateFormatField;

    private string[] timeFormatField;

    private OSDColorOptions fontColorField;

    private OSDColorOptions backgroundColorField;

    private OSDTextOptionsExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("Type", Order = 0)]
    public string[] Type {
        get { return this.typeField; }
        set { this.typeField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public IntRange FontSizeRange {
        get { return this.fontSizeRangeField; }
        set { this.fontSizeRangeField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute("DateFormat", Order = 2)]
    public string[] DateFormat {
        get { return this.dateFormatField; }
        set { this.dateFormatField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute("TimeFormat", Order = 3)]
    public string[] TimeFormat {
        get { return this.timeFormatField; }
        set { this.timeFormatField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public OSDColorOptions FontColor {
        get { return this.fontColorField; }
        set { this.fontColorField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public OSDColorOptions BackgroundColor {
        get { return this.backgroundColorField; }
        set { this.backgroundColorField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public OSDTextOptionsExtension Extension {
        get { return this.extensionField; }
        set { this.extensionField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "OSDTextOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes in Order 0 to 6, so the Type list comes before FontSizeRange and the two format lists
    /// follow it. A null array writes no elements.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        if ((this.typeField != default)) {
            for (int index = 0; (index < this.typeField.Length); index = (index + 1)) {
                // One Type element per entry; for example, an array of two strings gives two Type
                // elements in array order.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField[index]);
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "FontSizeRange", this.fontSizeRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        if ((this.dateFormatField != default)) {
            for (int index = 0; (index < this.dateFormatField.Length); index = (index + 1)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "DateFormat", this.dateFormatField[index]);
            }
        }
        if ((this.timeFormatField != default)) {
            for (int index = 0; (index < this.timeFormatField.Length); index = (index + 1)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "TimeFormat", this.timeFormatField[index]);
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "FontColor", this.fontColorField, "http://www.onvif.org/ver10/schema", "OSDColorOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "BackgroundColor", this.backgroundColorField, "http://www.onvif.org/ver10/schema", "OSDColorOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "OSDTextOptionsExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Repeated Type, DateFormat and TimeFormat elements are appended in document order, so three
    /// Type elements become a three-entry array, while single-valued members are overwritten when
    /// repeated. Wrong namespaces and unknown names return false, since there is no element
    /// wildcard.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
        case "Type":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            reader.Append(ref this.typeField, reader.ReadElementText());
            return true;

        case "FontSizeRange":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.fontSizeRangeField = reader.ReadElementObject<IntRange>(()=> new IntRange());
            return true;

        case "DateFormat":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            reader.Append(ref this.dateFormatField, reader.ReadElementText());
            return true;

        case "TimeFormat":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            reader.Append(ref this.timeFormatField, reader.ReadElementText());
            return true;

        case "FontColor":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.fontColorField = reader.ReadElementObject<OSDColorOptions>(()=> new OSDColorOptions());
            return true;

        case "BackgroundColor":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.backgroundColorField = reader.ReadElementObject<OSDColorOptions>(()=> new OSDColorOptions());
            return true;

        case "Extension":
            if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                break;
            }
            this.extensionField = reader.ReadElementObject<OSDTextOptionsExtension>(()=> new OSDTextOptionsExtension());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Trims the three string arrays and AnyAttr, which are the arrays Append fills. FontSizeRange
    /// and the color and extension objects are single values.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.typeField);
        reader.Trim(ref this.dateFormatField);
        reader.Trim(ref this.timeFormatField);
        reader.Trim<XmlAttribute>(ref this.anyAttrField);
    }
}

/// <summary>
/// The same full wildcard as OSDTextConfigurationExtension: all attributes go to AnyAttr and all
/// child elements to Any.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class OSDTextOptionsExtension : XmlContract {
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
    public System.Xml.XmlElement[] Any {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "OSDTextOptionsExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim<XmlAttribute>(ref this.anyAttrField);
    }
}
