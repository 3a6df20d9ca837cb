/*
 * Reads and writes a Weapon element from the human body analytics namespace. Its content is two
 * text fields, Category and Pose, with a ColorDescriptor object between them, plus open lists of
 * extra elements and extra attributes. WriteXmlAttributes emits the captured attributes, and
 * WriteXmlContent emits Category, Color, Pose and then Any, in that order. On reading,
 * ReadXmlAttribute stores each attribute in AnyAttr, and ReadXmlElement dispatches human-body
 * children by local name and sends anything else to Any. EndXmlRead calls Trim on both arrays, and
 * the lazily built XmlMember table lists the same five members.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
public class Weapon : XmlContract {
    
    private const string HumanBodyNamespace = "http://www.onvif.org/ver20/analytics/humanbody";
    
    private string categoryField;
    
    private ColorDescriptor colorField;
    
    private string poseField;
    
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Holds the attributes found on the Weapon element, since the class declares no named
    /// attributes.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Category
    {
        get
        {
            return this.categoryField;
        }
        set
        {
            this.categoryField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ColorDescriptor Color
    {
        get
        {
            return this.colorField;
        }
        set
        {
            this.colorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Pose
    {
        get
        {
            return this.poseField;
        }
        set
        {
            this.poseField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }
    
    protected override string XmlTypeName
    {
        get
        {
            return "Weapon";
        }
    }
    
    protected override string XmlTypeNamespace
    {
        get
        {
            return HumanBodyNamespace;
        }
    }
    
    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return GetXmlMembers();
        }
    }
    
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Attributes are written through this separate override, while WriteXmlContent writes the
        // child elements.
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString(HumanBodyNamespace, "Category", this.categoryField);
        // The Color element sits in the human body namespace, but its type, ColorDescriptor, is
        // named in the ver10 schema namespace, so both namespaces are passed.
        writer.WriteElement(HumanBodyNamespace, "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        writer.WriteElementString(HumanBodyNamespace, "Pose", this.poseField);
        writer.WriteAny(this.anyField);
    }
    
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Each attribute goes to AnyAttr without any check, and none is matched by name.
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Names are matched only inside the human body namespace. A Category element in the ver10
        // schema namespace, for instance, would be stored in Any as raw XML instead.
        if (reader.NamespaceUri == HumanBodyNamespace)
        {
            switch (reader.LocalName)
            {
                case "Category":
                    // Category and Pose are read as plain element text, so a repeated element
                    // overwrites the earlier value.
                    this.categoryField = reader.ReadElementText();
                    return true;
                case "Color":
                    this.colorField = reader.ReadElementObject<ColorDescriptor>(() => new ColorDescriptor());
                    return true;
                case "Pose":
                    this.poseField = reader.ReadElementText();
                    return true;
            }
        }
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
        // Both open arrays were grown with Append while reading, so both get the Trim call here.
        reader.Trim<System.Xml.XmlAttribute>(ref this.anyAttrField);
    }
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override XmlContract CreateXmlInstance()
    {
        return new Weapon();
    }
    
    private static XmlMember[] BuildXmlMembers()
    {
        // Category and Pose are plain string members, so all of their factory and array arguments
        // are null.
        XmlMember category = new XmlMember(
            "Category", XmlMemberKind.Element,
            typeof(string), typeof(string), XmlValueKind.Primitive, false,
            "Category", HumanBodyNamespace, 0, true,
            o => ((Weapon)o).Category,
            (o, v) => ((Weapon)o).Category = (string)v,
            null, null, null, null, null, null, null, null);
        XmlMember color = new XmlMember(
            "Color", XmlMemberKind.Element,
            typeof(ColorDescriptor), typeof(ColorDescriptor), XmlValueKind.Contract, false,
            "Color", HumanBodyNamespace, 1, true,
            o => ((Weapon)o).Color,
            (o, v) => ((Weapon)o).Color = (ColorDescriptor)v,
            null, null,
            () => new ColorDescriptor(),
            () => new ColorDescriptor(),
            null, null, null, null);
        XmlMember pose = new XmlMember(
            "Pose", XmlMemberKind.Element,
            typeof(string), typeof(string), XmlValueKind.Primitive, false,
            "Pose", HumanBodyNamespace, 2, true,
            o => ((Weapon)o).Pose,
            (o, v) => ((Weapon)o).Pose = (string)v,
            null, null, null, null, null, null, null, null);
        XmlMember any = new XmlMember(
            "Any", XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true,
            "", null, 3, false,
            o => ((Weapon)o).Any,
            (o, v) => ((Weapon)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null);
        // AnyAttr has order 0, the same as Category, but it is an attribute member. It is not part
        // of the element sequence that numbers Category, Color, Pose and Any from 0 to 3.
        XmlMember anyAttr = new XmlMember(
            "AnyAttr", XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true,
            "", null, 0, true,
            o => ((Weapon)o).AnyAttr,
            (o, v) => ((Weapon)o).AnyAttr = (System.Xml.XmlAttribute[])v,
            null, null,
            () => new System.Xml.XmlAttribute[0],
            null,
            n => new System.Xml.XmlAttribute[n],
            null, null, null);
        return new XmlMember[] { category, color, pose, any, anyAttr };
    }
}
