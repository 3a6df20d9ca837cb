/*
 * Describes tracks in the ONVIF schema namespace through four types that share one pattern of
 * attribute and element handling. TrackInformation carries a track's token, type, description and
 * the DataFrom and DataTo timestamps. TrackConfiguration carries only type and description.
 * TrackAttributes groups a TrackInformation with video, audio and metadata attribute objects and
 * an extension holder. Each class writes its elements in fixed order and reads children by local
 * name and namespace, and the classes that have an attribute list keep every attribute as raw XML.
 * Three classes also keep unknown child elements, while TrackAttributes declines them by returning
 * false.
 */
namespace SharpOnvifCommon.Onvif;
using System.Xml;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class TrackAttributes: XmlContract {
    
    private TrackInformation trackInformationField;
    
    private VideoAttributes videoAttributesField;
    
    private AudioAttributes audioAttributesField;
    
    private MetadataAttributes metadataAttributesField;
    
    private TrackAttributesExtension extensionField;
    
    /// <summary>
    /// Collects every attribute on the element, since TrackAttributes declares no named attributes.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public TrackInformation TrackInformation {
        get {
            return this.trackInformationField;
        }
        set {
            this.trackInformationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public VideoAttributes VideoAttributes {
        get {
            return this.videoAttributesField;
        }
        set {
            this.videoAttributesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public AudioAttributes AudioAttributes {
        get {
            return this.audioAttributesField;
        }
        set {
            this.audioAttributesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public MetadataAttributes MetadataAttributes {
        get {
            return this.metadataAttributesField;
        }
        set {
            this.metadataAttributesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public TrackAttributesExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <inheritdoc />
    protected override string XmlTypeName => "TrackAttributes";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Only the collected extra attributes are written; no base attributes are emitted.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Each child is written with both its element name and its type name in the ONVIF schema
        // namespace, in fixed order from TrackInformation to Extension.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "TrackInformation", this.trackInformationField, "http://www.onvif.org/ver10/schema", "TrackInformation");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAttributes", this.videoAttributesField, "http://www.onvif.org/ver10/schema", "VideoAttributes");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioAttributes", this.audioAttributesField, "http://www.onvif.org/ver10/schema", "AudioAttributes");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataAttributes", this.metadataAttributesField, "http://www.onvif.org/ver10/schema", "MetadataAttributes");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "TrackAttributesExtension");
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // No attribute is passed to the base class; each one, in any namespace, is appended to
        // anyAttrField and reported handled.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Each known child replaces its field, so a repeated element keeps only its last
        // occurrence.
        switch (reader.LocalName) {
            case "TrackInformation" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // ReadElementObject is given a factory, so a new TrackInformation is built and
                // filled for each occurrence.
                this.trackInformationField = reader.ReadElementObject(() => new TrackInformation());
                return true;
            case "VideoAttributes" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.videoAttributesField = reader.ReadElementObject(() => new VideoAttributes());
                return true;
            case "AudioAttributes" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.audioAttributesField = reader.ReadElementObject(() => new AudioAttributes());
                return true;
            case "MetadataAttributes" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.metadataAttributesField = reader.ReadElementObject(() => new MetadataAttributes());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Extension holds no named data, only the raw child elements that
                // TrackAttributesExtension collects.
                this.extensionField = reader.ReadElementObject(() => new TrackAttributesExtension());
                return true;
        }
        // Unlike the sibling classes there is no any-element list here, so an unknown child is
        // reported as not handled and left to the caller of ReadXmlElement.
        return false;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Only the attribute list needs trimming, as no element list is built up.
        reader.Trim(ref this.anyAttrField);
    }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class TrackAttributesExtension: XmlContract {
    
    /// <summary>
    /// Holds every child of the Extension element as raw XML; this is the only content the type
    /// has.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <inheritdoc />
    protected override string XmlTypeName => "TrackAttributesExtension";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The stored elements are the whole content; no base content is written before them.
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Accepts every child element whatever its namespace and always reports it handled.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class TrackConfiguration: XmlContract {
    
    /// <summary>
    /// A value-type enum with no Specified flag, so it is always written, using the enum's default
    /// value when it was never set.
    /// </summary>
    private TrackType trackTypeField;
    
    private string descriptionField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public TrackType TrackType {
        get {
            return this.trackTypeField;
        }
        set {
            this.trackTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <inheritdoc />
    protected override string XmlTypeName => "TrackConfiguration";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // EnumXml.ToXml turns the enum into its XML text here and ParseTrackType turns it back
        // when reading; the two must stay in step for a round trip.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackType", EnumXml.ToXml(this.trackTypeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Description", this.descriptionField);
        // Extra elements are written after the two known ones, so they follow TrackType and
        // Description in the output.
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Like the other classes here, this one captures attributes wholesale and never hands them
        // to the base class.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A match needs the ONVIF schema namespace as well as the local name; a TrackType or
        // Description element in another namespace goes to the any list.
        switch (reader.LocalName) {
            case "TrackType" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.trackTypeField = EnumXml.ParseTrackType(reader.ReadElementText());
                return true;
            case "Description" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.descriptionField = reader.ReadElementText();
                return true;
        }
        // Unmatched children are stored rather than rejected, so the method always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class TrackInformation: XmlContract {
    
    /// <summary>
    /// Written as element text, before TrackType, Description, DataFrom and DataTo in that order.
    /// </summary>
    private string trackTokenField;
    
    private TrackType trackTypeField;
    
    private string descriptionField;
    
    /// <summary>
    /// DataFrom and DataTo are value types with no Specified flag, so both are always written; an
    /// unset one is written as the default DateTime.
    /// </summary>
    private System.DateTime dataFromField;
    
    private System.DateTime dataToField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string TrackToken {
        get {
            return this.trackTokenField;
        }
        set {
            this.trackTokenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public TrackType TrackType {
        get {
            return this.trackTypeField;
        }
        set {
            this.trackTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public System.DateTime DataFrom {
        get {
            return this.dataFromField;
        }
        set {
            this.dataFromField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public System.DateTime DataTo {
        get {
            return this.dataToField;
        }
        set {
            this.dataToField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <inheritdoc />
    protected override string XmlTypeName => "TrackInformation";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // Only the captured extra attributes are written; TrackInformation has no named
        // attributes.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackType", EnumXml.ToXml(this.trackTypeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Description", this.descriptionField);
        // The writer's ToXml turns each DateTime into element text and the reader's ToDateTime
        // parses it back; those two helpers decide the format.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataFrom", writer.ToXml(this.dataFromField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "DataTo", writer.ToXml(this.dataToField));
        // Extra elements go last, after DataTo.
        writer.WriteAny(this.anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Each known child overwrites its field, so a repeated element keeps the last value read;
        // a matching element outside the ONVIF schema namespace falls to the any list.
        switch (reader.LocalName) {
            case "TrackToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.trackTokenField = reader.ReadElementText();
                return true;
            case "TrackType" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Uses the same ParseTrackType as TrackConfiguration, so both classes accept the
                // same set of track-type strings.
                this.trackTypeField = EnumXml.ParseTrackType(reader.ReadElementText());
                return true;
            case "Description" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.descriptionField = reader.ReadElementText();
                return true;
            case "DataFrom" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.dataFromField = reader.ToDateTime(reader.ReadElementText());
                return true;
            case "DataTo" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.dataToField = reader.ToDateTime(reader.ReadElementText());
                return true;
        }
        // Whatever the switch does not take is kept as raw XML, and true is always returned.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Once all children and attributes are consumed, both lists filled by Append are passed to
        // Trim.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
#pragma warning restore 1591
