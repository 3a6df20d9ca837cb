/*
 * Carries a face pose estimate for the ONVIF humanface analytics namespace: a PoseAngles
 * orientation and its Uncertainty, both GeoOrientation objects, plus extra elements and
 * attributes. Writing emits attributes from AnyAttr, then the two orientations and the extra
 * elements. Reading fills the two objects, sends everything else to the Any arrays through
 * reader.Append, and EndXmlRead passes those arrays to Trim.
 */
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
public class PoseAngle : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// This field and uncertaintyField share the same type. Their elements sit in the humanface
    /// namespace, while their XML type comes from the ver10 schema namespace.
    /// </summary>
    private GeoOrientation poseAnglesField;

    private GeoOrientation uncertaintyField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public GeoOrientation PoseAngles
    {
        get
        {
            return this.poseAnglesField;
        }
        set
        {
            this.poseAnglesField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public GeoOrientation Uncertainty
    {
        get
        {
            return this.uncertaintyField;
        }
        set
        {
            this.uncertaintyField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

    protected override string XmlTypeName => "PoseAngle";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanface";

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The element namespace is humanface, but the type name passed is GeoOrientation in the
        // ver10 schema namespace. Each of the two calls carries both namespaces, so both must be
        // kept when editing either call.
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "PoseAngles", poseAnglesField, "http://www.onvif.org/ver10/schema", "GeoOrientation");
        writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Uncertainty", uncertaintyField, "http://www.onvif.org/ver10/schema", "GeoOrientation");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // A PoseAngles or Uncertainty element from a namespace other than humanface is not
        // rejected. It is stored in Any with the other unknown elements.
        switch (reader.LocalName)
        {
            case "PoseAngles":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                {
                    poseAnglesField = reader.ReadElementObject(() => new GeoOrientation());
                    return true;
                }
                break;
            case "Uncertainty":
                if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                {
                    uncertaintyField = reader.ReadElementObject(() => new GeoOrientation());
                    return true;
                }
                break;
        }
        // Because this line is reached for every unmatched child, the method returns true on every
        // path.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both extension arrays built by Append during reading are passed to Trim here.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }
}
