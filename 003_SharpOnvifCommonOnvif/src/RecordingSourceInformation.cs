/*
 * Holds six string values that describe a recording source, an identifier, name, location,
 * description, address and video source token, and converts them to and from XML in the ONVIF
 * schema namespace. Writing emits extra attributes, then the six known elements in Order sequence,
 * then any retained extra elements. Reading matches the six names only in the ONVIF namespace and
 * appends every other child element to Any, so ReadXmlElement never rejects a child. Arrays built
 * during reading are passed to Trim in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using SharpOnvifCommon.Xml;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingSourceInformation : XmlContract {
    
    private string sourceIdField;
    
    private string nameField;
    
    private string locationField;
    
    private string descriptionField;
    
    private string addressField;
    
    private string videoSourceTokenField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    /// <summary>
    /// The anyURI data type is XmlSerializer metadata. ReadXmlElement stores the element text as
    /// is, without parsing it as a URI.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
    public string SourceId {
        get {
            return this.sourceIdField;
        }
        set {
            this.sourceIdField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Location {
        get {
            return this.locationField;
        }
        set {
            this.locationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4, DataType="anyURI")]
    public string Address {
        get {
            return this.addressField;
        }
        set {
            this.addressField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public string VideoSourceToken {
        get {
            return this.videoSourceTokenField;
        }
        set {
            this.videoSourceTokenField = value;
        }
    }
    
    /// <summary>
    /// This attribute names no namespace, and the custom reader puts every unmatched child here
    /// regardless of its namespace.
    /// </summary>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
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

    protected override string XmlTypeName => "RecordingSourceInformation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // All six strings are passed to WriteElementString unconditionally, in Order sequence 0 to
        // 5. Reordering these lines changes the output element order.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SourceId", this.sourceIdField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Location", this.locationField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Description", this.descriptionField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Address", this.addressField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoSourceToken", this.videoSourceTokenField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Every attribute is accepted and appended, so this always returns true.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // An Address element in a namespace other than the ONVIF schema, for example, misses its
        // case, breaks out and is appended to Any rather than setting addressField.
        switch (reader.LocalName) {
            case "SourceId":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.sourceIdField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Name":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.nameField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Location":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.locationField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Description":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.descriptionField = reader.ReadElementText();
                    return true;
                }
                break;
            case "Address":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.addressField = reader.ReadElementText();
                    return true;
                }
                break;
            case "VideoSourceToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.videoSourceTokenField = reader.ReadElementText();
                    return true;
                }
                break;
        }
        // Reached for unknown names and namespace mismatches alike, so every child element is
        // consumed and the method always returns true.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Trims the element and attribute arrays that Append grew one item at a time.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
