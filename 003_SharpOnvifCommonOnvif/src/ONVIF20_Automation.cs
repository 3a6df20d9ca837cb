/*
 * Serializes ONVIF recording types through the XmlContract hooks. RecordingSummary and
 * RecordingTargetConfiguration write their named child elements in schema order, followed by any
 * extra elements. On read they match each element by local name and the ONVIF schema namespace and
 * send everything else into an Any array, so their element readers never return false. Repeated
 * and extension content is gathered with Append, and nested objects come from factory lambdas
 * given to ReadElementObject. EndXmlRead passes every appended array to Trim.
 * RecordingTargetConfigurationSegmentDurationOverride is the nested SegmentDurationOverride child,
 * holding two duration strings; it declares no schema type name and refuses unknown elements.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RecordingSummary : XmlContract {
    
    /// <summary>
    /// Start of the covered time span, converted with the reader's and writer's DateTime helpers
    /// rather than kept as text.
    /// </summary>
    private System.DateTime dataFromField;
    
    private System.DateTime dataUntilField;
    
    private int numberRecordingsField;
    
    /// <summary>
    /// Extension elements that match no known name, kept in arrival order and written back after
    /// NumberRecordings.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <remarks/>
    [XmlElement(Order=0)]
    public System.DateTime DataFrom {
        get {
            return this.dataFromField;
        }
        set {
            this.dataFromField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=1)]
    public System.DateTime DataUntil {
        get {
            return this.dataUntilField;
        }
        set {
            this.dataUntilField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=2)]
    public int NumberRecordings {
        get {
            return this.numberRecordingsField;
        }
        set {
            this.numberRecordingsField = value;
        }
    }
    
    /// <remarks/>
    [XmlAnyElement(Order=3)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RecordingSummary";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// This type has no declared attributes, so extension attributes are the only ones written.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// The three value elements are always written, even at their defaults. An unset summary still
    /// emits DataFrom, DataUntil and NumberRecordings before any extra elements.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataFrom", writer.ToXml(this.dataFromField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataUntil", writer.ToXml(this.dataUntilField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "NumberRecordings", writer.ToXml(this.numberRecordingsField));
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Every attribute is kept as an extension; none is ever refused.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Known names are checked first. An element whose name matches but whose namespace differs
    /// ends up in Any, like any other unknown element.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "DataFrom" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.dataFromField = reader.ToDateTime(reader.ReadElementText());
                return true;
            case "DataUntil" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.dataUntilField = reader.ToDateTime(reader.ReadElementText());
                return true;
            case "NumberRecordings" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.numberRecordingsField = reader.ToInt32(reader.ReadElementText());
                return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trim runs once after the last attribute or element, on both arrays Append grew.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

}

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RecordingTargetConfiguration : XmlContract {
    
    /// <summary>
    /// Plain strings written straight as element text; a field never set is handed to
    /// WriteElementString as null.
    /// </summary>
    private string storageField;
    
    private string formatField;
    
    private string prefixField;
    
    private string postfixField;
    
    /// <summary>
    /// Duration values are kept as raw text; nothing here parses or checks them.
    /// </summary>
    private string spanDurationField;
    
    private string segmentDurationField;
    
    /// <summary>
    /// Zero or more Encryption entries, each read as its own RecordingEncryption and added in
    /// document order.
    /// </summary>
    private RecordingEncryption[] encryptionField;
    
    /// <summary>
    /// Optional nested object that stays null unless a SegmentDurationOverride element is read or
    /// the property is set.
    /// </summary>
    private RecordingTargetConfigurationSegmentDurationOverride segmentDurationOverrideField;
    
    private string storageStrategyField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <remarks/>
    [XmlElement(Order=0)]
    public string Storage {
        get {
            return this.storageField;
        }
        set {
            this.storageField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=1)]
    public string Format {
        get {
            return this.formatField;
        }
        set {
            this.formatField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=2)]
    public string Prefix {
        get {
            return this.prefixField;
        }
        set {
            this.prefixField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=3)]
    public string Postfix {
        get {
            return this.postfixField;
        }
        set {
            this.postfixField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=4, DataType="duration")]
    public string SpanDuration {
        get {
            return this.spanDurationField;
        }
        set {
            this.spanDurationField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=5, DataType="duration")]
    public string SegmentDuration {
        get {
            return this.segmentDurationField;
        }
        set {
            this.segmentDurationField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement("Encryption", Order=6)]
    public RecordingEncryption[] Encryption {
        get {
            return this.encryptionField;
        }
        set {
            this.encryptionField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=7)]
    public RecordingTargetConfigurationSegmentDurationOverride SegmentDurationOverride {
        get {
            return this.segmentDurationOverrideField;
        }
        set {
            this.segmentDurationOverrideField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=8)]
    public string StorageStrategy {
        get {
            return this.storageStrategyField;
        }
        set {
            this.storageStrategyField = value;
        }
    }
    
    /// <remarks/>
    [XmlAnyElement(Order=9)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RecordingTargetConfiguration";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Elements go out in the sequence given by the Order values 0 through 9, with Any last.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Storage", this.storageField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Format", this.formatField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Prefix", this.prefixField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Postfix", this.postfixField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SpanDuration", this.spanDurationField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SegmentDuration", this.segmentDurationField);
        // A null array writes no Encryption elements. Otherwise one element is written per entry,
        // in array order, between SegmentDuration and SegmentDurationOverride to keep the schema
        // order.
        if (this.encryptionField is not null) {
            for (int i = 0; i < this.encryptionField.Length; i++) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Encryption", this.encryptionField[i], "http://www.onvif.org/ver10/schema", "RecordingEncryption");
            }
        }
        // The nested override is written with null type namespace and name, where the other nested
        // writes pass a schema type. The override class likewise declares no type name.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SegmentDurationOverride", this.segmentDurationOverrideField, null, null);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "StorageStrategy", this.storageStrategyField);
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Every attribute is accepted into AnyAttr, because the type declares no attributes of its
    /// own.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each known name replaces its field if it appears again, except Encryption, which appends a
    /// new entry per occurrence. Two Encryption elements give a two-entry array.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Storage" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.storageField = reader.ReadElementText();
                return true;
            case "Format" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.formatField = reader.ReadElementText();
                return true;
            case "Prefix" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.prefixField = reader.ReadElementText();
                return true;
            case "Postfix" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.postfixField = reader.ReadElementText();
                return true;
            case "SpanDuration" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.spanDurationField = reader.ReadElementText();
                return true;
            case "SegmentDuration" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.segmentDurationField = reader.ReadElementText();
                return true;
            case "Encryption" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // ReadElementObject creates a fresh RecordingEncryption for each element, and the
                // result is appended rather than assigned.
                reader.Append(ref this.encryptionField, reader.ReadElementObject(() => new RecordingEncryption()));
                return true;
            case "SegmentDurationOverride" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // A second SegmentDurationOverride element replaces the first.
                this.segmentDurationOverrideField = reader.ReadElementObject(() => new RecordingTargetConfigurationSegmentDurationOverride());
                return true;
            case "StorageStrategy" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.storageStrategyField = reader.ReadElementText();
                return true;
        }
        // Anything unmatched is stored in Any, so this method always reports the element as
        // handled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// The Encryption array is built by Append too, so it is trimmed along with the extension
    /// arrays.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.encryptionField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}

/// <remarks/>
public partial class RecordingTargetConfigurationSegmentDurationOverride : XmlContract {
    /// <summary>
    /// Nullable strings: a field stays null when its element never appears in the input.
    /// </summary>
    private string? durationField;

    private string? expirationField;

    /// <remarks/>
    [XmlElement(Order=0, DataType="duration")]
    public string? Duration {
        get {
            return this.durationField;
        }
        set {
            this.durationField = value;
        }
    }
    
    /// <remarks/>
    [XmlElement(Order=1, DataType="duration")]
    public string? Expiration {
        get {
            return this.expirationField;
        }
        set {
            this.expirationField = value;
        }
    }

    /// <summary>
    /// Duration is written before Expiration, matching the Order values.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Duration", this.durationField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Expiration", this.expirationField);
    }

    /// <summary>
    /// Only the two named elements in the ONVIF schema namespace are taken. Everything else returns
    /// false and is not stored, since this class has no Any array.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Duration" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.durationField = reader.ReadElementText();
                return true;
            case "Expiration" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.expirationField = reader.ReadElementText();
                return true;
        }
        return false;
    }
}
