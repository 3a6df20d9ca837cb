/*
 * Maps a geographic position to and from XML in the ONVIF schema namespace through the IXmlWriter
 * and IXmlReader overrides of XmlContract. The position is three optional coordinate attributes
 * plus arbitrary extra elements and attributes. Each coordinate pairs a value field with a
 * Specified flag: reading sets both, and writing emits a coordinate only when its flag is true.
 * Any attribute not matched as a coordinate is kept in AnyAttr, and every child element is kept in
 * Any, so unknown content survives a read followed by a write. A static member table, built once,
 * describes the same properties through typed accessors for table-driven code.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GeoLocation : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// Starts as null; ReadXmlElement passes it by ref to reader.Append, so the array instance can
    /// be replaced on each element read.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Longitude value, which reaches XML only when lonFieldSpecified is true, so a value set
    /// without the flag is never written.
    /// </summary>
    private double lonField;

    /// <summary>
    /// Set to true when a lon attribute is read; assigning lon through its property leaves this
    /// flag unchanged, so callers must also set lonSpecified for the value to be written.
    /// </summary>
    private bool lonFieldSpecified;

    private double latField;

    /// <summary>
    /// Works with latField the same way lonFieldSpecified works with lonField.
    /// </summary>
    private bool latFieldSpecified;

    /// <summary>
    /// Elevation is a float, unlike the double longitude and latitude, so it is parsed with
    /// ToSingle and written from a float.
    /// </summary>
    private float elevationField;

    private bool elevationFieldSpecified;

    /// <summary>
    /// Holds every attribute not taken as lon, lat or elevation, including a namespaced attribute
    /// whose local name is one of those three.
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
    public double lon
    {
        get
        {
            return this.lonField;
        }
        set
        {
            this.lonField = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps this flag out of the XML itself; its only effect here is deciding in
    /// WriteXmlAttributes whether lon is emitted.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool lonSpecified
    {
        get
        {
            return this.lonFieldSpecified;
        }
        set
        {
            this.lonFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double lat
    {
        get
        {
            return this.latField;
        }
        set
        {
            this.latField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool latSpecified
    {
        get
        {
            return this.latFieldSpecified;
        }
        set
        {
            this.latFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float elevation
    {
        get
        {
            return this.elevationField;
        }
        set
        {
            this.elevationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool elevationSpecified
    {
        get
        {
            return this.elevationFieldSpecified;
        }
        set
        {
            this.elevationFieldSpecified = value;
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

    protected override string XmlTypeName { get { return "GeoLocation"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Writes lon, lat and elevation in that order, each only if its flag is set, then the extra
    /// attributes; for example, with only latSpecified true and lat at 48.1, the single attribute
    /// lat is written.
    /// </summary>
    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        if (this.lonFieldSpecified)
        {
            writer.WriteAttributeString(null, "lon", writer.ToXml(lonField));
        }

        if (this.latFieldSpecified)
        {
            writer.WriteAttributeString(null, "lat", writer.ToXml(latField));
        }

        if (this.elevationFieldSpecified)
        {
            writer.WriteAttributeString(null, "elevation", writer.ToXml(elevationField));
        }

        // Extra attributes follow the known ones whether or not any coordinate was written.
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // The type declares no known child elements, so its content is only the preserved Any
        // elements.
        writer.WriteAny(anyField);
    }

    /// <summary>
    /// Returns true on every path, so each attribute offered is consumed, either into a coordinate
    /// or into AnyAttr.
    /// </summary>
    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "lon":
                // Only an attribute with no namespace counts as lon; a prefixed one with the same
                // local name skips this branch, breaks out of the switch and is stored in AnyAttr.
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.lonField = reader.ToDouble(reader.AttributeValue);
                    this.lonFieldSpecified = true;
                    return true;
                }

                break;
            case "lat":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.latField = reader.ToDouble(reader.AttributeValue);
                    this.latFieldSpecified = true;
                    return true;
                }

                break;
            case "elevation":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    // Parsed at single precision to match the float field.
                    this.elevationField = reader.ToSingle(reader.AttributeValue);
                    this.elevationFieldSpecified = true;
                    return true;
                }

                break;
        }

        // Reached for unknown local names and for known names that carry a namespace.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // No child element maps to a property, so each one is appended unchanged to Any.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays are passed by ref after reading, so reader.Trim may replace them.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>
    /// Cached table shared by all instances; it stays null until GetXmlMembers first runs.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // Once the table is set, ??= skips the call; under a race, EnsureInitialized may run
        // BuildXmlMembers more than once but stores a single array, which every caller then gets.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
    {
        // A fresh instance has every coordinate flag false and both extra arrays null.
        return new GeoLocation();
    }

    /// <summary>
    /// Entries follow declaration order. Their lambdas cast to GeoLocation, so they throw
    /// InvalidCastException for any other object. Only the three coordinate entries get accessors
    /// for their Specified flags; the Any and AnyAttr entries pass null there and instead supply
    /// empty-array and sized-array factories.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        return new SharpOnvifCommon.Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((GeoLocation)o).Any, (o, v) => ((GeoLocation)o).Any = (global::System.Xml.XmlElement[])v, null, null, (System.Func<object>)(() => new global::System.Xml.XmlElement[] { }), null, (System.Func<int, Array>)(n => new global::System.Xml.XmlElement[n]), null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("lon", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(double), typeof(double), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "lon", null, 0, true, o => ((GeoLocation)o).lon, (o, v) => ((GeoLocation)o).lon = (double)v, o => ((GeoLocation)o).lonSpecified, (o, v) => ((GeoLocation)o).lonSpecified = (bool)v, (System.Func<object>)(() => default(double)), (System.Func<object>)(() => default(double)), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("lat", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(double), typeof(double), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "lat", null, 0, true, o => ((GeoLocation)o).lat, (o, v) => ((GeoLocation)o).lat = (double)v, o => ((GeoLocation)o).latSpecified, (o, v) => ((GeoLocation)o).latSpecified = (bool)v, (System.Func<object>)(() => default(double)), (System.Func<object>)(() => default(double)), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("elevation", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "elevation", null, 0, true, o => ((GeoLocation)o).elevation, (o, v) => ((GeoLocation)o).elevation = (float)v, o => ((GeoLocation)o).elevationSpecified, (o, v) => ((GeoLocation)o).elevationSpecified = (bool)v, (System.Func<object>)(() => default(float)), (System.Func<object>)(() => default(float)), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((GeoLocation)o).AnyAttr, (o, v) => ((GeoLocation)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, (System.Func<object>)(() => new global::System.Xml.XmlAttribute[] { }), null, (System.Func<int, Array>)(n => new global::System.Xml.XmlAttribute[n]), null, null, null),
        };
    }
}
