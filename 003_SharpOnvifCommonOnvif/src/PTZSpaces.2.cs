namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Supported PTZ spaces
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class PTZSpaces : XmlContract
{

    private Space2DDescription[] absolutePanTiltPositionSpaceField;

    private Space1DDescription[] absoluteZoomPositionSpaceField;

    private Space2DDescription[] relativePanTiltTranslationSpaceField;

    private Space1DDescription[] relativeZoomTranslationSpaceField;

    private Space2DDescription[] continuousPanTiltVelocitySpaceField;

    private Space1DDescription[] continuousZoomVelocitySpaceField;

    private Space1DDescription[] panTiltSpeedSpaceField;

    private Space1DDescription[] zoomSpeedSpaceField;

    private PTZSpacesExtension extensionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// The Generic Pan/Tilt Position space is provided by every PTZ node, and does not
    /// relate to a specific physical space. 
    /// 
    /// The NominalRange denotes the maximum possible ranges of Pan and Tilt that is supported
    /// by the device. Depending on the supported absolute positioning operations, the
    /// actual range of position may be smaller than the NominalRange.
    /// </summary>
    [XmlElement("AbsolutePanTiltPositionSpace", Order=0)]
    public Space2DDescription[] AbsolutePanTiltPositionSpace
    {
        get
        {
            return this.absolutePanTiltPositionSpaceField;
        }
        set
        {
            this.absolutePanTiltPositionSpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Zoom Position space is provided by every PTZ node, and does not relate
    /// to a specific physical space. The NominalRange denotes the maximum possible zoom
    /// range that is supported by the device. Depending on the supported absolute positioning
    /// operations, the actual range of position may be smaller than the NominalRange.
    /// </summary>
    [XmlElement("AbsoluteZoomPositionSpace", Order=1)]
    public Space1DDescription[] AbsoluteZoomPositionSpace
    {
        get
        {
            return this.absoluteZoomPositionSpaceField;
        }
        set
        {
            this.absoluteZoomPositionSpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Pan/Tilt translation space is provided by every point-to-point PTZ
    /// node, and does not relate to a specific physical space. The range of the relative
    /// translation is -2N to 2N where N = abs(x1-x0) and the subspace is defined by X coordinates
    /// ranges from x0 to x1.
    /// </summary>
    [XmlElement("RelativePanTiltTranslationSpace", Order=2)]
    public Space2DDescription[] RelativePanTiltTranslationSpace
    {
        get
        {
            return this.relativePanTiltTranslationSpaceField;
        }
        set
        {
            this.relativePanTiltTranslationSpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Zoom Translation space is provided by every device, and does not relate
    /// to a specific physical space. The range of the relative translation is -2N to 2N
    /// where N = abs(x1-x0) and the subspace is defined by X coordinates ranges from x0
    /// to x1.
    /// </summary>
    [XmlElement("RelativeZoomTranslationSpace", Order=3)]
    public Space1DDescription[] RelativeZoomTranslationSpace
    {
        get
        {
            return this.relativeZoomTranslationSpaceField;
        }
        set
        {
            this.relativeZoomTranslationSpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Pan/Tilt velocity space is provided by every PTZ node that supports
    /// continuous Pan/Tilt movement, and does not relate to a specific physical space.
    /// The range of the Pan/Tilt Speed is -1 to 1 where the sign indicates the direction
    /// of the movement.
    /// </summary>
    [XmlElement("ContinuousPanTiltVelocitySpace", Order=4)]
    public Space2DDescription[] ContinuousPanTiltVelocitySpace
    {
        get
        {
            return this.continuousPanTiltVelocitySpaceField;
        }
        set
        {
            this.continuousPanTiltVelocitySpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Zoom Velocity space is provided by every PTZ node that supports continuous
    /// zoom movement, and does not relate to a specific physical space. The range of the
    /// Zoom Speed is -1 to 1 where the sign indicates the direction of the movement.
    /// </summary>
    [XmlElement("ContinuousZoomVelocitySpace", Order=5)]
    public Space1DDescription[] ContinuousZoomVelocitySpace
    {
        get
        {
            return this.continuousZoomVelocitySpaceField;
        }
        set
        {
            this.continuousZoomVelocitySpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Pan/Tilt speed space is provided by PTZ node is zero or more generic
    /// speed spaces for Pan/Tilt movements and does not relate to a specific physical space.
    /// The range of the Pan/Tilt Speed vector's norm is [0,1].
    /// 
    /// The speed spaces provides one dimensional speed for controlling Pan/Tilt speed in
    /// case the PTZ space dimensionality is not enough.
    /// </summary>
    [XmlElement("PanTiltSpeedSpace", Order=6)]
    public Space1DDescription[] PanTiltSpeedSpace
    {
        get
        {
            return this.panTiltSpeedSpaceField;
        }
        set
        {
            this.panTiltSpeedSpaceField = value;
        }
    }

    /// <summary>
    /// The Generic Zoom speed space is provided by PTZ node is zero or more generic speed
    /// spaces for zoom movements and does not relate to a specific physical space.
    /// 
    /// The range of the Zoom Speed's norm is [0,1] The speed spaces provides one dimensional
    /// speed for controlling Zoom speed in case the PTZ space dimensionality is not enough.
    /// </summary>
    [XmlElement("ZoomSpeedSpace", Order=7)]
    public Space1DDescription[] ZoomSpeedSpace
    {
        get
        {
            return this.zoomSpeedSpaceField;
        }
        set
        {
            this.zoomSpeedSpaceField = value;
        }
    }

    /// <summary>
    /// Extension point
    /// </summary>
    [XmlElement(Order=8)]
    public PTZSpacesExtension Extension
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
            return "PTZSpaces";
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
    /// Space arrays are written in fixed schema order, eight kinds then Extension, matching Order 0
    /// to 8. Changing the order of these blocks changes the element sequence on the wire.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Each space kind may appear any number of times; a null array skips that kind.
        if ((this.absolutePanTiltPositionSpaceField != null))
        {
            for (int i = 0; (i < this.absolutePanTiltPositionSpaceField.Length); i = (i + 1))
            {
                // Each entry is written under the shared element name with its type given
                // explicitly as Space2DDescription.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "AbsolutePanTiltPositionSpace", this.absolutePanTiltPositionSpaceField[i], "http://www.onvif.org/ver10/schema", "Space2DDescription");
            }
        }
        if ((this.absoluteZoomPositionSpaceField != null))
        {
            for (int i = 0; (i < this.absoluteZoomPositionSpaceField.Length); i = (i + 1))
            {
                // Zoom spaces use Space1DDescription, while pan/tilt spaces use
                // Space2DDescription; keep each element name paired with its type.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "AbsoluteZoomPositionSpace", this.absoluteZoomPositionSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
            }
        }
        if ((this.relativePanTiltTranslationSpaceField != null))
        {
            for (int i = 0; (i < this.relativePanTiltTranslationSpaceField.Length); i = (i + 1))
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "RelativePanTiltTranslationSpace", this.relativePanTiltTranslationSpaceField[i], "http://www.onvif.org/ver10/schema", "Space2DDescription");
            }
        }
        if ((this.relativeZoomTranslationSpaceField != null))
        {
            for (int i = 0; (i < this.relativeZoomTranslationSpaceField.Length); i = (i + 1))
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "RelativeZoomTranslationSpace", this.relativeZoomTranslationSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
            }
        }
        if ((this.continuousPanTiltVelocitySpaceField != null))
        {
            for (int i = 0; (i < this.continuousPanTiltVelocitySpaceField.Length); i = (i + 1))
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ContinuousPanTiltVelocitySpace", this.continuousPanTiltVelocitySpaceField[i], "http://www.onvif.org/ver10/schema", "Space2DDescription");
            }
        }
        if ((this.continuousZoomVelocitySpaceField != null))
        {
            for (int i = 0; (i < this.continuousZoomVelocitySpaceField.Length); i = (i + 1))
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ContinuousZoomVelocitySpace", this.continuousZoomVelocitySpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
            }
        }
        // PanTiltSpeedSpace is one-dimensional even though it controls pan/tilt, because it
        // carries a single speed value.
        if ((this.panTiltSpeedSpaceField != null))
        {
            for (int i = 0; (i < this.panTiltSpeedSpaceField.Length); i = (i + 1))
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTiltSpeedSpace", this.panTiltSpeedSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
            }
        }
        if ((this.zoomSpeedSpaceField != null))
        {
            for (int i = 0; (i < this.zoomSpeedSpaceField.Length); i = (i + 1))
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ZoomSpeedSpace", this.zoomSpeedSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZSpacesExtension");
    }

    /// <summary>
    /// All attributes are collected into AnyAttr and reported as handled.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Each recognised space element is read as a new description object and appended, so several
    /// spaces of the same kind build up in document order.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if ((reader.LocalName == "AbsolutePanTiltPositionSpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // Appending per element means a device listing two absolute pan/tilt spaces ends
                // up with a two-element array.
                reader.Append(ref this.absolutePanTiltPositionSpaceField, reader.ReadElementObject<Space2DDescription>(delegate()
                {
                    return new Space2DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "AbsoluteZoomPositionSpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref this.absoluteZoomPositionSpaceField, reader.ReadElementObject<Space1DDescription>(delegate()
                {
                    return new Space1DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "RelativePanTiltTranslationSpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref this.relativePanTiltTranslationSpaceField, reader.ReadElementObject<Space2DDescription>(delegate()
                {
                    return new Space2DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "RelativeZoomTranslationSpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref this.relativeZoomTranslationSpaceField, reader.ReadElementObject<Space1DDescription>(delegate()
                {
                    return new Space1DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "ContinuousPanTiltVelocitySpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref this.continuousPanTiltVelocitySpaceField, reader.ReadElementObject<Space2DDescription>(delegate()
                {
                    return new Space2DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "ContinuousZoomVelocitySpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref this.continuousZoomVelocitySpaceField, reader.ReadElementObject<Space1DDescription>(delegate()
                {
                    return new Space1DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "PanTiltSpeedSpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // Like ZoomSpeedSpace, this reads a Space1DDescription even though the name
                // mentions pan/tilt.
                reader.Append(ref this.panTiltSpeedSpaceField, reader.ReadElementObject<Space1DDescription>(delegate()
                {
                    return new Space1DDescription();
                }));
                return true;
            }
        }
        if ((reader.LocalName == "ZoomSpeedSpace"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref this.zoomSpeedSpaceField, reader.ReadElementObject<Space1DDescription>(delegate()
                {
                    return new Space1DDescription();
                }));
                return true;
            }
        }
        // Only one Extension is kept; if several appear, the last one read replaces the earlier
        // ones.
        if ((reader.LocalName == "Extension"))
        {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.extensionField = reader.ReadElementObject<PTZSpacesExtension>(delegate()
                {
                    return new PTZSpacesExtension();
                });
                return true;
            }
        }
        // A name not matched here is left for the base class to handle.
        return false;
    }

    /// <summary>
    /// Every repeated field that was grown by Append is trimmed after reading. A new repeated space
    /// field needs a matching Trim here.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.absolutePanTiltPositionSpaceField);
        reader.Trim(ref this.absoluteZoomPositionSpaceField);
        reader.Trim(ref this.relativePanTiltTranslationSpaceField);
        reader.Trim(ref this.relativeZoomTranslationSpaceField);
        reader.Trim(ref this.continuousPanTiltVelocitySpaceField);
        reader.Trim(ref this.continuousZoomVelocitySpaceField);
        reader.Trim(ref this.panTiltSpeedSpaceField);
        reader.Trim(ref this.zoomSpeedSpaceField);
        reader.Trim(ref this.anyAttrField);
    }
}
