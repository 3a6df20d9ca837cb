/*
 * Maps an ONVIF ColorDescriptor to and from XML: a repeated list of ColorDescriptorColorCluster
 * elements, an untyped Extension, and catch-all arrays for foreign elements and attributes.
 * Reading collects each ColorCluster in document order and stores Extension as whatever
 * reader.ReadAnyTypeElement returns. Writing emits the clusters, then Extension, then Any,
 * matching the declared Order values.
 */
namespace SharpOnvifCommon.Onvif {
using System.Xml.Serialization;
using System;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ColorDescriptor : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Null until a cluster is read or set. While it is null, writing skips the loop and emits no
    /// ColorCluster element.
    /// </summary>
    private ColorDescriptorColorCluster[] colorClusterField;
    
    /// <summary>
    /// Typed as object, so it is read with ReadAnyTypeElement and written with WriteAnyTypeElement
    /// rather than through a concrete class.
    /// </summary>
    private object extensionField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("ColorCluster", Order=0)]
    public ColorDescriptorColorCluster[] ColorCluster {
        get {
            return this.colorClusterField;
        }
        set {
            this.colorClusterField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public object Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    protected override string XmlTypeName { get { return "ColorDescriptor"; } }

    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
        if ((this.colorClusterField != null)) {
            for (int i = 0; (i < this.colorClusterField.Length); i = (i + 1)) {
                // A null type name and namespace are passed, in line with
                // ColorDescriptorColorCluster having no XmlTypeAttribute or XmlTypeName override.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorCluster", this.colorClusterField[i], null, null);
            }
        }
        writer.WriteAnyTypeElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
        switch (reader.LocalName) {
            case "ColorCluster":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Each cluster is passed to Append rather than assigned, so repeated
                    // ColorCluster children accumulate instead of replacing one another.
                    reader.Append(ref this.colorClusterField, reader.ReadElementObject(delegate { return new ColorDescriptorColorCluster(); }));
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.extensionField = reader.ReadAnyTypeElement();
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// The cluster array is trimmed along with the two catch-all arrays, because all three are
    /// filled through Append.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Trim(ref this.colorClusterField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
}
