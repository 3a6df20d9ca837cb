/*
 * Maps a recording job source in the ONVIF schema namespace to and from XML through the
 * XmlContract hooks, together with an extension type that keeps arbitrary child elements. Writing
 * emits extra attributes first, then SourceToken, the optional AutoCreateReceiver, one Tracks
 * element per array item and Extension, in the order given by the Order values. Reading dispatches
 * each child on local name plus namespace and appends each Tracks item and each extra attribute to
 * an array as it arrives. EndXmlRead then passes those arrays to Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using SharpOnvifCommon.Xml;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobSource : XmlContract {
    
    private SourceReference sourceTokenField;
    
    /// <summary>
    /// Paired with autoCreateReceiverFieldSpecified, so after a read an absent element can be told
    /// apart from an explicit false.
    /// </summary>
    private bool autoCreateReceiverField;
    
    /// <summary>
    /// ReadXmlElement sets this and WriteXmlContent checks it. A caller that assigns
    /// AutoCreateReceiver must also set AutoCreateReceiverSpecified to true, or the value is not
    /// written.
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
    /// XmlIgnore keeps this out of the element list, so XmlSerializer treats it only as the
    /// presence flag for AutoCreateReceiver.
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
    
    /// <summary>
    /// Each array item becomes its own sibling Tracks element with no wrapper, so three tracks
    /// produce three Tracks elements.
    /// </summary>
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
        if (this.autoCreateReceiverFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoCreateReceiver", writer.ToXml(this.autoCreateReceiverField));
        }
        // A null array writes nothing, and an empty array also writes nothing because the loop
        // body never runs.
        if ((this.tracksField != null)) {
            for (int i = 0; (i < this.tracksField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Tracks", this.tracksField[i], "http://www.onvif.org/ver10/schema", "RecordingJobTrack");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RecordingJobSourceExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is stored, so this always returns true.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // A matching name in a namespace other than the ONVIF schema breaks out of the switch and
        // returns false without being read, as does any unknown name.
        switch (reader.LocalName) {
            case "SourceToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sourceTokenField = reader.ReadElementObject<SourceReference>(() => new SourceReference());
                    return true;
                }
                break;
            case "AutoCreateReceiver":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.autoCreateReceiverField = reader.ToBoolean(reader.ReadElementText());
                    this.autoCreateReceiverFieldSpecified = true;
                    return true;
                }
                break;
            case "Tracks":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Append adds one item per Tracks element, so repeated elements accumulate in
                    // document order instead of replacing each other.
                    reader.Append(ref this.tracksField, reader.ReadElementObject<RecordingJobTrack>(() => new RecordingJobTrack()));
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.extensionField = reader.ReadElementObject<RecordingJobSourceExtension>(() => new RecordingJobSourceExtension());
                    return true;
                }
                break;
        }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Only the arrays grown by Append are trimmed; the single-valued fields need no finishing
        // step.
        reader.Trim(ref this.tracksField);
        reader.Trim(ref this.anyAttrField);
    }
}

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobSourceExtension : XmlContract {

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

    protected override string XmlTypeName => "RecordingJobSourceExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Every child element is kept in Any whatever its name or namespace, so this always
        // returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
    }
}
