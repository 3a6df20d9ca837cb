/*
 * Maps the ONVIF schema's analytics object types (extension wildcards, object identifiers,
 * timestamped object states, object tracks and object tree edits) to and from XML by hand, with
 * each class overriding XmlContract hooks. Write hooks emit attributes and child elements, with
 * children in the sequence given by their Order values. Read hooks are handed one attribute or
 * child element at a time, match it by local name and namespace, and return true once they have
 * consumed it. Repeated children are gathered into arrays with reader.Append, and each EndXmlRead
 * passes every array its read hooks grew to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Element-only wildcard: every child element is collected into Any and written out again through
/// WriteAny, so extension content of any name or namespace is kept.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ObjectExtension : XmlContract {
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
    public System.Xml.XmlElement[] Any {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    protected override string XmlTypeName => "ObjectExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Takes every child element whatever its name or namespace and always returns true, so no
    /// child of this type is reported as unhandled.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Pairs with the Append above. Every class in this file passes each array it fills through
    /// Append to Trim here, so a new array member needs the same treatment.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }
}

/// <summary>
/// Identifies an object only through two optional attributes without a namespace. The property is
/// called ObjectId1 because C# forbids a member named like its enclosing class, while the XML
/// attribute stays ObjectId.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
[XmlInclude(typeof(OnvifObject))]
public class ObjectId : XmlContract {
    /// <summary>
    /// Kept as a string even though the attribute is declared as xs:integer, so the text is stored
    /// and written back without numeric parsing, and values beyond the range of long pass through
    /// intact.
    /// </summary>
    private string objectId1Field;

    private string uUIDField;

    [System.Xml.Serialization.XmlAttributeAttribute("ObjectId", DataType = "integer")]
    public string ObjectId1 {
        get { return this.objectId1Field; }
        set { this.objectId1Field = value; }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string UUID {
        get { return this.uUIDField; }
        set { this.uUIDField = value; }
    }

    protected override string XmlTypeName => "ObjectId";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Both attributes are written with a null namespace, matching the read side, which takes them
    /// only when they are unqualified.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAttributeString(null, "ObjectId", this.objectId1Field);
        writer.WriteAttributeString(null, "UUID", this.uUIDField);
    }

    /// <summary>
    /// An ObjectId or UUID attribute that carries a namespace breaks out of the switch and returns
    /// false, like any other name; for example, a namespaced UUID is not stored in uUIDField.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        switch (reader.LocalName) {
        case "ObjectId":
            if ((string.IsNullOrEmpty(reader.NamespaceUri) == false)) {
                break;
            }
            this.objectId1Field = reader.AttributeValue;
            return true;

        case "UUID":
            if ((string.IsNullOrEmpty(reader.NamespaceUri) == false)) {
                break;
            }
            this.uUIDField = reader.AttributeValue;
            return true;
        }
        return false;
    }
}

/// <summary>
/// Adds a capture timestamp attribute on top of OnvifObject, whose own attribute handling is
/// reached through the base calls below.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ObjectState : OnvifObject {
    /// <summary>
    /// A value type with no Specified flag, so CaptureTime is always written, as DateTime's default
    /// value when it was never set.
    /// </summary>
    private System.DateTime captureTimeField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.DateTime CaptureTime {
        get { return this.captureTimeField; }
        set { this.captureTimeField = value; }
    }

    protected override string XmlTypeName => "ObjectState";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // Base attributes go first, so CaptureTime follows whatever OnvifObject writes.
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null, "CaptureTime", writer.ToXml(this.captureTimeField));
    }

    /// <summary>
    /// Only a CaptureTime without a namespace is taken here. Anything else, including a namespaced
    /// CaptureTime, is handed to OnvifObject's handler, and its result is returned.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        if ((reader.LocalName == "CaptureTime")
                    && (string.IsNullOrEmpty(reader.NamespaceUri) == true)) {
            // ToDateTime is the read-side counterpart of the writer.ToXml call used when writing.
            this.captureTimeField = reader.ToDateTime(reader.AttributeValue);
            return true;
        }
        return base.ReadXmlAttribute(reader);
    }
}

/// <summary>
/// A list of ObjectState snapshots plus open attributes. There is no element wildcard, so children
/// other than ObjectState are not taken.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ObjectTrack : XmlContract {
    private ObjectState[] objectStateField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("ObjectState", Order = 0)]
    public ObjectState[] ObjectState {
        get { return this.objectStateField; }
        set { this.objectStateField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }

    protected override string XmlTypeName => "ObjectTrack";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // A null array writes nothing. Otherwise each entry becomes one ObjectState element, in
        // array order.
        if ((this.objectStateField != default)) {
            for (int index = 0; (index < this.objectStateField.Length); index = (index + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ObjectState", this.objectStateField[index], "http://www.onvif.org/ver10/schema", "ObjectState");
            }
        }
    }

    /// <summary>
    /// This type declares no named attributes, so every attribute goes to AnyAttr and the method
    /// always returns true.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Only ObjectState in the ONVIF schema namespace is consumed, with each occurrence appended in
    /// document order. Any other element returns false.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        if (((reader.LocalName == "ObjectState")
                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
            reader.Append(ref this.objectStateField, reader.ReadElementObject<ObjectState>(()=> new ObjectState()));
            return true;
        }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.objectStateField);
        reader.Trim<XmlAttribute>(ref this.anyAttrField);
    }
}

/// <summary>
/// Edits to tracked objects, given as lists of Rename, Split, Merge and Delete entries, plus an
/// Extension slot and open element and attribute wildcards.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ObjectTree : XmlContract {
    private Rename[] renameField;

    private Split[] splitField;

    private Merge[] mergeField;

    private ObjectId[] deleteField;

    private ObjectTreeExtension extensionField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("Rename", Order = 0)]
    public Rename[] Rename {
        get { return this.renameField; }
        set { this.renameField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute("Split", Order = 1)]
    public Split[] Split {
        get { return this.splitField; }
        set { this.splitField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute("Merge", Order = 2)]
    public Merge[] Merge {
        get { return this.mergeField; }
        set { this.mergeField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute("Delete", Order = 3)]
    public ObjectId[] Delete {
        get { return this.deleteField; }
        set { this.deleteField = value; }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public ObjectTreeExtension Extension {
        get { return this.extensionField; }
        set { this.extensionField = value; }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 5)]
    public System.Xml.XmlElement[] Any {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get { return this.anyAttrField; }
        set { this.anyAttrField = value; }
    }
    protected override string XmlTypeName => "ObjectTree";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes children in the sequence of the Order values 0 to 5: each list in turn, then
    /// Extension, then Any. Keep this sequence if members change.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        if ((this.renameField != default)) {
            for (int index = 0; (index < this.renameField.Length); index = (index + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Rename", this.renameField[index], "http://www.onvif.org/ver10/schema", "Rename");
            }
        }
        if ((this.splitField != default)) {
            for (int index = 0; (index < this.splitField.Length); index = (index + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Split", this.splitField[index], "http://www.onvif.org/ver10/schema", "Split");
            }
        }
        if ((this.mergeField != default)) {
            for (int index = 0; (index < this.mergeField.Length); index = (index + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Merge", this.mergeField[index], "http://www.onvif.org/ver10/schema", "Merge");
            }
        }
        if ((this.deleteField != default)) {
            for (int index = 0; (index < this.deleteField.Length); index = (index + 1)) {
                // Delete entries are ObjectId instances, so the element name is Delete while the
                // type arguments name ObjectId.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Delete", this.deleteField[index], "http://www.onvif.org/ver10/schema", "ObjectId");
            }
        }
        // Unlike the arrays, Extension is passed to the writer without a null check.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ObjectTreeExtension");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each known name is taken only in the ONVIF schema namespace. A name that matches but has the
    /// wrong namespace breaks out of the switch and falls to the Any catch-all, as an unknown name
    /// does; for example, a Rename in another namespace ends up in Any, not in Rename.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
        case "Rename":
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                reader.Append(ref this.renameField, reader.ReadElementObject<Rename>(()=> new Rename()));
                return true;
            }
            break;

        case "Split":
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                reader.Append(ref this.splitField, reader.ReadElementObject<Split>(()=> new Split()));
                return true;
            }
            break;

        case "Merge":
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                reader.Append(ref this.mergeField, reader.ReadElementObject<Merge>(()=> new Merge()));
                return true;
            }
            break;

        case "Delete":
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                reader.Append(ref this.deleteField, reader.ReadElementObject<ObjectId>(()=> new ObjectId()));
                return true;
            }
            break;

        case "Extension":
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                // Extension holds a single value, so a second Extension element replaces the
                // first.
                this.extensionField = reader.ReadElementObject<ObjectTreeExtension>(()=> new ObjectTreeExtension());
                return true;
            }
            break;
        }
        // Catch-all for every element not returned above, so this method always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Trims each array the read hooks fill with Append. Extension is a single object and is not
    /// trimmed.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.renameField);
        reader.Trim(ref this.splitField);
        reader.Trim(ref this.mergeField);
        reader.Trim(ref this.deleteField);
        reader.Trim(ref this.anyField);
        reader.Trim<XmlAttribute>(ref this.anyAttrField);
    }
}

/// <summary>
/// The same element-only wildcard as ObjectExtension: all children land in Any, and attribute hooks
/// are not overridden.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class ObjectTreeExtension : XmlContract {
    private System.Xml.XmlElement[] anyField;

    [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
    public System.Xml.XmlElement[] Any {
        get { return this.anyField; }
        set { this.anyField = value; }
    }

    protected override string XmlTypeName => "ObjectTreeExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
    }
}
