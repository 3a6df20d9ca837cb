/*
 * Maps the ONVIF schema Exposure element (a mode, a priority, a window rectangle and nine float
 * limits and values) to and from XML through the XmlContract base type. WriteXmlContent emits the
 * twelve child elements in one fixed sequence. ReadXmlElement is handed one child element at a
 * time and claims it only when both its local name and its namespace match. BuildXmlMembers
 * describes the same twelve members as metadata with accessors, value lambdas and positions 0 to
 * 11, and GetXmlMembers caches that array in a static field shared by every instance. The element
 * positions agree across the attributes, the writer and the metadata, so adding or moving a member
 * means editing all three together.
 */
using System;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
/// <summary>
/// The namespace here is repeated as a literal in every write call, every read check and every
/// metadata entry, so changing it means changing each of those strings as well.
/// </summary>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Exposure : XmlContract
{
    
    /// <summary>
    /// A new instance holds default(ExposureMode) here until Mode is set or a Mode element is read.
    /// </summary>
    private ExposureMode modeField;
    
    private ExposurePriority priorityField;
    
    /// <summary>
    /// Being a reference field, it stays null on a new instance until Window is set or a Window
    /// element is read.
    /// </summary>
    private Rectangle windowField;
    
    /// <summary>
    /// The nine float fields start at 0 and are stored exactly as given: no setter or read step
    /// compares a minimum with its maximum or checks that the current value lies between them.
    /// </summary>
    private float minExposureTimeField;
    
    private float maxExposureTimeField;
    
    private float minGainField;
    
    private float maxGainField;
    
    private float minIrisField;
    
    private float maxIrisField;
    
    private float exposureTimeField;
    
    private float gainField;

    private float irisField;

    /// <summary>
    /// Static cache of the member metadata, null until the first GetXmlMembers call fills it, then
    /// shared by all Exposure instances.
    /// </summary>
    private static XmlMember[] s_xmlMembers;

    /// <summary>
    /// The Order values 0 through 11 on these attributes follow the same sequence as
    /// WriteXmlContent and the position argument in BuildXmlMembers.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ExposureMode Mode
    {
        get
        {
            return this.modeField;
        }
        set
        {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ExposurePriority Priority
    {
        get
        {
            return this.priorityField;
        }
        set
        {
            this.priorityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public Rectangle Window
    {
        get
        {
            return this.windowField;
        }
        set
        {
            this.windowField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public float MinExposureTime
    {
        get
        {
            return this.minExposureTimeField;
        }
        set
        {
            this.minExposureTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public float MaxExposureTime
    {
        get
        {
            return this.maxExposureTimeField;
        }
        set
        {
            this.maxExposureTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public float MinGain
    {
        get
        {
            return this.minGainField;
        }
        set
        {
            this.minGainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public float MaxGain
    {
        get
        {
            return this.maxGainField;
        }
        set
        {
            this.maxGainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public float MinIris
    {
        get
        {
            return this.minIrisField;
        }
        set
        {
            this.minIrisField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public float MaxIris
    {
        get
        {
            return this.maxIrisField;
        }
        set
        {
            this.maxIrisField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public float ExposureTime
    {
        get
        {
            return this.exposureTimeField;
        }
        set
        {
            this.exposureTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public float Gain
    {
        get
        {
            return this.gainField;
        }
        set
        {
            this.gainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public float Iris
    {
        get
        {
            return this.irisField;
        }
        set
        {
            this.irisField = value;
        }
    }
    /// <summary>
    /// These override the base class's type name and namespace with the schema's Exposure type.
    /// </summary>
    protected override string XmlTypeName { get { return "Exposure"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
    /// <summary>
    /// Every member is written unconditionally, with no skipping of default or zero values, so the
    /// output always carries all twelve elements in schema order.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Enums become text through EnumXml.ToXml, the counterpart of the EnumXml parse calls used
        // when reading.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", EnumXml.ToXml(priorityField));
        // The Rectangle is written as a nested element; the last two arguments give its schema
        // type namespace and type name.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Window", windowField, "http://www.onvif.org/ver10/schema", "Rectangle");
        // Floats are formatted by the writer's own ToXml, which ReadXmlElement mirrors with
        // reader.ToSingle.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MinExposureTime", writer.ToXml(minExposureTimeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxExposureTime", writer.ToXml(maxExposureTimeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MinGain", writer.ToXml(minGainField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxGain", writer.ToXml(maxGainField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MinIris", writer.ToXml(minIrisField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxIris", writer.ToXml(maxIrisField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "ExposureTime", writer.ToXml(exposureTimeField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Gain", writer.ToXml(gainField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Iris", writer.ToXml(irisField));
    }
    /// <summary>
    /// Returns true after reading one child element into its matching field. It returns false for
    /// an unknown name, or for a known name in another namespace, without reading it. Elements may
    /// arrive in any order, and a repeated element simply overwrites the value stored from the
    /// earlier one.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Dispatch is on the local name first, and each case then checks the namespace, so every
        // break path ends at the false return below.
        switch (reader.LocalName)
        {
            case "Mode":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // The text is converted by the EnumXml parser specific to this enum type.
                    modeField = EnumXml.ParseExposureMode(reader.ReadElementText());
                    return true;
                }
                break;
            case "Priority":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    priorityField = EnumXml.ParseExposurePriority(reader.ReadElementText());
                    return true;
                }
                break;
            case "Window":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // The factory lambda supplies a fresh Rectangle for the reader to fill from
                    // the nested element, replacing any earlier Window object rather than updating
                    // it.
                    windowField = reader.ReadElementObject(() => new Rectangle());
                    return true;
                }
                break;
            case "MinExposureTime":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    // ToSingle turns the element text into a float using the reader's own
                    // conversion rules.
                    minExposureTimeField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "MaxExposureTime":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    maxExposureTimeField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "MinGain":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    minGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "MaxGain":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    maxGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "MinIris":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    minIrisField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "MaxIris":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    maxIrisField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "ExposureTime":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    exposureTimeField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "Gain":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    gainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
            case "Iris":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    irisField = reader.ToSingle(reader.ReadElementText());
                    return true;
                }
                break;
        }
        // Reached for any unmatched local name and for a matched name whose namespace differs; in
        // both cases no field changes.
        return false;
    }
    /// <summary>
    /// Returns the same array on every call once it is built. If threads race on the first call,
    /// LazyInitializer.EnsureInitialized may run BuildXmlMembers more than once, but only one
    /// result is stored in s_xmlMembers and handed back to all callers.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Instance access to the static list, so every Exposure object reports the identical metadata.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    /// <summary>
    /// Gives the base class a blank Exposure whose fields hold their C# defaults, not the values
    /// produced by the metadata lambdas.
    /// </summary>
    public override XmlContract CreateXmlInstance()
    {
        return new Exposure();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        // One entry per member in schema order, with the position argument running from 0 to 11.
        // Each entry pairs a getter and a setter lambda that cast the target to Exposure, so
        // passing any other object type throws InvalidCastException. Each entry also carries two
        // value lambdas: AUTO for Mode, LowNoise for Priority, a new Rectangle for Window and 0
        // for every float. The two enum entries also supply their full value list from EnumXml.
        // Window is marked as a Contract value and the floats as Primitive.
        return new XmlMember[]
        {
            new XmlMember(nameof(Mode), XmlMemberKind.Element, typeof(ExposureMode), typeof(ExposureMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false, o => ((Exposure)o).Mode, (o, v) => ((Exposure)o).Mode = (ExposureMode)v, null, null, () => ExposureMode.AUTO, () => ExposureMode.AUTO, null, () => EnumXml.ValuesOfExposureMode(), null, null),
            new XmlMember(nameof(Priority), XmlMemberKind.Element, typeof(ExposurePriority), typeof(ExposurePriority), XmlValueKind.Enum, false, "Priority", "http://www.onvif.org/ver10/schema", 1, false, o => ((Exposure)o).Priority, (o, v) => ((Exposure)o).Priority = (ExposurePriority)v, null, null, () => ExposurePriority.LowNoise, () => ExposurePriority.LowNoise, null, () => EnumXml.ValuesOfExposurePriority(), null, null),
            new XmlMember(nameof(Window), XmlMemberKind.Element, typeof(Rectangle), typeof(Rectangle), XmlValueKind.Contract, false, "Window", "http://www.onvif.org/ver10/schema", 2, false, o => ((Exposure)o).Window, (o, v) => ((Exposure)o).Window = (Rectangle)v, null, null, () => new Rectangle(), () => new Rectangle(), null, null, null, null),
            new XmlMember(nameof(MinExposureTime), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MinExposureTime", "http://www.onvif.org/ver10/schema", 3, false, o => ((Exposure)o).MinExposureTime, (o, v) => ((Exposure)o).MinExposureTime = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(MaxExposureTime), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MaxExposureTime", "http://www.onvif.org/ver10/schema", 4, false, o => ((Exposure)o).MaxExposureTime, (o, v) => ((Exposure)o).MaxExposureTime = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(MinGain), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MinGain", "http://www.onvif.org/ver10/schema", 5, false, o => ((Exposure)o).MinGain, (o, v) => ((Exposure)o).MinGain = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(MaxGain), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MaxGain", "http://www.onvif.org/ver10/schema", 6, false, o => ((Exposure)o).MaxGain, (o, v) => ((Exposure)o).MaxGain = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(MinIris), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MinIris", "http://www.onvif.org/ver10/schema", 7, false, o => ((Exposure)o).MinIris, (o, v) => ((Exposure)o).MinIris = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(MaxIris), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MaxIris", "http://www.onvif.org/ver10/schema", 8, false, o => ((Exposure)o).MaxIris, (o, v) => ((Exposure)o).MaxIris = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(ExposureTime), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "ExposureTime", "http://www.onvif.org/ver10/schema", 9, false, o => ((Exposure)o).ExposureTime, (o, v) => ((Exposure)o).ExposureTime = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(Gain), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Gain", "http://www.onvif.org/ver10/schema", 10, false, o => ((Exposure)o).Gain, (o, v) => ((Exposure)o).Gain = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
            new XmlMember(nameof(Iris), XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Iris", "http://www.onvif.org/ver10/schema", 11, false, o => ((Exposure)o).Iris, (o, v) => ((Exposure)o).Iris = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
        };
    }
}
}
