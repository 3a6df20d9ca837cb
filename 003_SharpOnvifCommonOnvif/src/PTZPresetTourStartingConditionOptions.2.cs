/*
 * Holds the starting-condition options of a preset tour and moves them to and from XML in the
 * ONVIF schema namespace through the XmlContract hooks. The options are a recurring count range, a
 * recurring duration range, a list of directions and an extension. WriteXmlAttributes emits the
 * open attributes, and WriteXmlContent emits the child elements in their Order sequence. On
 * reading, attributes go to ReadXmlAttribute and child elements to ReadXmlElement, and repeated
 * items are gathered with reader.Append. EndXmlRead then passes the gathered arrays to
 * reader.Trim.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Describes the starting conditions that are available when creating or updating a preset tour.
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZPresetTourStartingConditionOptions : XmlContract
{

    private IntRange recurringTimeField;

    private DurationRange recurringDurationField;

    /// <summary>
    /// Filled one item per Direction element while reading, in document order.
    /// </summary>
    private PTZPresetTourDirection[] directionField;

    private PTZPresetTourStartingConditionOptionsExtension extensionField;

    /// <summary>
    /// Collects every attribute of the element, since ReadXmlAttribute accepts each one without
    /// checking its name.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// The number of times that the preset tour can run (is being used).
    /// </summary>
    [XmlElement(Order=0)]
    public IntRange RecurringTime
    {
        get
        {
            return this.recurringTimeField;
        }
        set
        {
            this.recurringTimeField = value;
        }
    }

    /// <summary>
    /// The amount of time that the preset tour will run while the operation is being
    /// used.
    /// </summary>
    [XmlElement(Order=1)]
    public DurationRange RecurringDuration
    {
        get
        {
            return this.recurringDurationField;
        }
        set
        {
            this.recurringDurationField = value;
        }
    }

    /// <summary>
    /// A preset tour direction Forward or Backward. Default directions for the preset
    /// tour scanning will be Forward.
    /// </summary>
    [XmlElement("Direction", Order=2)]
    public PTZPresetTourDirection[] Direction
    {
        get
        {
            return this.directionField;
        }
        set
        {
            this.directionField = value;
        }
    }

    /// <summary>
    /// Extension point
    /// </summary>
    [XmlElement(Order=3)]
    public PTZPresetTourStartingConditionOptionsExtension Extension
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
            return "PTZPresetTourStartingConditionOptions";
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

    /// <summary>
    /// Writes the children in the same sequence as the XmlElement Order values 0 to 3.
    /// RecurringTime and RecurringDuration are passed with their schema type names IntRange and
    /// DurationRange.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "RecurringTime", this.recurringTimeField, "http://www.onvif.org/ver10/schema", "IntRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "RecurringDuration", this.recurringDurationField, "http://www.onvif.org/ver10/schema", "DurationRange");
        // A null array writes no Direction element. Otherwise each entry becomes its own element,
        // so two entries give two sibling Direction elements in array order.
        if ((this.directionField != null))
        {
            for (int i = 0; (i < this.directionField.Length); i = (i + 1))
            {
                // Each enum value is written as text from EnumXml.ToXml, the counterpart of the
                // ParsePTZPresetTourDirection call used when reading.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Direction", EnumXml.ToXml(this.directionField[i]));
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingConditionOptionsExtension");
    }

    /// <summary>
    /// Takes every attribute into anyAttrField and returns true, so each attribute is claimed here.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Matches on both local name and namespace. A RecurringTime element in another namespace fails
    /// the inner test, passes through the remaining checks and ends at the final false.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if ((reader.LocalName == "RecurringTime"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // The delegate supplies a fresh IntRange for the reader to fill. A second
                // RecurringTime element would replace the first, because the field is assigned,
                // not appended.
                this.recurringTimeField = reader.ReadElementObject<IntRange>(delegate()
                {
                    return new IntRange();
                });
                return true;
            }
        }
        if ((reader.LocalName == "RecurringDuration"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.recurringDurationField = reader.ReadElementObject<DurationRange>(delegate()
                {
                    return new DurationRange();
                });
                return true;
            }
        }
        if ((reader.LocalName == "Direction"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // Each Direction element is parsed and handed to reader.Append with the field by
                // ref, so the helper can replace the array.
                reader.Append(ref this.directionField, EnumXml.ParsePTZPresetTourDirection(reader.ReadElementText()));
                return true;
            }
        }
        if ((reader.LocalName == "Extension"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.extensionField = reader.ReadElementObject<PTZPresetTourStartingConditionOptionsExtension>(delegate()
                {
                    return new PTZPresetTourStartingConditionOptionsExtension();
                });
                return true;
            }
        }
        // False reports that this element was not taken by this type.
        return false;
    }

    /// <summary>
    /// Trims the two arrays built up by Append. RecurringTime, RecurringDuration and Extension are
    /// single values and are not passed here.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.directionField);
        reader.Trim(ref this.anyAttrField);
    }
}
