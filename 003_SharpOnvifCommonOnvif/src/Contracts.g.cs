namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Describes the Input/Output capabilities of a Video Service.
/// </summary>
[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class DeviceIOCapabilities : global::SharpOnvifCommon.Xml.XmlContract
{
    private string xAddrField;

    private int videoSourcesField;

    private int videoOutputsField;

    private int audioSourcesField;

    private int audioOutputsField;

    private int relayOutputsField;

    private global::System.Xml.XmlElement[] anyField;

    private global::System.Xml.XmlAttribute[] anyAttrField;

    private static global::SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    /// <summary>
    ///XAddr.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
    public string XAddr
    {
        get
        {
            return this.xAddrField;
        }
        set
        {
            this.xAddrField = value;
        }
    }

    /// <summary>
    ///This optional integer attribute indicates the number of Video sources included in the device.
    ///DeviceIO service doesn't provide an option to change the number of physical Video sources, hence this attribute should be read-only.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public int VideoSources
    {
        get
        {
            return this.videoSourcesField;
        }
        set
        {
            this.videoSourcesField = value;
        }
    }

    /// <summary>
    ///This optional integer attribute indicates the number of Video outputs included in the device.
    ///DeviceIO service doesn't provide an option to change the number of physical Video outputs, hence this attribute should be read-only.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int VideoOutputs
    {
        get
        {
            return this.videoOutputsField;
        }
        set
        {
            this.videoOutputsField = value;
        }
    }

    /// <summary>
    ///This optional integer attribute indicates the number of Audio sources included in the Video source.
    ///DeviceIO service doesn't provide an option to change number of physical Audio sources, hence this attribute should be read-only.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public int AudioSources
    {
        get
        {
            return this.audioSourcesField;
        }
        set
        {
            this.audioSourcesField = value;
        }
    }

    /// <summary>
    ///This optional integer attribute indicates the number of Audio outputs included in the Video source.
    ///DeviceIO service doesn't provide an option to change number of physical Audio outputs, hence this attribute should be read-only.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public int AudioOutputs
    {
        get
        {
            return this.audioOutputsField;
        }
        set
        {
            this.audioOutputsField = value;
        }
    }

    /// <summary>
    ///This optional integer attribute indicates the number of relay outputs included in the device.
    ///DeviceIO service doesn't provide an option to change number of physical relay outputs, hence this attribute should be read-only.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public int RelayOutputs
    {
        get
        {
            return this.relayOutputsField;
        }
        set
        {
            this.relayOutputsField = value;
        }
    }

    /// <summary>
    ///Extension point for the capabilities of the DeviceIOService
    ///</summary>
    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
    public global::System.Xml.XmlElement[] Any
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

    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr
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

    protected override string XmlTypeName => "DeviceIOCapabilities";

    protected override string? XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoSources", writer.ToXml(this.videoSourcesField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoOutputs", writer.ToXml(this.videoOutputsField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioSources", writer.ToXml(this.audioSourcesField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputs", writer.ToXml(this.audioOutputsField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "RelayOutputs", writer.ToXml(this.relayOutputsField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField!, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "XAddr":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.xAddrField = reader.ReadElementText();
                    return true;
                }
                break;
            case "VideoSources":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.videoSourcesField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            case "VideoOutputs":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.videoOutputsField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            case "AudioSources":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.audioSourcesField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            case "AudioOutputs":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.audioOutputsField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
            case "RelayOutputs":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.relayOutputsField = reader.ToInt32(reader.ReadElementText());
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField!, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(
            ref s_xmlMembers,
            static () => new global::SharpOnvifCommon.Xml.XmlMember[]
            {
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "XAddr", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string),
                    typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "XAddr", "http://www.onvif.org/ver10/schema", 0, false,
                    static o => ((DeviceIOCapabilities)o).XAddr,
                    static (o, v) => ((DeviceIOCapabilities)o).XAddr = (string)v!,
                    null, null, null, null, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "VideoSources", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int),
                    typeof(int), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "VideoSources", "http://www.onvif.org/ver10/schema", 1, false,
                    static o => ((DeviceIOCapabilities)o).VideoSources,
                    static (o, v) => ((DeviceIOCapabilities)o).VideoSources = (int)v!,
                    null, null, static () => (object)0, static () => (object)0, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "VideoOutputs", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int),
                    typeof(int), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "VideoOutputs", "http://www.onvif.org/ver10/schema", 2, false,
                    static o => ((DeviceIOCapabilities)o).VideoOutputs,
                    static (o, v) => ((DeviceIOCapabilities)o).VideoOutputs = (int)v!,
                    null, null, static () => (object)0, static () => (object)0, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AudioSources", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int),
                    typeof(int), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "AudioSources", "http://www.onvif.org/ver10/schema", 3, false,
                    static o => ((DeviceIOCapabilities)o).AudioSources,
                    static (o, v) => ((DeviceIOCapabilities)o).AudioSources = (int)v!,
                    null, null, static () => (object)0, static () => (object)0, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AudioOutputs", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int),
                    typeof(int), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "AudioOutputs", "http://www.onvif.org/ver10/schema", 4, false,
                    static o => ((DeviceIOCapabilities)o).AudioOutputs,
                    static (o, v) => ((DeviceIOCapabilities)o).AudioOutputs = (int)v!,
                    null, null, static () => (object)0, static () => (object)0, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "RelayOutputs", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int),
                    typeof(int), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "RelayOutputs", "http://www.onvif.org/ver10/schema", 5, false,
                    static o => ((DeviceIOCapabilities)o).RelayOutputs,
                    static (o, v) => ((DeviceIOCapabilities)o).RelayOutputs = (int)v!,
                    null, null, static () => (object)0, static () => (object)0, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]),
                    typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true,
                    "", null, 6, false,
                    static o => ((DeviceIOCapabilities)o).Any,
                    static (o, v) => ((DeviceIOCapabilities)o).Any = (global::System.Xml.XmlElement[])v!,
                    null, null,
                    static () => (object)new global::System.Xml.XmlElement[0], null,
                    static n => new global::System.Xml.XmlElement[n], null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]),
                    typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true,
                    "", null, 0, true,
                    static o => ((DeviceIOCapabilities)o).AnyAttr,
                    static (o, v) => ((DeviceIOCapabilities)o).AnyAttr = (global::System.Xml.XmlAttribute[])v!,
                    null, null,
                    static () => (object)new global::System.Xml.XmlAttribute[0], null,
                    static n => new global::System.Xml.XmlAttribute[n], null, null, null),
            });
    }

    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override global::SharpOnvifCommon.Xml.XmlContract? CreateXmlInstance() => new DeviceIOCapabilities();
}

/// <summary>
/// Contains digital input settings.
/// </summary>
[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class DigitalInput : DeviceEntity
{
    private global::System.Xml.XmlElement[] anyField;

    private DigitalIdleState idleStateField;

    private bool idleStateFieldSpecified;

    private global::System.Xml.XmlAttribute[] anyAttrField;

    private static global::SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any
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

    /// <summary>
    ///Digital idle state expressed as either high or low.
    ///</summary>
    [global::System.Xml.Serialization.XmlAttributeAttribute()]
    public DigitalIdleState IdleState
    {
        get
        {
            return this.idleStateField;
        }
        set
        {
            this.idleStateField = value;
        }
    }

    [global::System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IdleStateSpecified
    {
        get
        {
            return this.idleStateFieldSpecified;
        }
        set
        {
            this.idleStateFieldSpecified = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr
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

    protected override string XmlTypeName => "DigitalInput";

    protected override string? XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        if (this.idleStateFieldSpecified)
        {
            writer.WriteAttributeString(null, "IdleState", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.idleStateField));
        }
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if (reader.LocalName == "IdleState" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.idleStateField = global::SharpOnvifCommon.Onvif.EnumXml.ParseDigitalIdleState(reader.AttributeValue);
            this.idleStateFieldSpecified = true;
            return true;
        }

        if (base.ReadXmlAttribute(reader))
        {
            return true;
        }

        reader.Append(ref this.anyAttrField!, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if (base.ReadXmlElement(reader))
        {
            return true;
        }

        reader.Append(ref this.anyField!, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    public static new global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(
            ref s_xmlMembers,
            static () => global::SharpOnvifCommon.Xml.XmlMember.Combine(global::SharpOnvifCommon.Onvif.DeviceEntity.GetXmlMembers(), new global::SharpOnvifCommon.Xml.XmlMember[]
            {
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]),
                    typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true,
                    "", null, 0, false,
                    static o => ((DigitalInput)o).Any,
                    static (o, v) => ((DigitalInput)o).Any = (global::System.Xml.XmlElement[])v!,
                    null, null,
                    static () => (object)new global::System.Xml.XmlElement[0], null,
                    static n => new global::System.Xml.XmlElement[n], null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "IdleState", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(DigitalIdleState),
                    typeof(DigitalIdleState), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, false,
                    "IdleState", null, 0, true,
                    static o => ((DigitalInput)o).IdleState,
                    static (o, v) => ((DigitalInput)o).IdleState = (DigitalIdleState)v!,
                    static o => ((DigitalInput)o).IdleStateSpecified,
                    static (o, v) => ((DigitalInput)o).IdleStateSpecified = v,
                    static () => (object)DigitalIdleState.closed, static () => (object)DigitalIdleState.closed, null,
                    static () => EnumXml.ValuesOfDigitalIdleState(), null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]),
                    typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true,
                    "", null, 0, true,
                    static o => ((DigitalInput)o).AnyAttr,
                    static (o, v) => ((DigitalInput)o).AnyAttr = (global::System.Xml.XmlAttribute[])v!,
                    null, null,
                    static () => (object)new global::System.Xml.XmlAttribute[0], null,
                    static n => new global::System.Xml.XmlAttribute[n], null, null, null),
            }));
    }

    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override global::SharpOnvifCommon.Xml.XmlContract? CreateXmlInstance() => new DigitalInput();
}

/// <summary>
/// Content of the Display capabilities
/// </summary>
[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class DisplayCapabilities : global::SharpOnvifCommon.Xml.XmlContract
{
    private string xAddrField;

    private bool fixedLayoutField;

    private global::System.Xml.XmlElement[] anyField;

    private global::System.Xml.XmlAttribute[] anyAttrField;

    private static global::SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    /// <summary>
    ///XAddr.
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
    public string XAddr
    {
        get
        {
            return this.xAddrField;
        }
        set
        {
            this.xAddrField = value;
        }
    }

    /// <summary>
    ///If true Display service doesn't support Layout modification: CreateLayout and DeleteLayout operation not supported
    ///</summary>
    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public bool FixedLayout
    {
        get
        {
            return this.fixedLayoutField;
        }
        set
        {
            this.fixedLayoutField = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public global::System.Xml.XmlElement[] Any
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

    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr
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

    protected override string XmlTypeName => "DisplayCapabilities";

    protected override string? XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "FixedLayout", writer.ToXml(this.fixedLayoutField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField!, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "XAddr":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.xAddrField = reader.ReadElementText();
                    return true;
                }
                break;
            case "FixedLayout":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.fixedLayoutField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField!, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(
            ref s_xmlMembers,
            static () => new global::SharpOnvifCommon.Xml.XmlMember[]
            {
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "XAddr", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string),
                    typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "XAddr", "http://www.onvif.org/ver10/schema", 0, false,
                    static o => ((DisplayCapabilities)o).XAddr,
                    static (o, v) => ((DisplayCapabilities)o).XAddr = (string)v!,
                    null, null, null, null, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "FixedLayout", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool),
                    typeof(bool), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false,
                    "FixedLayout", "http://www.onvif.org/ver10/schema", 1, false,
                    static o => ((DisplayCapabilities)o).FixedLayout,
                    static (o, v) => ((DisplayCapabilities)o).FixedLayout = (bool)v!,
                    null, null, static () => (object)false, static () => (object)false, null, null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]),
                    typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true,
                    "", null, 2, false,
                    static o => ((DisplayCapabilities)o).Any,
                    static (o, v) => ((DisplayCapabilities)o).Any = (global::System.Xml.XmlElement[])v!,
                    null, null,
                    static () => (object)new global::System.Xml.XmlElement[0], null,
                    static n => new global::System.Xml.XmlElement[n], null, null, null),

                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]),
                    typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true,
                    "", null, 0, true,
                    static o => ((DisplayCapabilities)o).AnyAttr,
                    static (o, v) => ((DisplayCapabilities)o).AnyAttr = (global::System.Xml.XmlAttribute[])v!,
                    null, null,
                    static () => (object)new global::System.Xml.XmlAttribute[0], null,
                    static n => new global::System.Xml.XmlAttribute[n], null, null, null),
            });
    }

    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    public override global::SharpOnvifCommon.Xml.XmlContract? CreateXmlInstance() => new DisplayCapabilities();
}
