/*
 * Maps the ONVIF human-body Clothing element, in the ver20 analytics humanbody namespace, to and
 * from XML through the XmlContract hooks. Five single child objects, Scarf, Gloves, Tops, Bottoms
 * and Shoes, are matched by name and namespace. Unknown child elements land in Any, and every
 * attribute passed to ReadXmlAttribute lands in AnyAttr. WriteXmlAttributes emits the captured
 * attributes, and WriteXmlContent emits the five children in a fixed order followed by the Any
 * elements. After reading, EndXmlRead trims the two catch-all arrays, and BuildXmlMembers
 * describes all seven members for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
public class Clothing : XmlContract {

    /// <summary>
    /// Each of the five object fields holds one child. ReadXmlElement assigns rather than appends,
    /// so if the input repeats Scarf only the last one is kept.
    /// </summary>
    private Scarf scarfField;

    private Gloves glovesField;

    private Tops topsField;

    private Bottoms bottomsField;

    private Shoes shoesField;

    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Holds every attribute passed to ReadXmlAttribute, because the class declares no named
    /// attributes of its own.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public Scarf Scarf {
        get {
            return this.scarfField;
        }
        set {
            this.scarfField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Gloves Gloves {
        get {
            return this.glovesField;
        }
        set {
            this.glovesField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public Tops Tops {
        get {
            return this.topsField;
        }
        set {
            this.topsField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public Bottoms Bottoms {
        get {
            return this.bottomsField;
        }
        set {
            this.bottomsField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public Shoes Shoes {
        get {
            return this.shoesField;
        }
        set {
            this.shoesField = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "Clothing";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Only the catch-all attributes are written, because Clothing has no typed attribute
        // members.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The write order follows the Order values 0 to 4 on the properties. The element namespace
        // and the type namespace are the same humanbody namespace as XmlTypeNamespace.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Scarf", this.scarfField, "http://www.onvif.org/ver20/analytics/humanbody", "Scarf");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Gloves", this.glovesField, "http://www.onvif.org/ver20/analytics/humanbody", "Gloves");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Tops", this.topsField, "http://www.onvif.org/ver20/analytics/humanbody", "Tops");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Bottoms", this.bottomsField, "http://www.onvif.org/ver20/analytics/humanbody", "Bottoms");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Shoes", this.shoesField, "http://www.onvif.org/ver20/analytics/humanbody", "Shoes");
        // Unknown elements are written after the five typed ones, wherever they appeared in the
        // input.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // The method returns true for every attribute, so each one that reaches it is kept in
        // AnyAttr for WriteXmlAttributes to emit.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Matching is ordinal on local name and namespace. A Scarf element in another namespace or
        // with other casing is not taken here and ends up in Any.
        if ((string.Equals(reader.LocalName, "Scarf", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver20/analytics/humanbody", System.StringComparison.Ordinal))) {
            this.scarfField = reader.ReadElementObject(() => new Scarf());
            return true;
        }
        if ((string.Equals(reader.LocalName, "Gloves", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver20/analytics/humanbody", System.StringComparison.Ordinal))) {
            this.glovesField = reader.ReadElementObject(() => new Gloves());
            return true;
        }
        if ((string.Equals(reader.LocalName, "Tops", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver20/analytics/humanbody", System.StringComparison.Ordinal))) {
            this.topsField = reader.ReadElementObject(() => new Tops());
            return true;
        }
        if ((string.Equals(reader.LocalName, "Bottoms", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver20/analytics/humanbody", System.StringComparison.Ordinal))) {
            this.bottomsField = reader.ReadElementObject(() => new Bottoms());
            return true;
        }
        if ((string.Equals(reader.LocalName, "Shoes", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver20/analytics/humanbody", System.StringComparison.Ordinal))) {
            this.shoesField = reader.ReadElementObject(() => new Shoes());
            return true;
        }
        // Any child not matched above is kept rather than rejected, so the method returns true for
        // every element.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims the two arrays grown through Append. The five object fields are assigned directly
        // and need no trimming.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // The table is built once per type. Under a race, EnsureInitialized may call
        // BuildXmlMembers more than once, but it stores a single array that all callers then
        // share.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Routes the instance property to the static table, so a caller holding only an XmlContract
    /// reference sees Clothing's seven members.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a new empty Clothing, so shared code can create instances of this exact type.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Clothing();

    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        // There are seven entries, one per property, in declaration order. The Any entry passes an
        // empty name and a null namespace, unlike the five named elements.
        var __defs = new SharpOnvifCommon.Xml.XmlMember[7];
        // Contract members pass no arrayCreator and build a fresh instance for both defaultFn and
        // emptyCtor. The getter and setter lambdas cast the untyped object to Clothing and the
        // value to the member type.
        __defs[0] = new SharpOnvifCommon.Xml.XmlMember("Scarf", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Scarf), typeof(Scarf), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Scarf", "http://www.onvif.org/ver20/analytics/humanbody", 0, true, o => ((Clothing)o).Scarf, (o, v) => ((Clothing)o).Scarf = (Scarf)v, defaultFn: () => new Scarf(), emptyCtor: () => new Scarf(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[1] = new SharpOnvifCommon.Xml.XmlMember("Gloves", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Gloves), typeof(Gloves), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Gloves", "http://www.onvif.org/ver20/analytics/humanbody", 1, true, o => ((Clothing)o).Gloves, (o, v) => ((Clothing)o).Gloves = (Gloves)v, defaultFn: () => new Gloves(), emptyCtor: () => new Gloves(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[2] = new SharpOnvifCommon.Xml.XmlMember("Tops", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Tops), typeof(Tops), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Tops", "http://www.onvif.org/ver20/analytics/humanbody", 2, true, o => ((Clothing)o).Tops, (o, v) => ((Clothing)o).Tops = (Tops)v, defaultFn: () => new Tops(), emptyCtor: () => new Tops(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[3] = new SharpOnvifCommon.Xml.XmlMember("Bottoms", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Bottoms), typeof(Bottoms), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Bottoms", "http://www.onvif.org/ver20/analytics/humanbody", 3, true, o => ((Clothing)o).Bottoms, (o, v) => ((Clothing)o).Bottoms = (Bottoms)v, defaultFn: () => new Bottoms(), emptyCtor: () => new Bottoms(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[4] = new SharpOnvifCommon.Xml.XmlMember("Shoes", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Shoes), typeof(Shoes), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Shoes", "http://www.onvif.org/ver20/analytics/humanbody", 4, true, o => ((Clothing)o).Shoes, (o, v) => ((Clothing)o).Shoes = (Shoes)v, defaultFn: () => new Shoes(), emptyCtor: () => new Shoes(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[5] = new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 5, false, o => ((Clothing)o).Any, (o, v) => ((Clothing)o).Any = (System.Xml.XmlElement[])v, defaultFn: () => new System.Xml.XmlElement[0], emptyCtor: null, arrayCreator: n => new System.Xml.XmlElement[n], listAdd: null, listToArray: null);
        // AnyAttr takes order 0, while Any holds 5, because its property carries XmlAnyAttribute
        // with no Order. Its empty-array default and arrayCreator mirror the Any entry.
        __defs[6] = new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Clothing)o).AnyAttr, (o, v) => ((Clothing)o).AnyAttr = (System.Xml.XmlAttribute[])v, defaultFn: () => new System.Xml.XmlAttribute[0], emptyCtor: null, arrayCreator: n => new System.Xml.XmlAttribute[n], listAdd: null, listToArray: null);
        return __defs;
    }
}
