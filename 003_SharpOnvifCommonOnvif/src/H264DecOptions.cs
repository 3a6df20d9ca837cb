/*
 * Holds two repeatable lists, of VideoResolution objects and H264Profile values, and two IntRange
 * objects, plus catch-all arrays for unknown elements and attributes, all in the ver10 schema
 * namespace. Each list item is written as its own sibling element named after the list. Reading
 * appends one item per such element, so the arrays grow element by element until EndXmlRead passes
 * all four arrays built by Append to Trim. Unknown names and known names in a wrong namespace fall
 * into Any, and every attribute goes to AnyAttr. The static member table mirrors all six members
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
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class H264DecOptions : XmlContract
{
    /// <summary>
    /// Gets one VideoResolution per ResolutionsAvailable element. Reading leaves it untouched when
    /// no such element appears.
    /// </summary>
    private VideoResolution[] resolutionsAvailableField;

    /// <summary>
    /// Holds profiles parsed by EnumXml, one per SupportedH264Profiles element, in document order.
    /// </summary>
    private H264Profile[] supportedH264ProfilesField;

    /// <summary>
    /// Both IntRange fields are written with no presence check. If their element repeats, the field
    /// is replaced rather than appended to.
    /// </summary>
    private IntRange supportedInputBitrateField;

    private IntRange supportedFrameRateField;

    /// <summary>
    /// Holds child elements that were not matched; they are written last, after SupportedFrameRate.
    /// </summary>
    private XmlElement[] anyField;

    /// <summary>
    /// Holds every attribute read, with no name matching.
    /// </summary>
    private XmlAttribute[] anyAttrField;

    private static XmlMember[] s_xmlMembers;

    /// <remarks/>
    [XmlElement("ResolutionsAvailable", Order=0)]
    public VideoResolution[] ResolutionsAvailable
    {
        get
        {
            return this.resolutionsAvailableField;
        }
        set
        {
            this.resolutionsAvailableField = value;
        }
    }

    /// <remarks/>
    [XmlElement("SupportedH264Profiles", Order=1)]
    public H264Profile[] SupportedH264Profiles
    {
        get
        {
            return this.supportedH264ProfilesField;
        }
        set
        {
            this.supportedH264ProfilesField = value;
        }
    }

    /// <remarks/>
    [XmlElement(Order=2)]
    public IntRange SupportedInputBitrate
    {
        get
        {
            return this.supportedInputBitrateField;
        }
        set
        {
            this.supportedInputBitrateField = value;
        }
    }

    /// <remarks/>
    [XmlElement(Order=3)]
    public IntRange SupportedFrameRate
    {
        get
        {
            return this.supportedFrameRateField;
        }
        set
        {
            this.supportedFrameRateField = value;
        }
    }

    /// <remarks/>
    [XmlAnyElement(Order=4)]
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
        get { return "H264DecOptions"; }
    }
    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // A null array skips the loop, and an empty one runs it zero times, so neither case writes
        // a ResolutionsAvailable element. For example, three resolutions give three sibling
        // elements, all named ResolutionsAvailable and each typed VideoResolution.
        if (this.resolutionsAvailableField != null)
        {
            for (int i0 = 0; i0 < this.resolutionsAvailableField.Length; i0++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", this.resolutionsAvailableField[i0], "http://www.onvif.org/ver10/schema", "VideoResolution");
            }
        }
        if (this.supportedH264ProfilesField != null)
        {
            for (int i1 = 0; i1 < this.supportedH264ProfilesField.Length; i1++)
            {
                // Each profile becomes its own element, holding the text that EnumXml produces for
                // it.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedH264Profiles", EnumXml.ToXml(this.supportedH264ProfilesField[i1]));
            }
        }
        // Written on every call, unlike the two lists above.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedInputBitrate", this.supportedInputBitrateField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedFrameRate", this.supportedFrameRateField, "http://www.onvif.org/ver10/schema", "IntRange");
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
            case "ResolutionsAvailable":
                // This appends instead of assigning, so repeated elements build up: two
                // ResolutionsAvailable children mean two Append calls on this field, in document
                // order.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref resolutionsAvailableField, reader.ReadElementObject(() => new VideoResolution())); return true; }
                break;
            case "SupportedH264Profiles":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref supportedH264ProfilesField, EnumXml.ParseH264Profile(reader.ReadElementText())); return true; }
                break;
            case "SupportedInputBitrate":
                // A repeated SupportedInputBitrate overwrites the earlier value, so only the last
                // one read is kept. SupportedFrameRate below behaves the same way.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.supportedInputBitrateField = reader.ReadElementObject(() => new IntRange()); return true; }
                break;
            case "SupportedFrameRate":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.supportedFrameRateField = reader.ReadElementObject(() => new IntRange()); return true; }
                break;
        }
        // Reached for unknown names and for any listed name in a different namespace, once its
        // case breaks.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Every array that Append grows in this class is passed to Trim once reading ends. The
        // IntRange fields are assigned directly and need no such call.
        reader.Trim(ref resolutionsAvailableField);
        reader.Trim(ref supportedH264ProfilesField);
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
    /// <summary>
    /// The member table is built lazily, stored once, and shared by every instance through
    /// XmlMembers.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() => new H264DecOptions();

    /// <summary>
    /// The orders 0 to 4 match the XmlElement Order attributes. The list entries and catch-all
    /// entries carry a factory that builds an array of a given length. The profile list also passes
    /// EnumXml.ValuesOfH264Profile and uses Baseline as its item default.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new XmlMember("ResolutionsAvailable",XmlMemberKind.Element,typeof(VideoResolution[]),typeof(VideoResolution),XmlValueKind.Contract,true,"ResolutionsAvailable",@"http://www.onvif.org/ver10/schema",0,false,o=>((H264DecOptions)o).ResolutionsAvailable,(o,v)=>((H264DecOptions)o).ResolutionsAvailable=(VideoResolution[])v,null,null,()=>new VideoResolution[0],()=>new VideoResolution(),n=>new VideoResolution[n]),
        new XmlMember("SupportedH264Profiles",XmlMemberKind.Element,typeof(H264Profile[]),typeof(H264Profile),XmlValueKind.Enum,true,"SupportedH264Profiles",@"http://www.onvif.org/ver10/schema",1,false,o=>((H264DecOptions)o).SupportedH264Profiles,(o,v)=>((H264DecOptions)o).SupportedH264Profiles=(H264Profile[])v,null,null,()=>new H264Profile[0],()=>H264Profile.Baseline,n=>new H264Profile[n],EnumXml.ValuesOfH264Profile),
        new XmlMember("SupportedInputBitrate",XmlMemberKind.Element,typeof(IntRange),typeof(IntRange),XmlValueKind.Contract,false,"SupportedInputBitrate",@"http://www.onvif.org/ver10/schema",2,false,o=>((H264DecOptions)o).SupportedInputBitrate,(o,v)=>((H264DecOptions)o).SupportedInputBitrate=(IntRange)v,null,null,()=>new IntRange(),()=>new IntRange()),
        new XmlMember("SupportedFrameRate",XmlMemberKind.Element,typeof(IntRange),typeof(IntRange),XmlValueKind.Contract,false,"SupportedFrameRate",@"http://www.onvif.org/ver10/schema",3,false,o=>((H264DecOptions)o).SupportedFrameRate,(o,v)=>((H264DecOptions)o).SupportedFrameRate=(IntRange)v,null,null,()=>new IntRange(),()=>new IntRange()),
        new XmlMember("Any",XmlMemberKind.AnyElement,typeof(XmlElement[]),typeof(XmlElement),XmlValueKind.XmlElement,true,"",null,4,false,o=>((H264DecOptions)o).Any,(o,v)=>((H264DecOptions)o).Any=(XmlElement[])v,null,null,()=>new XmlElement[0],null,n=>new XmlElement[n]),
        new XmlMember("AnyAttr",XmlMemberKind.AnyAttribute,typeof(XmlAttribute[]),typeof(XmlAttribute),XmlValueKind.XmlAttribute,true,"",null,0,true,o=>((H264DecOptions)o).AnyAttr,(o,v)=>((H264DecOptions)o).AnyAttr=(XmlAttribute[])v,null,null,()=>new XmlAttribute[0],null,n=>new XmlAttribute[n]),
    ];
}
