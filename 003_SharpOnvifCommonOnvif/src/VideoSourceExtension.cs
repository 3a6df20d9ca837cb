/*
 * Reads and writes the content of VideoSourceExtension, which holds an open list of arbitrary
 * elements, an optional Imaging object of type ImagingSettings20 and a nested
 * VideoSourceExtension2. WriteXmlContent writes Any first, then Imaging and Extension, passing
 * each nested object's schema type name. ReadXmlElement dispatches schema-namespace children by
 * local name to ReadElementObject, which builds the child through the given factory lambda, and
 * stores every other element in Any. EndXmlRead calls Trim on that array. The static XmlMember
 * table lists the same three members in the same order.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceExtension : XmlContract {
    
    private const string SchemaNamespace = "http://www.onvif.org/ver10/schema";
    
    private System.Xml.XmlElement[] anyField;
    
    private ImagingSettings20 imagingField;
    
    private VideoSourceExtension2 extensionField;
    
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ImagingSettings20 Imaging
    {
        get
        {
            return this.imagingField;
        }
        set
        {
            this.imagingField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VideoSourceExtension2 Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
        }
    }
    
    protected override string XmlTypeName
    {
        get
        {
            return "VideoSourceExtension";
        }
    }
    
    protected override string XmlTypeNamespace
    {
        get
        {
            return SchemaNamespace;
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
        // Any comes before Imaging and Extension here, following Order 0, 1 and 2, and moving this
        // call would change the element order in the output.
        writer.WriteAny(this.anyField);
        // The last two arguments give the XML type name and namespace of the nested object, here
        // ImagingSettings20 in the schema namespace.
        writer.WriteElement(SchemaNamespace, "Imaging", this.imagingField, SchemaNamespace, "ImagingSettings20");
        writer.WriteElement(SchemaNamespace, "Extension", this.extensionField, SchemaNamespace, "VideoSourceExtension2");
    }
    
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Only schema-namespace children can become Imaging or Extension. For example, an Imaging
        // element from another namespace, or a schema element with an unknown name, reaches the
        // Append below and is kept as raw XML.
        if (reader.NamespaceUri == SchemaNamespace)
        {
            switch (reader.LocalName)
            {
                case "Imaging":
                    // This is an assignment rather than an Append, so if Imaging appears twice the
                    // second one replaces the first. The same holds for Extension.
                    this.imagingField = reader.ReadElementObject<ImagingSettings20>(() => new ImagingSettings20());
                    return true;
                case "Extension":
                    this.extensionField = reader.ReadElementObject<VideoSourceExtension2>(() => new VideoSourceExtension2());
                    return true;
            }
        }
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Only Any is collected through Append, so it is the only array trimmed. Imaging and
        // Extension are single objects.
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
    }
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override XmlContract CreateXmlInstance()
    {
        return new VideoSourceExtension();
    }
    
    private static XmlMember[] BuildXmlMembers()
    {
        XmlMember any = new XmlMember(
            "Any", XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true,
            "", null, 0, false,
            o => ((VideoSourceExtension)o).Any,
            (o, v) => ((VideoSourceExtension)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null);
        // Imaging and Extension are described as single contract values, not arrays. Each has a
        // factory that makes a fresh blank instance, and they take order positions 1 and 2.
        XmlMember imaging = new XmlMember(
            "Imaging", XmlMemberKind.Element,
            typeof(ImagingSettings20), typeof(ImagingSettings20), XmlValueKind.Contract, false,
            "Imaging", SchemaNamespace, 1, true,
            o => ((VideoSourceExtension)o).Imaging,
            (o, v) => ((VideoSourceExtension)o).Imaging = (ImagingSettings20)v,
            null, null,
            () => new ImagingSettings20(),
            () => new ImagingSettings20(),
            null, null, null, null);
        XmlMember extension = new XmlMember(
            "Extension", XmlMemberKind.Element,
            typeof(VideoSourceExtension2), typeof(VideoSourceExtension2), XmlValueKind.Contract, false,
            "Extension", SchemaNamespace, 2, true,
            o => ((VideoSourceExtension)o).Extension,
            (o, v) => ((VideoSourceExtension)o).Extension = (VideoSourceExtension2)v,
            null, null,
            () => new VideoSourceExtension2(),
            () => new VideoSourceExtension2(),
            null, null, null, null);
        return new XmlMember[] { any, imaging, extension };
    }
}
