/*
 * Maps the OSD position element to and from XML. It holds a position kind as plain text, an
 * optional Vector coordinate and an extension block. Writing emits the three children in their
 * Order sequence, preceded by the captured extra attributes. Reading collects every attribute into
 * AnyAttr and accepts each tt-namespace child by local name.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class OSDPosConfiguration : SharpOnvifCommon.Xml.XmlContract
{
    /// <summary>
    /// Kept as an unparsed string: whatever text arrives is stored and written back unchanged.
    /// </summary>
    private string typeField;
    /// <summary>
    /// Read as a nested Vector object created by the factory passed to ReadElementObject.
    /// </summary>
    private Vector posField;
    private OSDPosConfigurationExtension extensionField;
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Vector Pos
    {
        get
        {
            return this.posField;
        }
        set
        {
            this.posField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public OSDPosConfigurationExtension Extension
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
    /// Gets the name of the XML type.
    /// </summary>
    protected override string XmlTypeName
    {
        get { return "OSDPosConfiguration"; }
    }

    /// <summary>
    /// Gets the namespace of the XML type.
    /// </summary>
    protected override string XmlTypeNamespace
    {
        get { return Namespaces.tt; }
    }
    
    /// <summary>
    /// Writes the XML encoded attributes.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes the XML encoded element.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Written in the same order as the Order values 0, 1 and 2 on Type, Pos and Extension.
        writer.WriteElementString(Namespaces.tt, "Type", this.typeField);
        // Element name Pos differs from its XML type name Vector, so both are supplied.
        writer.WriteElement(Namespaces.tt, "Pos", this.posField, Namespaces.tt, "Vector");
        writer.WriteElement(Namespaces.tt, "Extension", this.extensionField, Namespaces.tt, "OSDPosConfigurationExtension");
    }

    /// <summary>
    /// Reads an XML attribute.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute goes to AnyAttr, and the method returns true for every one.
        reader.Append<System.Xml.XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Sets the value of a child element.
    /// </summary>
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch(reader.LocalName)
        {
            case "Type":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    // Single-valued: a repeated Type element overwrites the earlier text, so the
                    // last one wins.
                    this.typeField = reader.ReadElementText();
                    return true;
                }
                break;
            }
    
            case "Pos":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    // A repeated Pos element replaces the previously read Vector.
                    this.posField = reader.ReadElementObject<Vector>(()=>new Vector());
                    return true;
                }
                break;
            }
    
            case "Extension":
            {
                if (reader.NamespaceUri == Namespaces.tt)
                {
                    this.extensionField = reader.ReadElementObject<OSDPosConfigurationExtension>(()=>new OSDPosConfigurationExtension());
                    return true;
                }
                break;
            }
        }

        // Returned for unknown names and for known names outside the tt namespace.
        return false;
    }
    
    /// <summary>
    /// Called when all of the child elements that have defined have been read.
    /// </summary>
    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // anyAttrField is the only array field built through Append here, so it is the only one
        // passed to Trim.
        reader.Trim(ref this.anyAttrField);
    }
}
