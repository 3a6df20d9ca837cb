/*
 * Maps an ONVIF Config to and from XML: a Parameters ItemList element plus Name and Type
 * attributes, where Type is a qualified name. It keeps no catch-all arrays, so unknown attributes
 * and elements return false instead of being stored. Nothing is built with Append, and there is no
 * EndXmlRead override.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Config : SharpOnvifCommon.Xml.XmlContract {
    
    private ItemList parametersField;
    
    private string nameField;
    
    /// <summary>
    /// Held as an XmlQualifiedName rather than text, so it is converted through the reader and
    /// writer qualified-name helpers in each direction.
    /// </summary>
    private System.Xml.XmlQualifiedName typeField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ItemList Parameters {
        get {
            return this.parametersField;
        }
        set {
            this.parametersField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.Xml.XmlQualifiedName Type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }

    protected override string XmlTypeName { get { return "Config"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Name and Type are written on every call, with no presence flags. Type is converted with
    /// writer.QualifiedNameToString before writing.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAttributeString(null, "Name", this.nameField);
        writer.WriteAttributeString(null, "Type", writer.QualifiedNameToString(this.typeField));
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Parameters", this.parametersField, "http://www.onvif.org/ver10/schema", "ItemList");
    }

    /// <summary>
    /// Only unqualified Name and Type attributes are accepted. Any other attribute returns false,
    /// because Config has no AnyAttr to hold it.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "Name":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.nameField = reader.AttributeValue;
                    return true;
                }
                break;
            case "Type":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // reader.ToQualifiedName turns the attribute text into the XmlQualifiedName
                    // that the writer converts back on output.
                    this.typeField = reader.ToQualifiedName(reader.AttributeValue);
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Parameters is the only child recognised, and it must be in the schema namespace. A repeated
    /// Parameters element replaces the earlier one.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        if (((reader.LocalName == "Parameters") 
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            this.parametersField = reader.ReadElementObject(delegate { return new ItemList(); });
            return true;
        }
        return false;
    }
}
}
