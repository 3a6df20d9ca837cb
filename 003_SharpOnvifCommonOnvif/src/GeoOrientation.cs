/*
 * Maps an orientation, given as optional roll, pitch and yaw attributes, to and from XML in the
 * ONVIF schema namespace through the XmlContract overrides. Every angle is a float with a matching
 * Specified flag: a read sets value and flag together, and a write emits an angle only when its
 * flag is true. Attributes not recognised as angles go to AnyAttr, and every child element goes to
 * Any, so foreign content is kept across a read and a write. A lazily built static member table
 * exposes the same properties through typed accessors.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GeoOrientation : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// Starts as null and is handed by ref to reader.Append for each child element, so the array
    /// may be swapped on every read.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Roll angle, written only when rollFieldSpecified is true; a zero set with the flag true is
    /// still emitted.
    /// </summary>
    private float rollField;

    /// <summary>
    /// Becomes true when a roll attribute is read; setting roll through its property does not touch
    /// this flag, so rollSpecified must be set as well for output.
    /// </summary>
    private bool rollFieldSpecified;

    private float pitchField;

    /// <summary>
    /// Controls whether pitchField is written, exactly as rollFieldSpecified controls rollField.
    /// </summary>
    private bool pitchFieldSpecified;

    private float yawField;

    /// <summary>
    /// Controls whether yawField is written, in the same way.
    /// </summary>
    private bool yawFieldSpecified;

    /// <summary>
    /// Collects each attribute not accepted as an angle, including a namespaced attribute named
    /// roll, pitch or yaw.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float roll
    {
        get
        {
            return this.rollField;
        }
        set
        {
            this.rollField = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps the flag itself out of the XML; here it only gates the roll attribute in
    /// WriteXmlAttributes.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool rollSpecified
    {
        get
        {
            return this.rollFieldSpecified;
        }
        set
        {
            this.rollFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float pitch
    {
        get
        {
            return this.pitchField;
        }
        set
        {
            this.pitchField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool pitchSpecified
    {
        get
        {
            return this.pitchFieldSpecified;
        }
        set
        {
            this.pitchFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float yaw
    {
        get
        {
            return this.yawField;
        }
        set
        {
            this.yawField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool yawSpecified
    {
        get
        {
            return this.yawFieldSpecified;
        }
        set
        {
            this.yawFieldSpecified = value;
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

    protected override string XmlTypeName { get { return "GeoOrientation"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Emits roll, pitch and yaw in that order, each only if flagged, then the extras; with
    /// rollSpecified and yawSpecified true, roll and yaw are written and pitch is skipped.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        if (this.rollFieldSpecified)
        {
            writer.WriteAttributeString(null, "roll", writer.ToXml(rollField));
        }

        if (this.pitchFieldSpecified)
        {
            writer.WriteAttributeString(null, "pitch", writer.ToXml(pitchField));
        }

        if (this.yawFieldSpecified)
        {
            writer.WriteAttributeString(null, "yaw", writer.ToXml(yawField));
        }

        // Extra attributes are written even when no angle is flagged.
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // With no known child elements, the content consists solely of the preserved Any elements.
        writer.WriteAny(anyField);
    }

    /// <summary>
    /// Every path returns true, so no attribute is left unconsumed: it becomes an angle or joins
    /// AnyAttr.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "roll":
                // The attribute must have no namespace to count as roll; otherwise the break falls
                // through to the catch-all below.
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // All three angles parse with ToSingle because their fields are float.
                    this.rollField = reader.ToSingle(reader.AttributeValue);
                    this.rollFieldSpecified = true;
                    return true;
                }

                break;
            case "pitch":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.pitchField = reader.ToSingle(reader.AttributeValue);
                    this.pitchFieldSpecified = true;
                    return true;
                }

                break;
            case "yaw":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.yawField = reader.ToSingle(reader.AttributeValue);
                    this.yawFieldSpecified = true;
                    return true;
                }

                break;
        }

        // Reached for unrecognised local names and for recognised names that carry a namespace.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Since no child element maps to a property, each is appended unchanged to Any.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays are passed by ref once reading ends, so reader.Trim may replace them.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>
    /// One cached table for all instances, null until first requested.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // ??= returns the cached table once set; if threads race, BuildXmlMembers may run more
        // than once, but EnsureInitialized keeps one array, and every caller receives that array.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
    {
        // The new instance has all angle flags false and null extra arrays.
        return new GeoOrientation();
    }

    /// <summary>
    /// Entries mirror declaration order. Each lambda casts to GeoOrientation and throws
    /// InvalidCastException for any other object. The angle entries carry getters and setters for
    /// their Specified flags; Any and AnyAttr pass null for those but provide empty-array and
    /// sized-array factories.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        return new SharpOnvifCommon.Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((GeoOrientation)o).Any, (o, v) => ((GeoOrientation)o).Any = (global::System.Xml.XmlElement[])v, null, null, (System.Func<object>)(() => new global::System.Xml.XmlElement[] { }), null, (System.Func<int, Array>)(n => new global::System.Xml.XmlElement[n]), null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("roll", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "roll", null, 0, true, o => ((GeoOrientation)o).roll, (o, v) => ((GeoOrientation)o).roll = (float)v, o => ((GeoOrientation)o).rollSpecified, (o, v) => ((GeoOrientation)o).rollSpecified = (bool)v, (System.Func<object>)(() => default(float)), (System.Func<object>)(() => default(float)), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("pitch", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "pitch", null, 0, true, o => ((GeoOrientation)o).pitch, (o, v) => ((GeoOrientation)o).pitch = (float)v, o => ((GeoOrientation)o).pitchSpecified, (o, v) => ((GeoOrientation)o).pitchSpecified = (bool)v, (System.Func<object>)(() => default(float)), (System.Func<object>)(() => default(float)), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("yaw", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "yaw", null, 0, true, o => ((GeoOrientation)o).yaw, (o, v) => ((GeoOrientation)o).yaw = (float)v, o => ((GeoOrientation)o).yawSpecified, (o, v) => ((GeoOrientation)o).yawSpecified = (bool)v, (System.Func<object>)(() => default(float)), (System.Func<object>)(() => default(float)), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((GeoOrientation)o).AnyAttr, (o, v) => ((GeoOrientation)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, (System.Func<object>)(() => new global::System.Xml.XmlAttribute[] { }), null, (System.Func<int, Array>)(n => new global::System.Xml.XmlAttribute[n]), null, null, null),
        };
    }
}
