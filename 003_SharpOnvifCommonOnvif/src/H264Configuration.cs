/*
 * Pairs an integer GovLength with an H264Profile enum value and serializes both as elements in the
 * ver10 schema namespace. The class keeps no catch-all storage, so an unmatched child makes
 * ReadXmlElement return false, and it overrides neither attribute reading nor EndXmlRead. Both
 * elements are written on every call, so an instance that was never set still emits 0 and the
 * enum's default value.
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
public partial class H264Configuration : XmlContract
{
    private int govLengthField;
    private H264Profile h264ProfileField;
    private static XmlMember[] s_xmlMembers;

    /// <remarks/>
    [XmlElement(Order=0)]
    public int GovLength
    {
        get
        {
            return this.govLengthField;
        }
        set
        {
            this.govLengthField = value;
        }
    }

    /// <remarks/>
    [XmlElement(Order=1)]
    public H264Profile H264Profile
    {
        get
        {
            return this.h264ProfileField;
        }
        set
        {
            this.h264ProfileField = value;
        }
    }

    protected override string XmlTypeName
    {
        get { return "H264Configuration"; }
    }
    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "GovLength", writer.ToXml(this.govLengthField));
        // The enum text comes from EnumXml, the same helper that ReadXmlElement uses to parse it
        // back.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "H264Profile", EnumXml.ToXml(this.h264ProfileField));
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "GovLength":
                // A matching name in another namespace breaks out of the switch and reaches the
                // final return false, which is the same result as an unknown name.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.govLengthField = reader.ToInt32(reader.ReadElementText()); return true;
            case "H264Profile":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.h264ProfileField = EnumXml.ParseH264Profile(reader.ReadElementText()); return true;
            default:
                return false;
        }
        return false;
    }
    /// <summary>
    /// Uses the same lazy pattern: the table is stored once, and the ??= skips EnsureInitialized
    /// after that.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance() => new H264Configuration();

    /// <summary>
    /// The enum entry gives Baseline as both its default value and its new-item value and passes
    /// EnumXml.ValuesOfH264Profile. Neither entry has Specified accessors, which matches the writes
    /// that have no presence check.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new XmlMember("GovLength",XmlMemberKind.Element,typeof(int),typeof(int),XmlValueKind.Primitive,false,"GovLength",@"http://www.onvif.org/ver10/schema",0,false,o=>((H264Configuration)o).GovLength,(o,v)=>((H264Configuration)o).GovLength=(int)v,null,null,()=>default(int),()=>default(int)),
        new XmlMember("H264Profile",XmlMemberKind.Element,typeof(H264Profile),typeof(H264Profile),XmlValueKind.Enum,false,"H264Profile",@"http://www.onvif.org/ver10/schema",1,false,o=>((H264Configuration)o).H264Profile,(o,v)=>((H264Configuration)o).H264Profile=(H264Profile)v,null,null,()=>H264Profile.Baseline,()=>H264Profile.Baseline,null,EnumXml.ValuesOfH264Profile),
    ];
}
