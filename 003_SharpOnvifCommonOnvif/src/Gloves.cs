/*
 * Carries a ColorDescriptor and an optional boolean, and moves them to and from XML through the
 * XmlContract overrides below. Writing emits Color first, then Wear only when WearSpecified is
 * set, then any captured extra elements. Reading sorts each child by local name plus namespace and
 * routes everything else into Any, including a known name in another namespace. Attributes are
 * never matched by name, so all of them go to AnyAttr. After the children are read, EndXmlRead
 * hands both catch-all arrays to Trim, and the static member table describes the same four members
 * for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
public partial class Gloves : XmlContract
{
    private ColorDescriptor colorField;

    private bool wearField;

    /// <summary>
    /// Presence flag for Wear. WriteXmlContent emits Wear only while this is true, and reading a
    /// Wear element sets it, so an explicit false is kept apart from an absent element. Setting
    /// Wear through its property leaves this flag unchanged.
    /// </summary>
    private bool wearFieldSpecified;

    /// <summary>
    /// Holds child elements that ReadXmlElement did not match, in the order they arrived, and
    /// writes them back after Wear.
    /// </summary>
    private XmlElement[] anyField;

    /// <summary>
    /// Holds every attribute read; WriteXmlAttributes writes them back as they are.
    /// </summary>
    private XmlAttribute[] anyAttrField;

    /// <summary>
    /// Member table cache, filled once by GetXmlMembers.
    /// </summary>
    private static XmlMember[] s_xmlMembers;

    /// <remarks/>
    [XmlElement(Order=0)]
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

    /// <remarks/>
    [XmlElement(Order=1)]
    public bool Wear
    {
        get
        {
            return this.wearField;
        }
        set
        {
            this.wearField = value;
        }
    }

    /// <remarks/>
    [XmlIgnore]
    public bool WearSpecified
    {
        get
        {
            return this.wearFieldSpecified;
        }
        set
        {
            this.wearFieldSpecified = value;
        }
    }

    /// <remarks/>
    [XmlAnyElement(Order=2)]
    public XmlElement[] Any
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

    /// <remarks/>
    [XmlAnyAttribute()]
    public XmlAttribute[] AnyAttr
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
        get { return "Gloves"; }
    }
    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver20/analytics/humanbody"; }
    }
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Color is written with no presence check. The element sits in the humanbody namespace,
        // but its type is ColorDescriptor from the ver10 schema namespace.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
        if (this.wearFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Wear", writer.ToXml(this.wearField));
        }
        writer.WriteAny(this.anyField);
    }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Color":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody") { this.colorField = reader.ReadElementObject(() => new ColorDescriptor()); return true; }
                break;
            case "Wear":
                // A Wear element in any other namespace breaks out of the switch and is appended
                // to Any instead of being parsed.
                if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") break;
                this.wearField = reader.ToBoolean(reader.ReadElementText()); this.wearFieldSpecified = true; return true;
        }
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
    /// <summary>
    /// EnsureInitialized runs BuildXmlMembers only while the field is null. If threads race, more
    /// than one table may be built, but only one is stored and returned to all of them, and once
    /// the field is set the ??= skips the call.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() => new Gloves();

    /// <summary>
    /// The order values 0 to 2 follow the XmlElement Order attributes, and AnyAttr also uses 0
    /// because it is an attribute. Only Wear passes accessors for its Specified flag, and the two
    /// array entries add a factory that builds an array of a given length.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new XmlMember("Color",XmlMemberKind.Element,typeof(ColorDescriptor),typeof(ColorDescriptor),XmlValueKind.Contract,false,"Color",@"http://www.onvif.org/ver20/analytics/humanbody",0,true,o=>((Gloves)o).Color,(o,v)=>((Gloves)o).Color=(ColorDescriptor)v,null,null,()=>new ColorDescriptor(),()=>new ColorDescriptor()),
        new XmlMember("Wear",XmlMemberKind.Element,typeof(bool),typeof(bool),XmlValueKind.Primitive,false,"Wear",@"http://www.onvif.org/ver20/analytics/humanbody",1,true,o=>((Gloves)o).Wear,(o,v)=>((Gloves)o).Wear=(bool)v,o=>((Gloves)o).WearSpecified,(o,v)=>((Gloves)o).WearSpecified=v,()=>default(bool),()=>default(bool)),
        new XmlMember("Any",XmlMemberKind.AnyElement,typeof(XmlElement[]),typeof(XmlElement),XmlValueKind.XmlElement,true,"",null,2,false,o=>((Gloves)o).Any,(o,v)=>((Gloves)o).Any=(XmlElement[])v,null,null,()=>new XmlElement[0],null,n=>new XmlElement[n]),
        new XmlMember("AnyAttr",XmlMemberKind.AnyAttribute,typeof(XmlAttribute[]),typeof(XmlAttribute),XmlValueKind.XmlAttribute,true,"",null,0,true,o=>((Gloves)o).AnyAttr,(o,v)=>((Gloves)o).AnyAttr=(XmlAttribute[])v,null,null,()=>new XmlAttribute[0],null,n=>new XmlAttribute[n]),
    ];
}
