/*
 * Maps the ONVIF ProfileStatusExtension element as pure open content. Every attribute read is
 * appended to AnyAttr and every child element to Any, and writing replays the attributes and then
 * the children. EndXmlRead passes both arrays to the reader after reading. The two-entry member
 * table is built once, on first request.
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
public class ProfileStatusExtension : XmlContract {
    
    /// <summary>
    /// Child elements from any namespace, appended in the order they are read.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Every attribute on the element, since ReadXmlAttribute accepts all of them.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    private static XmlMember[] s_xmlMembers;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get => this.anyField;
        set => this.anyField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get => this.anyAttrField;
        set => this.anyAttrField = value;
    }

    protected override string XmlTypeName => "ProfileStatusExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // Attributes go out through their own hook, separate from the child content written below.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Returning true for every attribute means none is left for the caller to handle.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // There is no name check at all: each child, known or not, is appended to Any.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // Both arrays are passed by ref so the reader may swap in new ones once all appends are
        // done.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// EnsureInitialized stores the first table built; if a race builds a second one, it is
    /// discarded.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ProfileStatusExtension();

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
            o => (System.Xml.XmlElement?[]?)((ProfileStatusExtension)o).Any,
            (o, v) => ((ProfileStatusExtension)o).Any = (System.Xml.XmlElement[]?)v,
            null,
            null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null,
            null,
            null),
        new XmlMember(
            "AnyAttr",
            XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            0,
            true,
            o => (System.Xml.XmlAttribute?[]?)((ProfileStatusExtension)o).AnyAttr,
            (o, v) => ((ProfileStatusExtension)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
            null,
            null,
            () => new System.Xml.XmlAttribute[0],
            null,
            n => new System.Xml.XmlAttribute[n],
            null,
            null,
            null),
    };
}
