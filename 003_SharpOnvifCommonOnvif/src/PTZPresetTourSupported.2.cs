/*
 * Describes which preset tour operations a device supports and converts that description to and
 * from XML in the ONVIF schema namespace. It holds the maximum number of tours, a list of
 * operations and an extension. The count is written through writer.ToXml and read through
 * reader.ToInt32. Each operation is an enum value carried as text through EnumXml, one element per
 * value. Repeated items are gathered with reader.Append and passed to reader.Trim in EndXmlRead,
 * and all attributes land in anyAttrField.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Contains supported preset tour operations.
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourSupported : XmlContract
{

    /// <summary>
    /// A plain int, so it is 0 until set or read. No range check is made when writing or reading
    /// it.
    /// </summary>
    private int maximumNumberOfPresetToursField;

    /// <summary>
    /// One entry per PTZPresetTourOperation element, kept in document order.
    /// </summary>
    private PTZPresetTourOperation[] pTZPresetTourOperationField;

    private PTZPresetTourSupportedExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Specifies the number of preset tours that a device can support.
    /// </summary>
    [XmlElement(Order=0)]
    public int MaximumNumberOfPresetTours
    {
        get
        {
            return this.maximumNumberOfPresetToursField;
        }
        set
        {
            this.maximumNumberOfPresetToursField = value;
        }
    }

    /// <summary>
    /// Indicates the operation which may be supported for preset tours. The operations
    /// may be Start, Stop, Pause, Extended operation. The extended operation is listed
    /// in PTZPresetTourOperationExtension.  
    /// </summary>
    [XmlElement("PTZPresetTourOperation", Order=1)]
    public PTZPresetTourOperation[] PTZPresetTourOperation
    {
        get
        {
            return this.pTZPresetTourOperationField;
        }
        set
        {
            this.pTZPresetTourOperationField = value;
        }
    }

    /// <summary>
    /// Extension point
    /// </summary>
    [XmlElement(Order=2)]
    public PTZPresetTourSupportedExtension Extension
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

    /// <summary>
    /// Extension point
    /// </summary>
    [XmlAnyAttribute()]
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

    protected override string XmlTypeName
    {
        get
        {
            return "PTZPresetTourSupported";
        }
    }

    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Written on every call, even when the value is 0, because an int has no null state. A
        // count of 4 emits one MaximumNumberOfPresetTours element whose text comes from
        // writer.ToXml.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumNumberOfPresetTours", writer.ToXml(this.maximumNumberOfPresetToursField));
        // A null array writes no operation elements. Three entries write three sibling elements in
        // array order.
        if ((this.pTZPresetTourOperationField != null))
        {
            for (int i = 0; (i < this.pTZPresetTourOperationField.Length); i = (i + 1))
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PTZPresetTourOperation", EnumXml.ToXml(this.pTZPresetTourOperationField[i]));
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSupportedExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if ((reader.LocalName == "MaximumNumberOfPresetTours"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // No check is made here, so what happens with text that is not an integer depends
                // on reader.ToInt32.
                this.maximumNumberOfPresetToursField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
        }
        if ((reader.LocalName == "PTZPresetTourOperation"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // Each operation element is parsed by EnumXml.ParsePTZPresetTourOperation and
                // appended, so repeated elements build up the array.
                reader.Append(ref this.pTZPresetTourOperationField, EnumXml.ParsePTZPresetTourOperation(reader.ReadElementText()));
                return true;
            }
        }
        if ((reader.LocalName == "Extension"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.extensionField = reader.ReadElementObject<PTZPresetTourSupportedExtension>(delegate()
                {
                    return new PTZPresetTourSupportedExtension();
                });
                return true;
            }
        }
        // Elements matching none of the three names in this namespace are not taken by this type.
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // The operation and attribute arrays built up by Append are trimmed. The count and
        // Extension are single values.
        reader.Trim(ref this.pTZPresetTourOperationField);
        reader.Trim(ref this.anyAttrField);
    }
}
