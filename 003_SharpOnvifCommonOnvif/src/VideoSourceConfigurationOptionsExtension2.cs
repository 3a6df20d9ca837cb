/*
 * Serializes and parses the content of the schema's VideoSourceConfigurationOptionsExtension2
 * element. The content is a list of SceneOrientationMode enum values followed by a catch-all list
 * of other elements. WriteXmlContent emits the modes first and then Any, matching the Order
 * attributes. ReadXmlElement routes a schema-namespace SceneOrientationMode element into the enum
 * array and sends any other element it is given into Any, growing both arrays through
 * reader.Append. EndXmlRead then calls Trim on both arrays. A static XmlMember table, built
 * lazily, describes the same two members with accessor lambdas and factories.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationOptionsExtension2 : XmlContract {
    
    private const string SchemaNamespace = "http://www.onvif.org/ver10/schema";
    
    private SceneOrientationMode[] sceneOrientationModeField;
    
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Built on first request by GetXmlMembers and then reused by every instance of the class.
    /// </summary>
    private static XmlMember[] s_xmlMembers;

    [System.Xml.Serialization.XmlElementAttribute("SceneOrientationMode", Order=0)]
    public SceneOrientationMode[] SceneOrientationMode
    {
        get
        {
            return this.sceneOrientationModeField;
        }
        set
        {
            this.sceneOrientationModeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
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
            return "VideoSourceConfigurationOptionsExtension2";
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
        // The null check stops foreach from throwing when no modes were set. An empty array writes
        // nothing, and each value becomes its XML text through EnumXml.ToXml, so two modes give
        // two sibling elements.
        if (this.sceneOrientationModeField != null)
        {
            foreach (SceneOrientationMode mode in this.sceneOrientationModeField)
            {
                writer.WriteElementString(SchemaNamespace, "SceneOrientationMode", EnumXml.ToXml(mode));
            }
        }
        writer.WriteAny(this.anyField);
    }
    
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Both the local name and the namespace must match, so a SceneOrientationMode element in
        // another namespace falls through to Any instead of being parsed as an enum.
        if (reader.LocalName == "SceneOrientationMode" && reader.NamespaceUri == SchemaNamespace)
        {
            reader.Append<SceneOrientationMode>(ref this.sceneOrientationModeField, EnumXml.ParseSceneOrientationMode(reader.ReadElementText()));
            return true;
        }
        // Any element not matched above is kept as a raw XmlElement, and returning true here means
        // no child element is turned away.
        reader.Append<System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim<SceneOrientationMode>(ref this.sceneOrientationModeField);
        reader.Trim<System.Xml.XmlElement>(ref this.anyField);
    }
    
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // The ?? fast path skips EnsureInitialized once the table exists. EnsureInitialized stores
        // only one array even if several threads run BuildXmlMembers at the same time.
        return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override XmlContract CreateXmlInstance()
    {
        return new VideoSourceConfigurationOptionsExtension2();
    }
    
    private static XmlMember[] BuildXmlMembers()
    {
        // Order positions 0 and 1 here match the Order attributes and the write sequence. The enum
        // member also gets a lambda returning MANUAL and a list of allowed values from
        // EnumXml.ValuesOfSceneOrientationMode, where the Any member gets null in those positions.
        XmlMember modes = new XmlMember(
            "SceneOrientationMode", XmlMemberKind.Element,
            typeof(SceneOrientationMode[]), typeof(SceneOrientationMode), XmlValueKind.Enum, true,
            "SceneOrientationMode", SchemaNamespace, 0, true,
            o => ((VideoSourceConfigurationOptionsExtension2)o).SceneOrientationMode,
            (o, v) => ((VideoSourceConfigurationOptionsExtension2)o).SceneOrientationMode = (SceneOrientationMode[])v,
            null, null,
            () => new SceneOrientationMode[0],
            () => SharpOnvifCommon.Onvif.SceneOrientationMode.MANUAL,
            n => new SceneOrientationMode[n],
            () => EnumXml.ValuesOfSceneOrientationMode(),
            null, null);
        XmlMember any = new XmlMember(
            "Any", XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true,
            "", null, 1, false,
            o => ((VideoSourceConfigurationOptionsExtension2)o).Any,
            (o, v) => ((VideoSourceConfigurationOptionsExtension2)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null);
        return new XmlMember[] { modes, any };
    }
}
