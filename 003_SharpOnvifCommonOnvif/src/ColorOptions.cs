/*
 * Serializes ONVIF color options, whose content is one ordered list that mixes Color entries,
 * written as ColorList elements, with ColorspaceRange entries. Both kinds share the Items array.
 * Writing walks that array once and picks the element name from each item's runtime type, and
 * reading appends each recognised element to the same array in document order. Extra attributes
 * are kept in AnyAttr, but nothing stores unknown child elements. The member table describes Items
 * as a choice member that lists the same two name-to-type pairs.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using global::System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ColorOptions : XmlContract {

    /// <summary>
    /// Each entry is expected to be a Color or a ColorspaceRange. The XmlElement attributes on
    /// Items tie each of these types to its element name.
    /// </summary>
    private object[] itemsField;

    private System.Xml.XmlAttribute[] anyAttrField;

    private static XmlMember[] s_xmlMembers;

    [XmlElement("ColorList", typeof(Color), Order=0)]
    [XmlElement("ColorspaceRange", typeof(ColorspaceRange), Order=0)]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
    
    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }
    
    protected override string XmlTypeName => "ColorOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        if ((this.itemsField != null)) {
            for (int i = 0; (i < this.itemsField.Length); i = (i + 1)) {
                // Entries of any other type, including null, match neither branch and are skipped
                // without error. For example, the items { Color, null, ColorspaceRange } write one
                // ColorList element, then one ColorspaceRange element.
                if ((this.itemsField[i] is Color)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorList", ((Color)(this.itemsField[i])), "http://www.onvif.org/ver10/schema", "Color");
                }
                else if ((this.itemsField[i] is ColorspaceRange)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorspaceRange", ((ColorspaceRange)(this.itemsField[i])), "http://www.onvif.org/ver10/schema", "ColorspaceRange");
                }
            }
        }
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Returns true only after reading a ColorList or ColorspaceRange element from the schema
    /// namespace into Items. Anything else returns false, because no field here holds unknown
    /// elements.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "ColorList":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new Color()));
                    return true;
                }
                break;
            case "ColorspaceRange":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new ColorspaceRange()));
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Items and AnyAttr are the two arrays grown by Append, so both are trimmed once reading ends.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.itemsField);
        reader.Trim(ref this.anyAttrField);
    }

    public static IReadOnlyList<XmlMember> GetXmlMembers() {
        return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ColorOptions();

    /// <summary>
    /// The Items entry has the kind Choice. Its option list repeats the element names, namespace,
    /// types and factories used in ReadXmlElement and WriteXmlContent, so the three places must
    /// change together.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        return new[] {
            new XmlMember("Items", XmlMemberKind.Choice, typeof(object[]), typeof(object), XmlValueKind.Object, true, "", null, 0, false,
                o => ((ColorOptions)o).Items,
                (o, v) => ((ColorOptions)o).Items = (object[])v,
                null,
                null,
                () => new object[0],
                null,
                n => new object[n],
                null,
                () => new[] {
                    new XmlChoiceOption("ColorList", "http://www.onvif.org/ver10/schema", typeof(Color), () => new Color()),
                    new XmlChoiceOption("ColorspaceRange", "http://www.onvif.org/ver10/schema", typeof(ColorspaceRange), () => new ColorspaceRange()),
                },
                null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((ColorOptions)o).AnyAttr,
                (o, v) => ((ColorOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                null,
                null,
                () => new System.Xml.XmlAttribute[0],
                null,
                n => new System.Xml.XmlAttribute[n],
                null,
                null,
                null),
        };
    }
}
