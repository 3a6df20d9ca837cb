/*
 * Maps the ONVIF ProfileExtension2 element, which carries only open content: every child element
 * read is appended to Any, and writing replays Any. Its one-entry XmlMember table is built once on
 * demand and shared.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ProfileExtension2 : XmlContract {
    
    /// <summary>
    /// This type overrides no attribute hooks, so it keeps no attributes of its own.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private static XmlMember[] s_xmlMembers;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
    public System.Xml.XmlElement[] Any {
        get => this.anyField;
        set => this.anyField = value;
    }

    protected override string XmlTypeName => "ProfileExtension2";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // Each child is kept whatever its name or namespace, so this method always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }

    /// <summary>
    /// Built once while the static field is null; two racing threads may both build, but only one
    /// array ends up stored.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ProfileExtension2();

    private static XmlMember[] BuildXmlMembers() => new[] {
        new XmlMember(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            XmlValueKind.XmlElement,
            true,
            "",
            null,
            0,
            false,
            o => (System.Xml.XmlElement?[]?)((ProfileExtension2)o).Any,
            (o, v) => ((ProfileExtension2)o).Any = (System.Xml.XmlElement[]?)v,
            null,
            null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null,
            null,
            null),
    };
}
