/*
 * Maps ONVIF ColorOptions to and from XML: a choice between ColorList entries holding Color
 * objects and ColorspaceRange entries, kept together in one object array. Reading appends each
 * match to Items in document order. Writing walks that array and picks the element name from each
 * item's runtime type. Every attribute is accepted into AnyAttr, but child elements have no
 * catch-all.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ColorOptions : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// A mixed array of Color and ColorspaceRange instances. The output element name depends on
    /// each item's type, not on its position.
    /// </summary>
    private object[] itemsField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("ColorList", typeof(Color), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("ColorspaceRange", typeof(ColorspaceRange), Order=0)]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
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

    protected override string XmlTypeName { get { return "ColorOptions"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Worked case: Items holding a Color, a ColorspaceRange and another Color writes ColorList,
    /// ColorspaceRange and ColorList in that order. An item of any other type matches neither test
    /// and produces no output, and a null Items writes nothing.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        if ((this.itemsField != null)) {
            for (int i = 0; (i < this.itemsField.Length); i = (i + 1)) {
                if ((this.itemsField[i] is Color)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorList", ((Color)(this.itemsField[i])), "http://www.onvif.org/ver10/schema", "Color");
                }
                else if ((this.itemsField[i] is ColorspaceRange)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorspaceRange", ((ColorspaceRange)(this.itemsField[i])), "http://www.onvif.org/ver10/schema", "ColorspaceRange");
                }
            }
        }
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Returns false for every element other than ColorList or ColorspaceRange in the schema
    /// namespace, since this type has no Any array to keep it in.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "ColorList":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Both cases append to the same Items array, so reading keeps the interleaving
                    // of the two element kinds.
                    reader.Append(ref this.itemsField, reader.ReadElementObject(delegate { return new Color(); }));
                    return true;
                }
                break;
            case "ColorspaceRange":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    reader.Append(ref this.itemsField, reader.ReadElementObject(delegate { return new ColorspaceRange(); }));
                    return true;
                }
                break;
        }
        return false;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.itemsField);
        reader.Trim(ref this.anyAttrField);
    }
}
}
