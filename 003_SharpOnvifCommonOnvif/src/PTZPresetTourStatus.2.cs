/*
 * Holds a preset tour's status and converts it to and from XML in the ONVIF schema namespace. The
 * status is made of the tour state, the current tour spot and an extension. The state is an enum
 * carried as text through EnumXml. CurrentTourSpot and Extension are nested XmlContract objects,
 * read through reader.ReadElementObject with a factory delegate. Open attributes are gathered in
 * anyAttrField and trimmed in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Describes the status of a preset tour.
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public partial class PTZPresetTourStatus : XmlContract
{

    /// <summary>
    /// An enum field, so it always holds a value; if no State element is read, it keeps the enum's
    /// default.
    /// </summary>
    private PTZPresetTourState stateField;

    private PTZPresetTourSpot currentTourSpotField;

    private PTZPresetTourStatusExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// The value may be Idle, Touring, or Paused.
    /// </summary>
    [XmlElement(Order=0)]
    public PTZPresetTourState State
    {
        get
        {
            return this.stateField;
        }
        set
        {
            this.stateField = value;
        }
    }

    /// <summary>
    /// The value is applicable only when the State element contains Touring or Paused,
    /// and indicates the current tour spot.
    /// </summary>
    [XmlElement(Order=1)]
    public PTZPresetTourSpot CurrentTourSpot
    {
        get
        {
            return this.currentTourSpotField;
        }
        set
        {
            this.currentTourSpotField = value;
        }
    }

    /// <summary>
    /// Extension point
    /// </summary>
    [XmlElement(Order=2)]
    public PTZPresetTourStatusExtension Extension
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
            return "PTZPresetTourStatus";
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
        // State is written with no null check because an enum field cannot be null. An object
        // whose State was never set still emits a State element holding the default value's text.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", EnumXml.ToXml(this.stateField));
        writer.WriteElement("http://www.onvif.org/ver10/schema", "CurrentTourSpot", this.currentTourSpotField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSpot");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStatusExtension");
    }

    /// <summary>
    /// Every attribute is appended to anyAttrField and claimed by returning true.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Name and namespace must both match. Otherwise the checks fall through to false.
        if ((reader.LocalName == "State"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.stateField = EnumXml.ParsePTZPresetTourState(reader.ReadElementText());
                return true;
            }
        }
        if ((reader.LocalName == "CurrentTourSpot"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // The delegate gives the reader a new PTZPresetTourSpot to fill. A repeated
                // CurrentTourSpot element overwrites the earlier one, since the field is assigned.
                this.currentTourSpotField = reader.ReadElementObject<PTZPresetTourSpot>(delegate()
                {
                    return new PTZPresetTourSpot();
                });
                return true;
            }
        }
        if ((reader.LocalName == "Extension"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.extensionField = reader.ReadElementObject<PTZPresetTourStatusExtension>(delegate()
                {
                    return new PTZPresetTourStatusExtension();
                });
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only anyAttrField is trimmed, because every child element of this type is stored as a single
    /// value.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }
}
