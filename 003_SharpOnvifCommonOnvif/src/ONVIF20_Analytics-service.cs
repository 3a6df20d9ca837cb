/*
 * Serializes three focus-related ONVIF schema types through the XmlContract hooks. Child elements
 * are written in schema order, and each incoming element is matched by local name plus the ONVIF
 * schema namespace. RelativeFocus pairs a required Distance with an optional Speed, whose presence
 * is tracked by a separate flag. The two options types each hold a Distance range and a Speed
 * range, read and written as nested FloatRange objects. Elements that do not match return false,
 * so these classes keep no unknown content.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS9113 // Parameter is unread.
#pragma warning disable SYSLIB0003 // The member is obsolete.

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RelativeFocus : XmlContract {
    
    private float distanceField;
    
    private float speedField;

    /// <summary>
    /// Tracks whether Speed is present. Speed defaults to 0, so without this flag a missing element
    /// and an explicit zero could not be told apart.
    /// </summary>
    private bool speedFieldSpecified;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public float Distance {
        get {
            return this.distanceField;
        }
        set {
            this.distanceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public float Speed {
        get {
            return this.speedField;
        }
        set {
            this.speedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SpeedSpecified {
        get {
            return this.speedFieldSpecified;
        }
        set {
            this.speedFieldSpecified = value;
        }
    }

    protected override string XmlTypeName { get; } = "RelativeFocus";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Distance is always written, but Speed only when SpeedSpecified is set, and setting Speed
    /// alone does not set the flag. With Distance 0.5, Speed 1.0 and the flag false, only the
    /// Distance element is emitted.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Distance", writer.ToXml(this.distanceField));
        if (this.speedFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(this.speedField));
        }
    }

    /// <summary>
    /// Reading a Speed element also sets the flag, so a value read in is written back out. A Speed
    /// element in another namespace, or any other element, is refused with false.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Distance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.distanceField = reader.ToSingle(reader.ReadElementText());
                return true;
            case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.speedField = reader.ToSingle(reader.ReadElementText());
                this.speedFieldSpecified = true;
                return true;
        }
        return false;
    }
}

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RelativeFocusOptions : XmlContract {
    
    private FloatRange distanceField;
    
    private FloatRange speedField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public FloatRange Distance {
        get {
            return this.distanceField;
        }
        set {
            this.distanceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public FloatRange Speed {
        get {
            return this.speedField;
        }
        set {
            this.speedField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RelativeFocusOptions";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Both ranges are written as nested FloatRange elements, Distance before Speed to follow
        // the element order.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Distance", this.distanceField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed", this.speedField, "http://www.onvif.org/ver10/schema", "FloatRange");
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Distance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Each match builds a new FloatRange that reads its own content; a repeated
                // element replaces the earlier range.
                this.distanceField = reader.ReadElementObject(() => new FloatRange());
                return true;
            case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.speedField = reader.ReadElementObject(() => new FloatRange());
                return true;
        }
        return false;
    }
}

/// <remarks/>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class RelativeFocusOptions20 : XmlContract {
    
    private FloatRange distanceField;
    
    private FloatRange speedField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public FloatRange Distance {
        get {
            return this.distanceField;
        }
        set {
            this.distanceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public FloatRange Speed {
        get {
            return this.speedField;
        }
        set {
            this.speedField = value;
        }
    }

    protected override string XmlTypeName { get; } = "RelativeFocusOptions20";

    protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Same element layout as RelativeFocusOptions; only the declared type name differs.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Distance", this.distanceField, "http://www.onvif.org/ver10/schema", "FloatRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed", this.speedField, "http://www.onvif.org/ver10/schema", "FloatRange");
    }

    /// <summary>
    /// Unmatched elements return false and are left to the caller, because this type collects
    /// nothing extra.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Distance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.distanceField = reader.ReadElementObject(() => new FloatRange());
                return true;
            case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.speedField = reader.ReadElementObject(() => new FloatRange());
                return true;
        }
        return false;
    }
}
