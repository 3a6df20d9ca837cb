/*
 * Maps the ONVIF ClassDescriptorExtension element to and from XML through the XmlContract hooks.
 * ReadXmlElement adds each child element either to the OtherTypes array or, when it does not
 * match, to Any, and EndXmlRead then trims both arrays. A lazily built XmlMember table describes
 * the same two members for code that works from metadata.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ClassDescriptorExtension : XmlContract {

    private System.Xml.XmlElement[] anyField;

    private OtherType[] otherTypesField;

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute("OtherTypes", Order=1)]
    public OtherType[] OtherTypes {
        get {
            return this.otherTypesField;
        }
        set {
            this.otherTypesField = value;
        }
    }

    protected override string XmlTypeName => "ClassDescriptorExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Unknown elements are written before every OtherTypes element. A document read with
        // OtherTypes ahead of an extension element is therefore written back in the other order.
        writer.WriteAny(this.anyField);
        // A null array writes nothing. Each item becomes its own OtherTypes element with no
        // wrapper, so three items give three sibling elements.
        if (this.otherTypesField is not null) for (int i0 = 0; i0 < this.otherTypesField.Length; i0++) writer.WriteElement("http://www.onvif.org/ver10/schema", "OtherTypes", this.otherTypesField[i0], "http://www.onvif.org/ver10/schema", "OtherType");
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // The match is ordinal on both local name and namespace. A name in other casing, or an
        // OtherTypes element from another namespace, falls through to Any.
        if ((string.Equals(reader.LocalName, "OtherTypes", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver10/schema", System.StringComparison.Ordinal))) {
            reader.Append(ref this.otherTypesField, reader.ReadElementObject(() => new OtherType()));
            return true;
        }
        // The method returns true for every child element, so none is left unhandled by this
        // class.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.otherTypesField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // Once the table is set, ??= skips the call. EnsureInitialized may run BuildXmlMembers on
        // several racing threads but publishes one array, so every caller sees the same table.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new ClassDescriptorExtension();

    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        var __defs = new SharpOnvifCommon.Xml.XmlMember[2];
        __defs[0] = new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((ClassDescriptorExtension)o).Any, (o, v) => ((ClassDescriptorExtension)o).Any = (System.Xml.XmlElement[])v, defaultFn: () => new System.Xml.XmlElement[0], emptyCtor: null, arrayCreator: n => new System.Xml.XmlElement[n], listAdd: null, listToArray: null);
        // Order 1 matches the Order on the OtherTypes property and the write order. emptyCtor
        // builds a blank OtherType.
        __defs[1] = new SharpOnvifCommon.Xml.XmlMember("OtherTypes", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(OtherType[]), typeof(OtherType), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "OtherTypes", "http://www.onvif.org/ver10/schema", 1, false, o => ((ClassDescriptorExtension)o).OtherTypes, (o, v) => ((ClassDescriptorExtension)o).OtherTypes = (OtherType[])v, defaultFn: () => new OtherType[0], emptyCtor: () => new OtherType(), arrayCreator: n => new OtherType[n], listAdd: null, listToArray: null);
        return __defs;
    }
}
