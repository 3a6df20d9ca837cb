/*
 * Maps the ONVIF audio classification schema types to and from XML. An AudioClassDescriptor holds
 * any number of AudioClassCandidate elements, each pairing an AudioClassType with a float
 * likelihood, plus an optional AudioClassDescriptorExtension. Each class overrides the XmlContract
 * hooks: attribute and content writers, per-attribute and per-element readers, and an end-of-read
 * step that trims the arrays filled during reading. Each class also exposes a static member table,
 * built once and cached, that describes its properties through getter, setter and factory
 * delegates.
 */
using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// One scored guess in an audio classification: a Type/Likelihood pair, followed by any extra
/// elements and attributes carried over from the XML.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioClassCandidate : XmlContract
{

    private AudioClassType typeField;

    private float likelihoodField;

    /// <summary>
    /// Filled during reading with any child element that is not a Type or Likelihood in the ONVIF
    /// schema namespace.
    /// </summary>
    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks/>
    [XmlElementAttribute(Order=0)]
    public AudioClassType Type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Order=1)]
    public float Likelihood {
        get {
            return this.likelihoodField;
        }
        set {
            this.likelihoodField = value;
        }
    }

    /// <remarks/>
    [XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=2)]
    public XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <remarks/>
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>
    /// These two values give the XML schema type identity that the base class uses for this
    /// contract.
    /// </summary>
    protected override string XmlTypeName => "AudioClassCandidate";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>
    /// Writes elements in schema order: Type, then Likelihood, then the captured extra elements.
    /// The enum is turned into its XML token by EnumXml, and the float is formatted by the writer's
    /// ToXml.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(typeField)!);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Likelihood", writer.ToXml(likelihoodField)!);
        writer.WriteAny(anyField);
    }

    /// <summary>
    /// Every attribute is accepted and kept in anyAttrField, because this type declares no named
    /// attributes.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// A child is claimed by name only when its namespace is also the ONVIF schema. A repeated Type
    /// or Likelihood overwrites the earlier value, so the last one wins.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName) {
            case "Type":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    typeField = EnumXml.ParseAudioClassType(reader.ReadElementText());
                    return true;
                }

                // A matching local name in another namespace breaks out here and drops through to
                // the Any capture below. For example, a Type element in a foreign namespace ends
                // up in Any, not in typeField.
                break;
            case "Likelihood":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    likelihoodField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }

                break;
        }
        // Every child that is not claimed above is kept, so this method always returns true.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims each array that was grown through Append during reading.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>
    /// Cached member table shared by all instances. It stays null until GetXmlMembers is first
    /// called.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// LazyInitializer publishes a single array even if several threads race here, though
    /// BuildXmlMembers may run more than once in that case.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
    }

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a new, empty instance of the same type.
    /// </summary>
    public override XmlContract CreateXmlInstance()
    {
        return new AudioClassCandidate();
    }

    /// <summary>
    /// Each entry gives a property name, its kind and types, its XML name and namespace, and
    /// lambdas that cast the object to AudioClassCandidate to get or set it. The Any entry carries
    /// order 2, which matches its XmlAnyElementAttribute, and array entries supply factories such
    /// as n =&gt; new XmlElement[n].
    /// </summary>
    private static XmlMember[] BuildXmlMembers()
    {
        return new XmlMember[]
        {
        new XmlMember("Type", XmlMemberKind.Element, typeof(AudioClassType), typeof(AudioClassType), XmlValueKind.Enum, false, "Type", "http://www.onvif.org/ver10/schema", 0, false, o => ((AudioClassCandidate)o).Type, (o, v) => ((AudioClassCandidate)o).Type = (AudioClassType)v!, null, null, () => AudioClassType.gun_shot, () => AudioClassType.gun_shot, null, () => EnumXml.ValuesOfAudioClassType(), null, null),
        new XmlMember("Likelihood", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Likelihood", "http://www.onvif.org/ver10/schema", 1, false, o => ((AudioClassCandidate)o).Likelihood, (o, v) => ((AudioClassCandidate)o).Likelihood = (float)v!, null, null, () => default(float), () => default(float), null, null, null, null),
        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((AudioClassCandidate)o).Any, (o, v) => ((AudioClassCandidate)o).Any = (XmlElement[])v!, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
        new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AudioClassCandidate)o).AnyAttr, (o, v) => ((AudioClassCandidate)o).AnyAttr = (XmlAttribute[])v!, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
        };
    }
}

/// <summary>
/// Groups the audio class candidates for one result, with an optional extension element.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioClassDescriptor : XmlContract
{

    /// <summary>
    /// Holds one entry per ClassCandidate element, in document order. It may be null when nothing
    /// has been set or read.
    /// </summary>
    private AudioClassCandidate[] classCandidateField;

    private AudioClassDescriptorExtension extensionField;

    private XmlAttribute[] anyAttrField;

    /// <remarks/>
    [XmlElementAttribute("ClassCandidate", Order=0)]
    public AudioClassCandidate[] ClassCandidate {
        get {
            return this.classCandidateField;
        }
        set {
            this.classCandidateField = value;
        }
    }

    /// <remarks/>
    [XmlElementAttribute(Order=1)]
    public AudioClassDescriptorExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    /// <remarks/>
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "AudioClassDescriptor";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>
    /// Writes every candidate as its own ClassCandidate element, tagged with the
    /// AudioClassCandidate schema type, and then the Extension.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // A null array writes no ClassCandidate elements and does not throw.
        if (classCandidateField != null) {
            for (var i = 0; i < classCandidateField.Length; i++) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ClassCandidate", classCandidateField[i], "http://www.onvif.org/ver10/schema", "AudioClassCandidate");
            }
        }

        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "AudioClassDescriptorExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Unlike AudioClassCandidate, this type has no Any array to hold unknown children.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName) {
            case "ClassCandidate":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    // Each candidate is read into a new AudioClassCandidate and appended, so three
                    // ClassCandidate elements produce an array of three.
                    reader.Append(ref classCandidateField, reader.ReadElementObject(() => new AudioClassCandidate()));
                    return true;
                }

                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    // Extension is a single value, so a second Extension element replaces the
                    // first.
                    extensionField = reader.ReadElementObject(() => new AudioClassDescriptorExtension());
                    return true;
                }

                break;
        }
        // Any other element, or a known name in a foreign namespace, is not consumed here and
        // false is returned, since this type has no place to keep it.
        return false;
    }

    /// <summary>
    /// Only the arrays filled through Append are trimmed. extensionField is assigned directly, so
    /// it needs no trimming.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref classCandidateField);
        reader.Trim(ref anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
    }

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new AudioClassDescriptor();
    }

    /// <summary>
    /// The ClassCandidate entry is marked as an array of Contract values, with element factory ()
    /// =&gt; new AudioClassCandidate() and array factory n =&gt; new AudioClassCandidate[n].
    /// Extension is a single Contract value.
    /// </summary>
    private static XmlMember[] BuildXmlMembers()
    {
        return new XmlMember[]
        {
        new XmlMember("ClassCandidate", XmlMemberKind.Element, typeof(AudioClassCandidate[]), typeof(AudioClassCandidate), XmlValueKind.Contract, true, "ClassCandidate", "http://www.onvif.org/ver10/schema", 0, true, o => ((AudioClassDescriptor)o).ClassCandidate, (o, v) => ((AudioClassDescriptor)o).ClassCandidate = (AudioClassCandidate[])v!, null, null, () => new AudioClassCandidate[0], () => new AudioClassCandidate(), n => new AudioClassCandidate[n], null, null, null),
        new XmlMember("Extension", XmlMemberKind.Element, typeof(AudioClassDescriptorExtension), typeof(AudioClassDescriptorExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((AudioClassDescriptor)o).Extension, (o, v) => ((AudioClassDescriptor)o).Extension = (AudioClassDescriptorExtension)v!, null, null, () => new AudioClassDescriptorExtension(), () => new AudioClassDescriptorExtension(), null, null, null, null),
        new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AudioClassDescriptor)o).AnyAttr, (o, v) => ((AudioClassDescriptor)o).AnyAttr = (XmlAttribute[])v!, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
        };
    }
}

/// <summary>
/// Open extension point that holds only arbitrary elements and attributes. It has no named members.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioClassDescriptorExtension : XmlContract
{

    private XmlElement[] anyField;

    private XmlAttribute[] anyAttrField;

    /// <remarks/>
    [XmlAnyElementAttribute(Order = 0)]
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
    [XmlAnyAttributeAttribute()]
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

    protected override string XmlTypeName => "AudioClassDescriptorExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>
    /// The captured elements are written back as they were read, keeping their order.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Every child element is captured into anyField whatever its name or namespace, so this method
    /// always returns true.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims both capture arrays once reading of this element is done.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
    }

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new AudioClassDescriptorExtension();
    }

    /// <summary>
    /// The table has just two entries, Any at order 0 and AnyAttr, and each has array factories for
    /// building the captured nodes.
    /// </summary>
    private static XmlMember[] BuildXmlMembers()
    {
        return new XmlMember[]
        {
        new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((AudioClassDescriptorExtension)o).Any, (o, v) => ((AudioClassDescriptorExtension)o).Any = (XmlElement[])v!, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
        new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AudioClassDescriptorExtension)o).AnyAttr, (o, v) => ((AudioClassDescriptorExtension)o).AnyAttr = (XmlAttribute[])v!, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)
        };
    }
}
