/*
 * Maps the ONVIF schema ProfileExtension element to and from XML through the XmlContract hooks.
 * Writing emits any open attributes first, then open child elements, then the audio output, audio
 * decoder and nested extension children, in that order. Reading sends every attribute into
 * AnyAttr. Each child goes to its typed field when both its local name and the schema namespace
 * match, and into Any otherwise. EndXmlRead then passes both open arrays to the reader for
 * trimming. A lazily built, shared table of five XmlMember entries describes the same members for
 * callers that work from metadata.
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
public class ProfileExtension : XmlContract {
    
    /// <summary>
    /// Holds child elements that the typed cases don't claim, including an element with a known
    /// local name but a different namespace.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private AudioOutputConfiguration audioOutputConfigurationField;
    
    private AudioDecoderConfiguration audioDecoderConfigurationField;
    
    private ProfileExtension2 extensionField;
    
    /// <summary>
    /// Collects every attribute read on this element, because ReadXmlAttribute accepts all of them.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Shared by all instances, and null until GetXmlMembers first runs.
    /// </summary>
    private static XmlMember[] s_xmlMembers;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get => this.anyField;
        set => this.anyField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AudioOutputConfiguration AudioOutputConfiguration {
        get => this.audioOutputConfigurationField;
        set => this.audioOutputConfigurationField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public AudioDecoderConfiguration AudioDecoderConfiguration {
        get => this.audioDecoderConfigurationField;
        set => this.audioDecoderConfigurationField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public ProfileExtension2 Extension {
        get => this.extensionField;
        set => this.extensionField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get => this.anyAttrField;
        set => this.anyAttrField = value;
    }

    /// <summary>
    /// The type name and namespace reported to the base class; the namespace matches the
    /// XmlTypeAttribute above.
    /// </summary>
    protected override string XmlTypeName => "ProfileExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Open elements are written before the typed children, matching Order=0 on Any; moving
        // this call changes the element sequence in the output.
        writer.WriteAny(this.anyField);
        // Each call passes the element's own namespace and name, then the schema type's namespace
        // and name, so Extension below is written as an element named Extension whose type is
        // ProfileExtension2.
        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "AudioOutputConfiguration",
            this.audioOutputConfigurationField,
            "http://www.onvif.org/ver10/schema",
            "AudioOutputConfiguration");
        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "AudioDecoderConfiguration",
            this.audioDecoderConfigurationField,
            "http://www.onvif.org/ver10/schema",
            "AudioDecoderConfiguration");
        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "Extension",
            this.extensionField,
            "http://www.onvif.org/ver10/schema",
            "ProfileExtension2");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // The field goes by ref so the reader can hand back a longer array; returning true marks
        // the attribute as taken.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        // A case matches only when the namespace also equals the ONVIF schema; for example, an
        // Extension element from another namespace skips the third case and lands in Any.
        switch (reader.LocalName) {
            case "AudioOutputConfiguration" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                // This is a plain assignment, so if the same child appears twice, the later one
                // replaces the earlier one.
                this.audioOutputConfigurationField = reader.ReadElementObject(() => new AudioOutputConfiguration());
                return true;
            case "AudioDecoderConfiguration" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                this.audioDecoderConfigurationField = reader.ReadElementObject(() => new AudioDecoderConfiguration());
                return true;
            case "Extension" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                this.extensionField = reader.ReadElementObject(() => new ProfileExtension2());
                return true;
            default:
                // Every unmatched child is kept rather than rejected, which is why this method
                // returns true on every path.
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
        }
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // Both open arrays are passed by ref, letting the reader replace them after all appends
        // are done.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// LazyInitializer.EnsureInitialized builds the table only while the field is null; if two
    /// threads race, BuildXmlMembers may run twice, but a single array is stored and returned to
    /// both.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>
    /// Instance access to the same static table, so every ProfileExtension shares one list.
    /// </summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Lets a caller that holds only an XmlContract create a fresh, empty ProfileExtension.
    /// </summary>
    public override XmlContract CreateXmlInstance() => new ProfileExtension();

    /// <summary>
    /// One entry per public property, five in all. Each entry pairs a getter and a setter lambda
    /// that cast between object and the property type. The array members also supply an empty-array
    /// factory and a sized one such as n =&gt; new XmlElement[n]. The order numbers 0 to 3 repeat
    /// the Order values on the element properties.
    /// </summary>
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
            o => (System.Xml.XmlElement?[]?)((ProfileExtension)o).Any,
            (o, v) => ((ProfileExtension)o).Any = (System.Xml.XmlElement[]?)v,
            null,
            null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null,
            null,
            null),
        new XmlMember(
            "AudioOutputConfiguration",
            XmlMemberKind.Element,
            typeof(Onvif.AudioOutputConfiguration),
            typeof(Onvif.AudioOutputConfiguration),
            XmlValueKind.Contract,
            false,
            "AudioOutputConfiguration",
            "http://www.onvif.org/ver10/schema",
            1,
            true,
            o => (Onvif.AudioOutputConfiguration?)((ProfileExtension)o).AudioOutputConfiguration,
            (o, v) => ((ProfileExtension)o).AudioOutputConfiguration = (Onvif.AudioOutputConfiguration?)v,
            null,
            null,
            () => new Onvif.AudioOutputConfiguration(),
            () => new Onvif.AudioOutputConfiguration(),
            null,
            null,
            null,
            null),
        new XmlMember(
            "AudioDecoderConfiguration",
            XmlMemberKind.Element,
            typeof(Onvif.AudioDecoderConfiguration),
            typeof(Onvif.AudioDecoderConfiguration),
            XmlValueKind.Contract,
            false,
            "AudioDecoderConfiguration",
            "http://www.onvif.org/ver10/schema",
            2,
            true,
            o => (Onvif.AudioDecoderConfiguration?)((ProfileExtension)o).AudioDecoderConfiguration,
            (o, v) => ((ProfileExtension)o).AudioDecoderConfiguration = (Onvif.AudioDecoderConfiguration?)v,
            null,
            null,
            () => new Onvif.AudioDecoderConfiguration(),
            () => new Onvif.AudioDecoderConfiguration(),
            null,
            null,
            null,
            null),
        new XmlMember(
            "Extension",
            XmlMemberKind.Element,
            typeof(Onvif.ProfileExtension2),
            typeof(Onvif.ProfileExtension2),
            XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            3,
            true,
            o => (Onvif.ProfileExtension2?)((ProfileExtension)o).Extension,
            (o, v) => ((ProfileExtension)o).Extension = (Onvif.ProfileExtension2?)v,
            null,
            null,
            () => new Onvif.ProfileExtension2(),
            () => new Onvif.ProfileExtension2(),
            null,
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
            o => (System.Xml.XmlAttribute?[]?)((ProfileExtension)o).AnyAttr,
            (o, v) => ((ProfileExtension)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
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
