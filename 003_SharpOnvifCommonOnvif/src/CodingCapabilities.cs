/*
 * Maps the ONVIF CodingCapabilities element in the ver10 schema namespace to and from XML through
 * the XmlContract hooks. It carries three capability objects, for audio encoding, audio decoding
 * and video decoding. Each is stored under an element name that differs from the name of its
 * options type. The class also holds catch-all arrays for unknown child elements and for every
 * attribute. ReadXmlElement and ReadXmlAttribute fill these fields one node at a time, EndXmlRead
 * trims the two arrays, and a lazily built XmlMember table describes the five members.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class CodingCapabilities : XmlContract {

    /// <summary>
    /// Each capability field holds at most one object, and a repeated element replaces the earlier
    /// value.
    /// </summary>
    private AudioEncoderConfigurationOptions audioEncodingCapabilitiesField;

    private AudioDecoderConfigurationOptions audioDecodingCapabilitiesField;

    private VideoDecoderConfigurationOptions videoDecodingCapabilitiesField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AudioEncoderConfigurationOptions AudioEncodingCapabilities {
        get {
            return this.audioEncodingCapabilitiesField;
        }
        set {
            this.audioEncodingCapabilitiesField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public AudioDecoderConfigurationOptions AudioDecodingCapabilities {
        get {
            return this.audioDecodingCapabilitiesField;
        }
        set {
            this.audioDecodingCapabilitiesField = value;
        }
    }

    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VideoDecoderConfigurationOptions VideoDecodingCapabilities {
        get {
            return this.videoDecodingCapabilitiesField;
        }
        set {
            this.videoDecodingCapabilitiesField = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "CodingCapabilities";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // All attributes come from AnyAttr, because no attribute is declared by name.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The element is named AudioEncodingCapabilities, while the trailing pair names the
        // AudioEncoderConfigurationOptions type. Keep the element name and the type name apart
        // when editing.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioEncodingCapabilities", this.audioEncodingCapabilitiesField, "http://www.onvif.org/ver10/schema", "AudioEncoderConfigurationOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioDecodingCapabilities", this.audioDecodingCapabilitiesField, "http://www.onvif.org/ver10/schema", "AudioDecoderConfigurationOptions");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoDecodingCapabilities", this.videoDecodingCapabilitiesField, "http://www.onvif.org/ver10/schema", "VideoDecoderConfigurationOptions");
        // Extension elements follow the three typed children, matching Order 3 on the Any
        // property.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute that reaches this method is appended, and the method returns true for
        // each one.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Matching uses the element name, not the type name, so an element named
        // AudioEncoderConfigurationOptions would not match and would be stored in Any. The
        // comparison is ordinal, so casing must be exact.
        if ((string.Equals(reader.LocalName, "AudioEncodingCapabilities", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver10/schema", System.StringComparison.Ordinal))) {
            this.audioEncodingCapabilitiesField = reader.ReadElementObject(() => new AudioEncoderConfigurationOptions());
            return true;
        }
        if ((string.Equals(reader.LocalName, "AudioDecodingCapabilities", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver10/schema", System.StringComparison.Ordinal))) {
            this.audioDecodingCapabilitiesField = reader.ReadElementObject(() => new AudioDecoderConfigurationOptions());
            return true;
        }
        if ((string.Equals(reader.LocalName, "VideoDecodingCapabilities", System.StringComparison.Ordinal) && string.Equals(reader.NamespaceUri, "http://www.onvif.org/ver10/schema", System.StringComparison.Ordinal))) {
            this.videoDecodingCapabilitiesField = reader.ReadElementObject(() => new VideoDecoderConfigurationOptions());
            return true;
        }
        // This is the fallback for any other child, including known names in a different
        // namespace, so nothing is rejected.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims the two arrays grown by Append once all nodes are read.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // The first call builds the table. EnsureInitialized ensures racing threads end up with
        // the same array, even if BuildXmlMembers runs more than once.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Exposes the static table through the instance, so base-class code reached through an
    /// XmlContract reference finds these five members.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a blank CodingCapabilities of this exact type.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new CodingCapabilities();

    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        // There are five entries: the three contract members, then Any and AnyAttr. The element
        // members take order values 0 to 3, and the attribute catch-all takes 0.
        var __defs = new SharpOnvifCommon.Xml.XmlMember[5];
        // The property name and the element name are both AudioEncodingCapabilities. Both type
        // arguments give AudioEncoderConfigurationOptions, which the setter casts to and which
        // defaultFn and emptyCtor construct.
        __defs[0] = new SharpOnvifCommon.Xml.XmlMember("AudioEncodingCapabilities", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AudioEncoderConfigurationOptions), typeof(AudioEncoderConfigurationOptions), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "AudioEncodingCapabilities", "http://www.onvif.org/ver10/schema", 0, true, o => ((CodingCapabilities)o).AudioEncodingCapabilities, (o, v) => ((CodingCapabilities)o).AudioEncodingCapabilities = (AudioEncoderConfigurationOptions)v, defaultFn: () => new AudioEncoderConfigurationOptions(), emptyCtor: () => new AudioEncoderConfigurationOptions(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[1] = new SharpOnvifCommon.Xml.XmlMember("AudioDecodingCapabilities", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AudioDecoderConfigurationOptions), typeof(AudioDecoderConfigurationOptions), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "AudioDecodingCapabilities", "http://www.onvif.org/ver10/schema", 1, true, o => ((CodingCapabilities)o).AudioDecodingCapabilities, (o, v) => ((CodingCapabilities)o).AudioDecodingCapabilities = (AudioDecoderConfigurationOptions)v, defaultFn: () => new AudioDecoderConfigurationOptions(), emptyCtor: () => new AudioDecoderConfigurationOptions(), arrayCreator: null, listAdd: null, listToArray: null);
        // Unlike the two audio entries, the boolean after the order value is false here, the same
        // value the Any entry passes.
        __defs[2] = new SharpOnvifCommon.Xml.XmlMember("VideoDecodingCapabilities", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoDecoderConfigurationOptions), typeof(VideoDecoderConfigurationOptions), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "VideoDecodingCapabilities", "http://www.onvif.org/ver10/schema", 2, false, o => ((CodingCapabilities)o).VideoDecodingCapabilities, (o, v) => ((CodingCapabilities)o).VideoDecodingCapabilities = (VideoDecoderConfigurationOptions)v, defaultFn: () => new VideoDecoderConfigurationOptions(), emptyCtor: () => new VideoDecoderConfigurationOptions(), arrayCreator: null, listAdd: null, listToArray: null);
        __defs[3] = new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false, o => ((CodingCapabilities)o).Any, (o, v) => ((CodingCapabilities)o).Any = (System.Xml.XmlElement[])v, defaultFn: () => new System.Xml.XmlElement[0], emptyCtor: null, arrayCreator: n => new System.Xml.XmlElement[n], listAdd: null, listToArray: null);
        // AnyAttr uses an empty name, a null namespace and order 0, with an empty-array default
        // and an arrayCreator like those of Any.
        __defs[4] = new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((CodingCapabilities)o).AnyAttr, (o, v) => ((CodingCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, defaultFn: () => new System.Xml.XmlAttribute[0], emptyCtor: null, arrayCreator: n => new System.Xml.XmlAttribute[n], listAdd: null, listToArray: null);
        return __defs;
    }
}
