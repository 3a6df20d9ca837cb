/*
 * Serializes an ONVIF scene object on top of ObjectId. It adds Appearance, Behaviour and Extension
 * children, the Parent and ParentUUID attributes, and open-ended extra elements and attributes.
 * Writes put the base output first, then this type's attributes or elements in Order sequence, and
 * end with the captured extras. Reads try this type's known names, then the base, then store the
 * item in the extras arrays, so every attribute and element is claimed. XmlInclude names
 * ObjectState as a derived type for XmlSerializer.
 */
using SharpOnvifCommon.Xml;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectState))]
public class OnvifObject : ObjectId
{
    
    private Appearance appearanceField;
    
    /// <summary>
    /// Typed Behaviour1, yet WriteXmlContent writes it with the XML type name Behaviour.
    /// </summary>
    private Behaviour1 behaviourField;
    
    private ObjectExtension extensionField;
    
    /// <summary>
    /// Filled by ReadXmlElement with elements that neither this class nor ObjectId recognises.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Kept as text even though the DataType is integer. ReadXmlAttribute stores the raw attribute
    /// value without parsing it.
    /// </summary>
    private string parentField;
    
    private string parentUUIDField;

    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public Appearance Appearance
    {
        get
        {
            return this.appearanceField;
        }
        set
        {
            this.appearanceField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Behaviour1 Behaviour
    {
        get
        {
            return this.behaviourField;
        }
        set
        {
            this.behaviourField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ObjectExtension Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string Parent
    {
        get
        {
            return this.parentField;
        }
        set
        {
            this.parentField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ParentUUID
    {
        get
        {
            return this.parentUUIDField;
        }
        set
        {
            this.parentUUIDField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    /// <summary>
    /// The XML type name is Object, not the class name.
    /// </summary>
    protected override string XmlTypeName => "Object";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Write order is base attributes, Parent, ParentUUID, then extras, so captured attributes come
    /// out last.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        base.WriteXmlAttributes(writer);
        writer.WriteAttributeString(null, "Parent", this.parentField);
        writer.WriteAttributeString(null, "ParentUUID", this.parentUUIDField);
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        base.WriteXmlContent(writer);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Appearance", this.appearanceField, "http://www.onvif.org/ver10/schema", "Appearance");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Behaviour", this.behaviourField, "http://www.onvif.org/ver10/schema", "Behaviour");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ObjectExtension");
        // Unknown elements captured on read are written after Extension, which matches the Order=3
        // slot of Any.
        writer.WriteAny(this.anyField);
    }

    /// <summary>
    /// Parent and ParentUUID are matched before the base class sees the attribute, and only when
    /// they have no namespace. A namespaced Parent falls through to the base and then to
    /// anyAttrField.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Parent":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.parentField = reader.AttributeValue;
                    return true;
                }
                break;
            case "ParentUUID":
                if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    this.parentUUIDField = reader.AttributeValue;
                    return true;
                }
                break;
        }
        
        if (base.ReadXmlAttribute(reader)) return true;

        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Always returns true. After the known names and the base are tried, leftovers go to anyField,
    /// so an element such as Appearance in a foreign namespace ends up in Any rather than being
    /// rejected.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Appearance":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.appearanceField = reader.ReadElementObject(() => new Appearance());
                    return true;
                }
                break;
            case "Behaviour":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.behaviourField = reader.ReadElementObject(() => new Behaviour1());
                    return true;
                }
                break;
            case "Extension":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.extensionField = reader.ReadElementObject(() => new ObjectExtension());
                    return true;
                }
                break;
        }

        if (base.ReadXmlElement(reader)) return true;

        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Base cleanup runs before Trim is called on both extras arrays.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        base.EndXmlRead(reader);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }
}
