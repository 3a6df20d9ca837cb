/*
 * Holds open extension content for imaging settings as an array of raw XmlElement nodes in the
 * ONVIF schema namespace, with no named members. ReadXmlElement appends every child element to
 * that array, EndXmlRead passes it to Trim, and WriteXmlContent writes the stored elements back
 * through WriteAny. A one-entry member table, built lazily, describes the same array.
 */
namespace SharpOnvifCommon.Onvif;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ImagingSettingsExtension : SharpOnvifCommon.Xml.XmlContract
{
    private global::System.Xml.XmlElement[] anyField;
    
    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any 
    {
        get => anyField;
        set => anyField = value;
    }

    protected override string XmlTypeName => "ImagingSettingsExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Returns true for any child, whatever its name or namespace, so every child element ends
        // up in anyField.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }

    private static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> _xmlMembers;

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized(ref _xmlMembers, BuildXmlMembers);

    /// <summary>
    /// Unlike the AnyAttr entry in ImagingSettings20, this entry is marked not required.
    /// createArray is supplied to size the element array.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new global::SharpOnvifCommon.Xml.XmlMember[]
    {
        new global::SharpOnvifCommon.Xml.XmlMember(
            memberName: "Any",
            kind: global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
            runtimeType: typeof(System.Xml.XmlElement[]),
            itemType: typeof(System.Xml.XmlElement),
            valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
            isAny: true,
            xmlName: "",
            xmlNamespace: null,
            order: 0,
            isRequired: false,
            getRaw: static contractInstance => ((ImagingSettingsExtension)contractInstance).Any,
            setRaw: static (contractInstance, rawValue) => ((ImagingSettingsExtension)contractInstance).Any = (System.Xml.XmlElement[])rawValue!,
            getSpecified: null,
            setSpecified: null,
            createDefaultValue: static () => new System.Xml.XmlElement[0],
            createNullableValue: null,
            getEnumValues: null,
            createArray: static count => new System.Xml.XmlElement[count],
            createArrayWithCapacity: null,
            createAnyBuffer: null),
    };

    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new ImagingSettingsExtension();
}
