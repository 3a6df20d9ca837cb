/*
 * Defines hand-written XML data contracts for two ONVIF schema types, both built on the
 * XmlContract base. Writing goes through WriteXmlAttributes and then WriteXmlContent, which emits
 * child elements in the schema's Order sequence. Reading hands one attribute at a time to
 * ReadXmlAttribute and one child element at a time to ReadXmlElement. Anything unrecognised is
 * appended to the Any or AnyAttr arrays, so extension content is kept and written back. EndXmlRead
 * then passes each Append-grown array to Trim. A lazily built, shared XmlMember table describes
 * the same properties with getters, setters and factories, for code that works on contracts
 * generically.
 */
namespace SharpOnvifCommon.Onvif;

#pragma warning disable

/// <summary>
/// Holds one encoding name together with the bitrate and sample-rate values offered for it, plus a
/// list-valued attribute and extension elements and attributes.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioEncoder2ConfigurationOptions : SharpOnvifCommon.Xml.XmlContract
{

    private string encodingField;

    /// <summary>
    /// A null value means the BitrateList wrapper is left out on write. On read the array is grown
    /// one Items value at a time through Append and trimmed in EndXmlRead.
    /// </summary>
    private int[] bitrateListField;

    private int[] sampleRateListField;

    /// <summary>
    /// Collects every child element that ReadXmlElement does not match. It is written last, after
    /// SampleRateList, so extensions follow the known elements.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Kept as an array but carried as a single attribute: JoinList turns it into one attribute
    /// string on write, and SplitList splits the attribute text back on read.
    /// </summary>
    private string[] secureStreamingProtocolAlgorithmsField;

    /// <summary>
    /// Receives every attribute other than SecureStreamingProtocolAlgorithms in no namespace. It is
    /// written back after that attribute.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string Encoding
    {
        get
        {
            return this.encodingField;
        }
        set
        {
            this.encodingField = value;
        }
    }

    /// <summary>
    /// The wrapper and item attributes give a nested shape: the array {32, 64} is written as a
    /// BitrateList element holding two Items children with texts 32 and 64.
    /// </summary>
    [System.Xml.Serialization.XmlArrayAttribute(Order = 1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable = false)]
    public int[] BitrateList
    {
        get
        {
            return this.bitrateListField;
        }
        set
        {
            this.bitrateListField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable = false)]
    public int[] SampleRateList
    {
        get
        {
            return this.sampleRateListField;
        }
        set
        {
            this.sampleRateListField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 3)]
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

    /// <summary>
    /// A single attribute on this element, not a child element, even though its value is an array.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string[] SecureStreamingProtocolAlgorithms
    {
        get
        {
            return this.secureStreamingProtocolAlgorithmsField;
        }
        set
        {
            this.secureStreamingProtocolAlgorithmsField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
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
    /// <summary>
    /// The type name and namespace returned here are the same as the class name and the XmlType
    /// namespace above.
    /// </summary>
    protected override string XmlTypeName => "AudioEncoder2ConfigurationOptions";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// Attributes are written before any content. The known attribute comes first, then the
    /// preserved unknown ones.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithms", writer.JoinList(this.secureStreamingProtocolAlgorithmsField));
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    /// <summary>
    /// The output order Encoding, BitrateList, SampleRateList, Any follows Order 0 to 3 on the
    /// properties. Each list is wrapped in its own element and is skipped entirely when its field
    /// is null.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
        if (this.bitrateListField != null)
        {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "BitrateList");
            // Each int is turned into text by writer.ToXml and written as its own Items element
            // inside the wrapper, one per array entry.
            for (int i0 = 0; i0 < this.bitrateListField.Length; i0++)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.bitrateListField[i0]));
            writer.WriteEndElement();
        }
        if (this.sampleRateListField != null)
        {
            writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateList");
            for (int i0 = 0; i0 < this.sampleRateListField.Length; i0++)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.sampleRateListField[i0]));
            writer.WriteEndElement();
        }
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// The known attribute matches only when its namespace is empty, so a prefixed attribute with
    /// the same local name goes to AnyAttr instead. Every path returns true, so each attribute is
    /// consumed here.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if (reader.LocalName == "SecureStreamingProtocolAlgorithms" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.secureStreamingProtocolAlgorithmsField = (string[])reader.SplitList(reader.AttributeValue);
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    /// <summary>
    /// Children are matched on both local name and the schema namespace. An Encoding element from
    /// another namespace therefore falls through to Any like any other unknown child. Every path
    /// returns true.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Encoding" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.encodingField = reader.ReadElementText();
                return true;
            case "BitrateList" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // ReadWrappedArray visits the Items children of the wrapper. For each one the
                // lambda parses the text with ToInt32 and appends it to the existing field, so
                // values add to whatever the array already holds.
                reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => { reader.Append(ref this.bitrateListField, reader.ToInt32(reader.ReadElementText())); });
                return true;
            case "SampleRateList" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => { reader.Append(ref this.sampleRateListField, reader.ToInt32(reader.ReadElementText())); });
                return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Runs after every attribute and child has been read. Only the four arrays filled through
    /// Append are trimmed; the attribute array set from SplitList is not.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Trim(ref this.bitrateListField);
        reader.Trim(ref this.sampleRateListField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    /// <summary>
    /// Cache shared by all instances. EnsureInitialized stores the first array built; if threads
    /// race, BuildXmlMembers may run more than once, but only one result is kept.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    /// <summary>
    /// Every instance returns the same static member list, built on first use.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
    /// <summary>
    /// Lets code that only holds a contract create a fresh, empty object of this exact type.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new AudioEncoder2ConfigurationOptions();
    /// <summary>
    /// One XmlMember per property, in the order the properties are declared. The order index
    /// repeats each element's Order value, while both attribute members use 0 and are the only ones
    /// with true in the tenth argument. The getter and setter lambdas cast the object to this
    /// class. The array members supply an empty-array factory and an n-sized array factory.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => [
        new SharpOnvifCommon.Xml.XmlMember("Encoding", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Encoding", "http://www.onvif.org/ver10/schema", 0, false,
            o => ((AudioEncoder2ConfigurationOptions)o).Encoding,
            (o, v) => ((AudioEncoder2ConfigurationOptions)o).Encoding = (string)v,
            null, null, null, null, null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("BitrateList", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int[]), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, "BitrateList", "http://www.onvif.org/ver10/schema", 1, false,
            o => ((AudioEncoder2ConfigurationOptions)o).BitrateList,
            (o, v) => ((AudioEncoder2ConfigurationOptions)o).BitrateList = (int[])v,
            null, null, () => new int[0], () => (object)(int)(0), n => new int[n], null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("SampleRateList", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int[]), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, "SampleRateList", "http://www.onvif.org/ver10/schema", 2, false,
            o => ((AudioEncoder2ConfigurationOptions)o).SampleRateList,
            (o, v) => ((AudioEncoder2ConfigurationOptions)o).SampleRateList = (int[])v,
            null, null, () => new int[0], () => (object)(int)(0), n => new int[n], null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 3, false,
            o => ((AudioEncoder2ConfigurationOptions)o).Any,
            (o, v) => ((AudioEncoder2ConfigurationOptions)o).Any = (System.Xml.XmlElement[])v,
            null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("SecureStreamingProtocolAlgorithms", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string[]), typeof(string[]), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithms", null, 0, true,
            o => ((AudioEncoder2ConfigurationOptions)o).SecureStreamingProtocolAlgorithms,
            (o, v) => ((AudioEncoder2ConfigurationOptions)o).SecureStreamingProtocolAlgorithms = (string[])v,
            null, null, null, null, null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true,
            o => ((AudioEncoder2ConfigurationOptions)o).AnyAttr,
            (o, v) => ((AudioEncoder2ConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v,
            null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
    ];
}

/// <summary>
/// Extends ConfigurationEntity with audio encoding, bitrate, sample rate, multicast settings and
/// session timeout. Each serialization override calls the base first, except element reading, where
/// this class's own names are tried before the base.
/// </summary>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioEncoderConfiguration : ConfigurationEntity
{

    /// <summary>
    /// Enum value converted to and from schema text by EnumXml; the member table gives G711 as its
    /// default.
    /// </summary>
    private AudioEncoding encodingField;

    /// <summary>
    /// Value type, so it is always written, even when still 0.
    /// </summary>
    private int bitrateField;

    private int sampleRateField;

    /// <summary>
    /// Nested contract. ReadElementObject creates it from a factory and fills it from the Multicast
    /// element.
    /// </summary>
    private MulticastConfiguration multicastField;

    /// <summary>
    /// Kept as raw text even though the schema type is duration; it is written back exactly as it
    /// was read, with no parsing.
    /// </summary>
    private string sessionTimeoutField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public AudioEncoding Encoding
    {
        get
        {
            return this.encodingField;
        }
        set
        {
            this.encodingField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public int Bitrate
    {
        get
        {
            return this.bitrateField;
        }
        set
        {
            this.bitrateField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public int SampleRate
    {
        get
        {
            return this.sampleRateField;
        }
        set
        {
            this.sampleRateField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public MulticastConfiguration Multicast
    {
        get
        {
            return this.multicastField;
        }
        set
        {
            this.multicastField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4, DataType = "duration")]
    public string SessionTimeout
    {
        get
        {
            return this.sessionTimeoutField;
        }
        set
        {
            this.sessionTimeoutField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 5)]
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

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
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
    protected override string XmlTypeName => "AudioEncoderConfiguration";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// Base attributes come first, then the preserved unknown ones.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    /// <summary>
    /// Base content is written before this type's elements, so inherited children come first. They
    /// are followed by Encoding through SessionTimeout in Order 0 to 4, and then the extensions.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        // EnumXml.ToXml gives the schema spelling of the enum value.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", EnumXml.ToXml(this.encodingField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(this.bitrateField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SampleRate", writer.ToXml(this.sampleRateField));
        // The element name and the contract type name are both passed, along with their
        // namespaces; the Multicast value may be null.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", this.sessionTimeoutField);
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// The base gets the first chance at each attribute. Any attribute it declines is kept in
    /// AnyAttr, so this method never returns false.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        if (base.ReadXmlAttribute(reader))
            return true;
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    /// <summary>
    /// Derived element names are checked first. Only when none matches does the base get a turn,
    /// and anything the base also declines goes to Any. For example, a Bitrate element in another
    /// namespace passes through the base and then lands in Any.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Encoding" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Text is mapped back to the enum through EnumXml.ParseAudioEncoding, the reverse
                // of EnumXml.ToXml used on write.
                this.encodingField = EnumXml.ParseAudioEncoding(reader.ReadElementText());
                return true;
            case "Bitrate" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.bitrateField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "SampleRate" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.sampleRateField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Multicast" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // The factory gives ReadElementObject a new MulticastConfiguration to populate
                // from the element.
                this.multicastField = reader.ReadElementObject(() => new MulticastConfiguration());
                return true;
            case "SessionTimeout" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.sessionTimeoutField = reader.ReadElementText();
                return true;
        }
        if (base.ReadXmlElement(reader))
            return true;
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// The base finishes its own read first, then the two extension arrays filled by Append are
    /// trimmed.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        => System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new AudioEncoderConfiguration();
    /// <summary>
    /// Builds only the members declared here and merges them with the base list. Both enum
    /// factories return G711, and the value list comes from EnumXml.ValuesOfAudioEncoding.
    /// SessionTimeout has no factories. Both Multicast factories create a new
    /// MulticastConfiguration.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        var derived = new SharpOnvifCommon.Xml.XmlMember[] {
            new SharpOnvifCommon.Xml.XmlMember("Encoding", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(AudioEncoding), typeof(AudioEncoding), SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "Encoding", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((AudioEncoderConfiguration)o).Encoding,
                (o, v) => ((AudioEncoderConfiguration)o).Encoding = (AudioEncoding)v,
                null, null, () => AudioEncoding.G711, () => AudioEncoding.G711, null, () => EnumXml.ValuesOfAudioEncoding(), null, null),
            new SharpOnvifCommon.Xml.XmlMember("Bitrate", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Bitrate", "http://www.onvif.org/ver10/schema", 1, false,
                o => ((AudioEncoderConfiguration)o).Bitrate,
                (o, v) => ((AudioEncoderConfiguration)o).Bitrate = (int)v,
                null, null, () => (object)(int)(0), () => (object)(int)(0), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("SampleRate", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SampleRate", "http://www.onvif.org/ver10/schema", 2, false,
                o => ((AudioEncoderConfiguration)o).SampleRate,
                (o, v) => ((AudioEncoderConfiguration)o).SampleRate = (int)v,
                null, null, () => (object)(int)(0), () => (object)(int)(0), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Multicast", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(MulticastConfiguration), typeof(MulticastConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Multicast", "http://www.onvif.org/ver10/schema", 3, false,
                o => ((AudioEncoderConfiguration)o).Multicast,
                (o, v) => ((AudioEncoderConfiguration)o).Multicast = (MulticastConfiguration)v,
                null, null, () => new MulticastConfiguration(), () => new MulticastConfiguration(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("SessionTimeout", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SessionTimeout", "http://www.onvif.org/ver10/schema", 4, false,
                o => ((AudioEncoderConfiguration)o).SessionTimeout,
                (o, v) => ((AudioEncoderConfiguration)o).SessionTimeout = (string)v,
                null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 5, false,
                o => ((AudioEncoderConfiguration)o).Any,
                (o, v) => ((AudioEncoderConfiguration)o).Any = (System.Xml.XmlElement[])v,
                null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((AudioEncoderConfiguration)o).AnyAttr,
                (o, v) => ((AudioEncoderConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
        // The base table is passed before the derived one, so Combine receives the inherited
        // members first.
        return SharpOnvifCommon.Xml.XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), derived);
    }
}
