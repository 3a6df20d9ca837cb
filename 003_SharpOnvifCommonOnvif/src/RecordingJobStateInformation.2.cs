/*
 * Models the state of a recording job in the ONVIF schema namespace. The model holds the job's
 * recording token and state and a list of per-source states, and each source has a wrapper holding
 * per-track states. The file also defines RecordingJobTrack, the item type of
 * RecordingJobSource.Tracks. Every type writes extra attributes first, then its known children in
 * the order of their Order values, then its Any array where it has one. On read,
 * RecordingJobStateInformation and RecordingJobStateTracks return false for unmatched children,
 * while the source, track and extension types keep them in Any. Arrays grow one item at a time
 * through Append and are passed to Trim in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using SharpOnvifCommon.Xml;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateInformation : XmlContract {
    
    private string recordingTokenField;
    
    /// <summary>
    /// Kept as raw element text; no set of allowed values is enforced on read or write.
    /// </summary>
    private string stateField;
    
    private RecordingJobStateSource[] sourcesField;
    
    private RecordingJobStateInformationExtension extensionField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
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
    public string State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }
    
    /// <summary>
    /// Written as one Sources element per item, with no wrapper element around the list.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Sources", Order=2)]
    public RecordingJobStateSource[] Sources {
        get {
            return this.sourcesField;
        }
        set {
            this.sourcesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public RecordingJobStateInformationExtension Extension {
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

    protected override string XmlTypeName => "RecordingJobStateInformation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Both strings go to WriteElementString whether or not they are null; how a null value is
        // written is left to the writer.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", this.stateField);
        // A null or empty array produces no Sources elements.
        if ((this.sourcesField != null)) {
            for (int i = 0; (i < this.sourcesField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Sources", this.sourcesField[i], "http://www.onvif.org/ver10/schema", "RecordingJobStateSource");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RecordingJobStateInformationExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Attributes are appended in arrival order, and none is rejected.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Name and namespace must both match. A State element from another namespace, for example,
        // breaks out of the switch and the method returns false without reading it.
        switch (reader.LocalName) {
            case "RecordingToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.recordingTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            case "State":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.stateField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Sources":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Each Sources element adds one item, so repeated elements collect in document
                    // order.
                    reader.Append(ref this.sourcesField, reader.ReadElementObject<RecordingJobStateSource>(() => new RecordingJobStateSource()));
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.extensionField = reader.ReadElementObject<RecordingJobStateInformationExtension>(() => new RecordingJobStateInformationExtension());
                    return true;
                }
                break;
        }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs after all children are read, so Trim sees the fully grown arrays.
        reader.Trim(ref this.sourcesField);
        reader.Trim(ref this.anyAttrField);
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateInformationExtension : XmlContract {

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

    protected override string XmlTypeName => "RecordingJobStateInformationExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Accepts any element, so this always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateSource : XmlContract {
    
    private SourceReference sourceTokenField;
    
    private string stateField;
    
    /// <summary>
    /// A single wrapper object. The per-track states sit inside it as repeated Track elements,
    /// unlike the flat Sources list of the parent.
    /// </summary>
    private RecordingJobStateTracks tracksField;
    
    private System.Xml.XmlElement[] anyField;
    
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
    public string State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public RecordingJobStateTracks Tracks {
        get {
            return this.tracksField;
        }
        set {
            this.tracksField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=3)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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

    protected override string XmlTypeName => "RecordingJobStateSource";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SourceToken", this.sourceTokenField, "http://www.onvif.org/ver10/schema", "SourceReference");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", this.stateField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Tracks", this.tracksField, "http://www.onvif.org/ver10/schema", "RecordingJobStateTracks");
        // Unmatched elements are written after the known ones. An extra element read from between
        // SourceToken and State therefore comes back after Tracks on a round trip.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A known name in a foreign namespace breaks out of the switch and lands in Any, just like
        // an unknown name.
        switch (reader.LocalName) {
            case "SourceToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sourceTokenField = reader.ReadElementObject<SourceReference>(() => new SourceReference());
                    return true;
                }
                break;
            case "State":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.stateField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Tracks":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.tracksField = reader.ReadElementObject<RecordingJobStateTracks>(() => new RecordingJobStateTracks());
                    return true;
                }
                break;
        }
        // Reached for every element the switch did not return on, so the method always returns
        // true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateTrack : XmlContract {
    
    private string sourceTagField;
    
    private string destinationField;
    
    private string errorField;
    
    private string stateField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string SourceTag {
        get {
            return this.sourceTagField;
        }
        set {
            this.sourceTagField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Destination {
        get {
            return this.destinationField;
        }
        set {
            this.destinationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Error {
        get {
            return this.errorField;
        }
        set {
            this.errorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=4)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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

    protected override string XmlTypeName => "RecordingJobStateTrack";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The four strings are written in Order sequence 0 to 3 before the extra elements.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceTag", this.sourceTagField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Destination", this.destinationField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Error", this.errorField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", this.stateField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // An Error element in the ONVIF namespace sets errorField. An Error element in any other
        // namespace falls through and is appended to Any instead.
        switch (reader.LocalName) {
            case "SourceTag":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sourceTagField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Destination":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.destinationField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Error":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.errorField = reader.ReadElementText();
                    return true;
                }
                break;
            case "State":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.stateField = reader.ReadElementText();
                    return true;
                }
                break;
        }
        // Catch-all for unknown names and namespace mismatches; the method always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateTracks : XmlContract {
    
    private RecordingJobStateTrack[] trackField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <summary>
    /// The property holds the whole array, and each item is written as a separate Track element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Track", Order=0)]
    public RecordingJobStateTrack[] Track {
        get {
            return this.trackField;
        }
        set {
            this.trackField = value;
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

    protected override string XmlTypeName => "RecordingJobStateTracks";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // A null or empty array leaves the wrapper with no Track children.
        if ((this.trackField != null)) {
            for (int i = 0; (i < this.trackField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Track", this.trackField[i], "http://www.onvif.org/ver10/schema", "RecordingJobStateTrack");
            }
        }
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Both the local name and the namespace must match before a track is read.
        if (((reader.LocalName == "Track") 
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            reader.Append(ref this.trackField, reader.ReadElementObject<RecordingJobStateTrack>(() => new RecordingJobStateTrack()));
            return true;
        }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims the track array grown by Append along with the attributes.
        reader.Trim(ref this.trackField);
        reader.Trim(ref this.anyAttrField);
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobTrack : XmlContract {
    
    private string sourceTagField;
    
    private string destinationField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string SourceTag {
        get {
            return this.sourceTagField;
        }
        set {
            this.sourceTagField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Destination {
        get {
            return this.destinationField;
        }
        set {
            this.destinationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=2)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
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

    protected override string XmlTypeName => "RecordingJobTrack";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // The known elements are written before Any, matching the Order values 0, 1 and 2 on the
        // properties.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceTag", this.sourceTagField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Destination", this.destinationField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName) {
            case "SourceTag":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sourceTagField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Destination":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.destinationField = reader.ReadElementText();
                    return true;
                }
                break;
        }
        // Unknown names and a SourceTag or Destination element in another namespace both end up
        // here, so the method always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims the two arrays that Append grew during reading.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
