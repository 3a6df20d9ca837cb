/*
 * Handles VideoSourceExtension2, whose content is only an open list of extension elements. Each
 * element passed to ReadXmlElement is appended to Any as a raw XmlElement, and EndXmlRead calls
 * Trim on that array. WriteXmlContent writes the array back unchanged. The static XmlMember table
 * holds only this one member and is built once, on first use.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceExtension2 : XmlContract {
    
    private System.Xml.XmlElement[] anyField;
    
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
    
    protected override string XmlTypeName
    {
        get
        {
            return "VideoSourceExtension2";
        }
    }
    
    protected override string XmlTypeNamespace
    {
        get
        {
            // This is the same namespace as the XmlType attribute, written as a literal because
            // this class declares no namespace constant.
            return "http://www.onvif.org/ver10/schema";
        }
    }
    
    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return GetXmlMembers();
        }
    }
    
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }
    
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // The class has no named members, so no name or namespace check is made and every element
        // handed in ends up in Any.
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
    }
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // EnsureInitialized keeps a single array even if two threads build one at the same time.
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override XmlContract CreateXmlInstance()
    {
        return new VideoSourceExtension2();
    }
    
    private static XmlMember[] BuildXmlMembers()
    {
        XmlMember any = new XmlMember(
            "Any", XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true,
            "", null, 0, false,
            o => ((VideoSourceExtension2)o).Any,
            (o, v) => ((VideoSourceExtension2)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null);
        return new XmlMember[] { any };
    }
}
