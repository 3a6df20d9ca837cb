/*
 * Maps an ONVIF schema type to and from XML through the XmlContract base; the type holds two
 * integer lists, Bitrate and SampleRateRange, plus any extra elements and attributes. Writing
 * emits the extra attributes first, then each list as a wrapper element with one Items child per
 * value, then the extra elements. Reading adds to the four array fields one item at a time through
 * reader.Append, and EndXmlRead then passes each field to reader.Trim. The same four members, with
 * their getters, setters and array factories, are also exposed as a static XmlMember table that is
 * built once.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AACDecOptions : XmlContract
{
    private int[]? bitrateField;
    private int[]? sampleRateRangeField;
    private System.Xml.XmlElement[]? anyField;
    private System.Xml.XmlAttribute[]? anyAttrField;

    /// <summary>
    /// Cached member table shared by all instances; it stays null until GetXmlMembers first runs.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[]? Bitrate
    {
        get => this.bitrateField;
        set => this.bitrateField = value;
    }

    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
    public int[]? SampleRateRange
    {
        get => this.sampleRateRangeField;
        set => this.sampleRateRangeField = value;
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public System.Xml.XmlElement[]? Any
    {
        get => this.anyField;
        set => this.anyField = value;
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[]? AnyAttr
    {
        get => this.anyAttrField;
        set => this.anyAttrField = value;
    }

    /// <inheritdoc />
    protected override string XmlTypeName => @"AACDecOptions";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Every attribute goes through the any-attribute path, because this type declares no named
        // attributes.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // A null list writes nothing, but an empty array still writes an empty Bitrate wrapper, so
        // null and empty stay distinct on output.
        if (this.bitrateField != null)
        {
            writer.WriteStartElement(@"http://www.onvif.org/ver10/schema", @"Bitrate");
            for (int i = 0; i < this.bitrateField.Length; i++)
            {
                // Each value becomes its own Items child, in array order; for example, {64000,
                // 128000} yields a Bitrate element holding Items 64000 and then Items 128000.
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Items", writer.ToXml(this.bitrateField[i]));
            }
            writer.WriteEndElement();
        }

        if (this.sampleRateRangeField != null)
        {
            writer.WriteStartElement(@"http://www.onvif.org/ver10/schema", @"SampleRateRange");
            for (int i = 0; i < this.sampleRateRangeField.Length; i++)
            {
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Items", writer.ToXml(this.sampleRateRangeField[i]));
            }
            writer.WriteEndElement();
        }

        // Extra elements are written last, after both lists, which matches their Order=2 position.
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Each attribute passed here is appended to anyAttrField, since there are no named
        // attributes to match it against.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case @"Bitrate":
                // A Bitrate element from another namespace breaks out of the switch and is stored
                // as an extra element instead of being parsed as integers.
                if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema")
                    break;
                // Each Items child inside the wrapper is parsed with reader.ToInt32 and appended,
                // so the list is rebuilt in document order; text that ToInt32 rejects is not
                // caught here.
                reader.ReadWrappedArray(@"http://www.onvif.org/ver10/schema", @"Items", () => {
                    reader.Append(ref this.bitrateField, reader.ToInt32(reader.ReadElementText()));
                });
                return true;
            case @"SampleRateRange":
                if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema")
                    break;
                reader.ReadWrappedArray(@"http://www.onvif.org/ver10/schema", @"Items", () => {
                    reader.Append(ref this.sampleRateRangeField, reader.ToInt32(reader.ReadElementText()));
                });
                return true;
        }

        // Any element not matched above lands in anyField, so this method returns true for every
        // element, and unknown content is kept so that WriteAny can write it back out.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Runs once reading ends, after all Append calls, so each array field gets its final pass
        // through reader.Trim.
        reader.Trim(ref this.bitrateField);
        reader.Trim(ref this.sampleRateRangeField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// The ?? operator skips the interlocked path once the table exists; under a race
    /// LazyInitializer may run BuildXmlMembers more than once, but only one array is published.
    /// </summary>
    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new AACDecOptions();

    /// <summary>
    /// Entries follow the properties' serialization order of 0, 1 and 2; each one carries casting
    /// getter and setter lambdas plus empty-array and sized-array factories such as n =&gt; new
    /// int[n].
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[]
    {
        new SharpOnvifCommon.Xml.XmlMember("Bitrate", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int[]), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, @"Bitrate", @"http://www.onvif.org/ver10/schema", 0, false, o => ((AACDecOptions)o).Bitrate, (o, v) => ((AACDecOptions)o).Bitrate = (int[])v, null, null, () => new int[0], () => (int)0, n => new int[n], null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("SampleRateRange", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int[]), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, true, @"SampleRateRange", @"http://www.onvif.org/ver10/schema", 1, false, o => ((AACDecOptions)o).SampleRateRange, (o, v) => ((AACDecOptions)o).SampleRateRange = (int[])v, null, null, () => new int[0], () => (int)0, n => new int[n], null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, @"", null, 2, false, o => ((AACDecOptions)o).Any, (o, v) => ((AACDecOptions)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, @"", null, 0, true, o => ((AACDecOptions)o).AnyAttr, (o, v) => ((AACDecOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
    };
}
