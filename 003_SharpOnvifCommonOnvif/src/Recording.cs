/*
 * Defines XML data contracts for a recording job configuration, its extension block and its
 * per-source entries, each converting between objects and XML through hand-written read and write
 * hooks on the XmlContract base. Writing emits attributes, then child elements in a fixed
 * sequence, nesting RecordingJobSource items inside the configuration. Reading dispatches on each
 * element's local name and namespace, fills fields, and ends with EndXmlRead passing every array
 * built by Append to Trim. Each class also publishes a lazily built static table of XmlMember
 * descriptors whose order numbers mirror its write sequence, so code walking XmlMembers sees the
 * same layout.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <summary>
/// Holds recording job settings: a recording token, mode, priority, any number of sources, an
/// optional extension and event filter, and extra elements and attributes, with ScheduleToken
/// carried as an XML attribute rather than a child element.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobConfiguration : SharpOnvifCommon.Xml.XmlContract
{
    
    private string recordingTokenField;
    
    private string modeField;
    
    private int priorityField;
    
    /// <summary>
    /// Sources in document order; each Source element read adds one entry through Append, and null
    /// means no Source was set or read.
    /// </summary>
    private RecordingJobSource[] sourceField;
    
    private RecordingJobConfigurationExtension extensionField;
    
    private RecordingEventFilter eventFilterField;
    
    /// <summary>
    /// Keeps child elements the reader did not match to a named field, so they survive a read and
    /// are written back last in the content by WriteAny.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private string scheduleTokenField;

    /// <summary>
    /// Keeps every attribute other than an unqualified ScheduleToken, including a ScheduleToken
    /// that carries a namespace.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// The Order values on these XmlElementAttribute uses match the sequence WriteXmlContent emits
    /// and the order numbers in BuildXmlMembers; XmlSerializer requires Order on every element
    /// member once any member has it, so a new element member needs one too.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string RecordingToken {
        get {
            return this.recordingTokenField;
        }
        set {
            this.recordingTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    /// <summary>
    /// A plain int with no Specified companion, so it is always written; a default instance emits a
    /// Priority element with the value 0.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public int Priority {
        get {
            return this.priorityField;
        }
        set {
            this.priorityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Source", Order=3)]
    public RecordingJobSource[] Source {
        get {
            return this.sourceField;
        }
        set {
            this.sourceField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public RecordingJobConfigurationExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public RecordingEventFilter EventFilter {
        get {
            return this.eventFilterField;
        }
        set {
            this.eventFilterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <summary>
    /// Serialized as an attribute of the configuration element, written by WriteXmlAttributes
    /// rather than among the child elements.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ScheduleToken {
        get {
            return this.scheduleTokenField;
        }
        set {
            this.scheduleTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "RecordingJobConfiguration";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// Writes ScheduleToken with no namespace, which matches the empty-namespace check in
    /// ReadXmlAttribute, then appends the preserved extra attributes.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAttributeString(null, "ScheduleToken", this.scheduleTokenField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    /// <summary>
    /// Emits children in the order RecordingToken, Mode, Priority, each Source, Extension,
    /// EventFilter, then unknown elements; this must stay in step with the Order values above and
    /// the order numbers in BuildXmlMembers, or the written element order no longer matches the
    /// declared one.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField);
        // Priority goes to text through writer.ToXml and comes back through reader.ToInt32, so
        // both ends rely on the same conversion pair.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", writer.ToXml(this.priorityField));
        // Each array item becomes its own Source element; a null array and an empty array both
        // write no Source element.
        if (this.sourceField != null)
        {
            for (int i = 0; i < this.sourceField.Length; i++)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Source", this.sourceField[i], "http://www.onvif.org/ver10/schema", "RecordingJobSource");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RecordingJobConfigurationExtension");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "EventFilter", this.eventFilterField, "http://www.onvif.org/ver10/schema", "RecordingEventFilter");
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Called for each attribute and returns true in every case, because an attribute that is not
    /// ScheduleToken is stored in AnyAttr rather than rejected.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only an attribute with no namespace counts as ScheduleToken; a ScheduleToken attribute
        // with a prefix falls through and lands in AnyAttr.
        if (reader.LocalName == "ScheduleToken" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.scheduleTokenField = reader.AttributeValue;
            return true;
        }
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    /// <summary>
    /// Matches on local name and then namespace, so a known name in another namespace drops to the
    /// default branch; every branch returns true, meaning this type consumes every child element it
    /// is offered.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "RecordingToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.recordingTokenField = reader.ReadElementText();
                return true;
            case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.modeField = reader.ReadElementText();
                return true;
            case "Priority" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.priorityField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Source" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Repeated Source elements accumulate, one array entry each, in document order.
                reader.Append(ref this.sourceField, reader.ReadElementObject(() => new RecordingJobSource()));
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // A second Extension or EventFilter element replaces the earlier value instead of
                // accumulating, unlike Source.
                this.extensionField = reader.ReadElementObject(() => new RecordingJobConfigurationExtension());
                return true;
            case "EventFilter" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.eventFilterField = reader.ReadElementObject(() => new RecordingEventFilter());
                return true;
            default:
                // Unmatched elements are kept here, which is why this switch never returns false.
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
        }
    }
    /// <summary>
    /// Runs after the read and passes each array field that Append filled to Trim; a new array
    /// field read through Append needs a matching Trim call here.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.sourceField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Shared by all instances of this class and null until the first GetXmlMembers call builds it.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
    /// <summary>
    /// The null-coalescing check skips LazyInitializer once the table exists; under a race
    /// EnsureInitialized may run BuildXmlMembers more than once, but only one array is stored and
    /// returned to every caller.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    /// <summary>
    /// Instance access to the same static table, so code holding only an XmlContract can read this
    /// type's member layout.
    /// </summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    /// <summary>
    /// Returns a new empty instance, letting code that holds only an XmlContract create another
    /// object of the same concrete type.
    /// </summary>
    public override XmlContract CreateXmlInstance()
    {
        return new RecordingJobConfiguration();
    }

    /// <summary>
    /// Describes each serialized member with its kind, declared and item type, value kind, array
    /// flag, XML name and namespace, order, fixed-order flag, and delegates to get and set the
    /// value or create values, items and arrays. Element orders 0 to 6 follow WriteXmlContent,
    /// while both attribute entries carry order 0; the int Priority supplies default(int) for its
    /// create delegates, and array members supply createArray sized by n.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() =>
    [
        new(
            "RecordingToken",
            XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            isArray: false,
            elementName: "RecordingToken",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 0,
            isFixedOrder: false,
            getValue: static o => ((RecordingJobConfiguration)o).RecordingToken,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).RecordingToken = (string?)v),
        new(
            "Mode",
            XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            isArray: false,
            elementName: "Mode",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 1,
            isFixedOrder: false,
            getValue: static o => ((RecordingJobConfiguration)o).Mode,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).Mode = (string?)v),
        new(
            "Priority",
            XmlMemberKind.Element,
            typeof(int),
            typeof(int),
            XmlValueKind.Primitive,
            isArray: false,
            elementName: "Priority",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 2,
            isFixedOrder: false,
            getValue: static o => ((RecordingJobConfiguration)o).Priority,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).Priority = (int)v,
            createValue: static () => default(int),
            createItem: static () => default(int)),
        new(
            "Source",
            XmlMemberKind.Element,
            typeof(RecordingJobSource[]),
            typeof(RecordingJobSource),
            XmlValueKind.Contract,
            isArray: true,
            elementName: "Source",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 3,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobConfiguration)o).Source,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).Source = (RecordingJobSource[]?)v,
            createValue: static () => new RecordingJobSource[0],
            createItem: static () => new RecordingJobSource(),
            createArray: static n => new RecordingJobSource[n]),
        new(
            "Extension",
            XmlMemberKind.Element,
            typeof(RecordingJobConfigurationExtension),
            typeof(RecordingJobConfigurationExtension),
            XmlValueKind.Contract,
            isArray: false,
            elementName: "Extension",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 4,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobConfiguration)o).Extension,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).Extension = (RecordingJobConfigurationExtension?)v,
            createValue: static () => new RecordingJobConfigurationExtension(),
            createItem: static () => new RecordingJobConfigurationExtension()),
        new(
            "EventFilter",
            XmlMemberKind.Element,
            typeof(RecordingEventFilter),
            typeof(RecordingEventFilter),
            XmlValueKind.Contract,
            isArray: false,
            elementName: "EventFilter",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 5,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobConfiguration)o).EventFilter,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).EventFilter = (RecordingEventFilter?)v,
            createValue: static () => new RecordingEventFilter(),
            createItem: static () => new RecordingEventFilter()),
        new(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(XmlElement[]),
            typeof(XmlElement),
            XmlValueKind.XmlElement,
            isArray: true,
            elementName: "",
            elementNamespace: null,
            order: 6,
            isFixedOrder: false,
            getValue: static o => ((RecordingJobConfiguration)o).Any,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).Any = (XmlElement[]?)v,
            createValue: static () => new XmlElement[0],
            createArray: static n => new XmlElement[n]),
        new(
            "ScheduleToken",
            XmlMemberKind.Attribute,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            isArray: false,
            elementName: "ScheduleToken",
            elementNamespace: null,
            order: 0,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobConfiguration)o).ScheduleToken,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).ScheduleToken = (string?)v),
        new(
            "AnyAttr",
            XmlMemberKind.AnyAttribute,
            typeof(XmlAttribute[]),
            typeof(XmlAttribute),
            XmlValueKind.XmlAttribute,
            isArray: true,
            elementName: "",
            elementNamespace: null,
            order: 0,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobConfiguration)o).AnyAttr,
            setValue: static (o, v) => ((RecordingJobConfiguration)o).AnyAttr = (XmlAttribute[]?)v,
            createValue: static () => new XmlAttribute[0],
            createArray: static n => new XmlAttribute[n]),
    ];
}

/// <summary>
/// Extension block that carries only arbitrary child elements: every child read is appended to Any
/// and written back through WriteAny, and it overrides no attribute hooks.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
{
    
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "RecordingJobConfigurationExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Accepts every child regardless of name or namespace, so it returns true for each element.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Passes the Any array built by Append during the read to Trim, as the other classes do for
    /// their array fields.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }

    /// <summary>
    /// This class declares its own static field, so its table is built and cached apart from the
    /// tables of the other two classes.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance()
    {
        return new RecordingJobConfigurationExtension();
    }

    /// <summary>
    /// Holds a single AnyElement entry with an empty element name and null namespace, laid out the
    /// same way as the Any entry of RecordingJobConfiguration.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() =>
    [
        new(
            "Any",
            XmlMemberKind.AnyElement,
            typeof(XmlElement[]),
            typeof(XmlElement),
            XmlValueKind.XmlElement,
            isArray: true,
            elementName: "",
            elementNamespace: null,
            order: 0,
            isFixedOrder: false,
            getValue: static o => ((RecordingJobConfigurationExtension)o).Any,
            setValue: static (o, v) => ((RecordingJobConfigurationExtension)o).Any = (XmlElement[]?)v,
            createValue: static () => new XmlElement[0],
            createArray: static n => new XmlElement[n]),
    ];
}

/// <summary>
/// One source of a recording job: a SourceReference token, an optional AutoCreateReceiver flag, any
/// number of Tracks and an optional extension; it keeps unknown attributes but has no field for
/// unknown child elements.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobSource : SharpOnvifCommon.Xml.XmlContract
{
    
    /// <summary>
    /// Written and read as a nested SourceReference object under the SourceToken element name.
    /// </summary>
    private SourceReference sourceTokenField;
    
    private bool autoCreateReceiverField;
    
    /// <summary>
    /// Presence flag for AutoCreateReceiver; it starts false, so a new instance omits that element
    /// even after AutoCreateReceiver is assigned, until this flag is also set true.
    /// </summary>
    private bool autoCreateReceiverFieldSpecified;
    
    private RecordingJobTrack[] tracksField;
    
    private RecordingJobSourceExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public SourceReference SourceToken {
        get {
            return this.sourceTokenField;
        }
        set {
            this.sourceTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public bool AutoCreateReceiver {
        get {
            return this.autoCreateReceiverField;
        }
        set {
            this.autoCreateReceiverField = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps the flag out of the XML itself; under XmlSerializer's naming convention a
    /// property named XxxSpecified decides whether Xxx is written.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AutoCreateReceiverSpecified {
        get {
            return this.autoCreateReceiverFieldSpecified;
        }
        set {
            this.autoCreateReceiverFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Tracks", Order=2)]
    public RecordingJobTrack[] Tracks {
        get {
            return this.tracksField;
        }
        set {
            this.tracksField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public RecordingJobSourceExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "RecordingJobSource";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SourceToken", this.sourceTokenField, "http://www.onvif.org/ver10/schema", "SourceReference");
        // Example: AutoCreateReceiver true with Specified false writes no element, and reading
        // that XML back gives AutoCreateReceiver false with Specified false.
        if (this.autoCreateReceiverFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoCreateReceiver", writer.ToXml(this.autoCreateReceiverField));
        }
        if (this.tracksField != null)
        {
            for (int i = 0; i < this.tracksField.Length; i++)
            {
                // Each track is written as a separate element named Tracks, even though each
                // element holds a single RecordingJobTrack.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Tracks", this.tracksField[i], "http://www.onvif.org/ver10/schema", "RecordingJobTrack");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RecordingJobSourceExtension");
    }

    /// <summary>
    /// Every attribute goes into AnyAttr because this type declares no named attributes, so this
    /// returns true for each one.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }
    /// <summary>
    /// Unlike the configuration class, the default branch returns false, reporting that this type
    /// did not consume the element; unknown children are stored in no field here.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "SourceToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.sourceTokenField = reader.ReadElementObject(() => new SourceReference());
                return true;
            // Reading the element also sets the Specified flag so a round trip writes it back; for
            // example, text true yields AutoCreateReceiver true and Specified true.
            case "AutoCreateReceiver" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.autoCreateReceiverField = reader.ToBoolean(reader.ReadElementText());
                this.autoCreateReceiverFieldSpecified = true;
                return true;
            case "Tracks" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                reader.Append(ref this.tracksField, reader.ReadElementObject(() => new RecordingJobTrack()));
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.extensionField = reader.ReadElementObject(() => new RecordingJobSourceExtension());
                return true;
            default:
                return false;
        }
    }
    /// <summary>
    /// Passes the Tracks and AnyAttr arrays built by Append to Trim; SourceToken and Extension are
    /// single values and are not trimmed.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.tracksField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Cached per class and built on first use by GetXmlMembers, following the same lazy pattern as
    /// the other two classes.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    public override XmlContract CreateXmlInstance()
    {
        return new RecordingJobSource();
    }

    /// <summary>
    /// Every entry here has isFixedOrder true, and AutoCreateReceiver is the only entry with
    /// getIsSpecified and setIsSpecified delegates, tying metadata-driven access to the same
    /// presence flag that WriteXmlContent checks before writing the element.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() =>
    [
        new(
            "SourceToken",
            XmlMemberKind.Element,
            typeof(SourceReference),
            typeof(SourceReference),
            XmlValueKind.Contract,
            isArray: false,
            elementName: "SourceToken",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 0,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobSource)o).SourceToken,
            setValue: static (o, v) => ((RecordingJobSource)o).SourceToken = (SourceReference?)v,
            createValue: static () => new SourceReference(),
            createItem: static () => new SourceReference()),
        new(
            "AutoCreateReceiver",
            XmlMemberKind.Element,
            typeof(bool),
            typeof(bool),
            XmlValueKind.Primitive,
            isArray: false,
            elementName: "AutoCreateReceiver",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 1,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobSource)o).AutoCreateReceiver,
            setValue: static (o, v) => ((RecordingJobSource)o).AutoCreateReceiver = (bool)v,
            getIsSpecified: static o => ((RecordingJobSource)o).AutoCreateReceiverSpecified,
            setIsSpecified: static (o, v) => ((RecordingJobSource)o).AutoCreateReceiverSpecified = v,
            createValue: static () => default(bool),
            createItem: static () => default(bool)),
        new(
            "Tracks",
            XmlMemberKind.Element,
            typeof(RecordingJobTrack[]),
            typeof(RecordingJobTrack),
            XmlValueKind.Contract,
            isArray: true,
            elementName: "Tracks",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 2,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobSource)o).Tracks,
            setValue: static (o, v) => ((RecordingJobSource)o).Tracks = (RecordingJobTrack[]?)v,
            createValue: static () => new RecordingJobTrack[0],
            createItem: static () => new RecordingJobTrack(),
            createArray: static n => new RecordingJobTrack[n]),
        new(
            "Extension",
            XmlMemberKind.Element,
            typeof(RecordingJobSourceExtension),
            typeof(RecordingJobSourceExtension),
            XmlValueKind.Contract,
            isArray: false,
            elementName: "Extension",
            elementNamespace: "http://www.onvif.org/ver10/schema",
            order: 3,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobSource)o).Extension,
            setValue: static (o, v) => ((RecordingJobSource)o).Extension = (RecordingJobSourceExtension?)v,
            createValue: static () => new RecordingJobSourceExtension(),
            createItem: static () => new RecordingJobSourceExtension()),
        new(
            "AnyAttr",
            XmlMemberKind.AnyAttribute,
            typeof(XmlAttribute[]),
            typeof(XmlAttribute),
            XmlValueKind.XmlAttribute,
            isArray: true,
            elementName: "",
            elementNamespace: null,
            order: 0,
            isFixedOrder: true,
            getValue: static o => ((RecordingJobSource)o).AnyAttr,
            setValue: static (o, v) => ((RecordingJobSource)o).AnyAttr = (XmlAttribute[]?)v,
            createValue: static () => new XmlAttribute[0],
            createArray: static n => new XmlAttribute[n]),
    ];
}
