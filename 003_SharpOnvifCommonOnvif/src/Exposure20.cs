/*
 * Holds one exposure setting (mode, priority, metering window, lower and upper limits for exposure
 * time, gain and iris, and fixed values for each) and converts it to and from XML elements in the
 * ONVIF schema namespace. Priority and every float member pair with a Specified flag:
 * WriteXmlContent emits such an element only when its flag is set, and ReadXmlElement sets the
 * flag whenever it parses that element, so reading and then writing keeps the same set of optional
 * elements. Mode and Window have no flag and are always written. XmlMembers returns one lazily
 * built static table of member descriptors with getters, setters and defaults, whose order values
 * 0 to 11 match the element order that WriteXmlContent writes.
 */
using SharpOnvifCommon;

namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <summary>
/// The namespace given here is the same literal that WriteXmlContent, ReadXmlElement and
/// XmlTypeNamespace use, so changing it means changing every copy.
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class Exposure20 : SharpOnvifCommon.Xml.XmlContract {
    
    /// <summary>
    /// Has no Specified flag, so a fresh instance writes the enum's default value for Mode even if
    /// nothing ever set it.
    /// </summary>
    private ExposureMode modeField;
    
    private ExposurePriority priorityField;
    
    /// <summary>
    /// False until PrioritySpecified is set or a Priority element is read; while false,
    /// priorityField is kept but never written.
    /// </summary>
    private bool priorityFieldSpecified;
    
    /// <summary>
    /// Written on every call to WriteXmlContent and replaced as a whole object when a Window
    /// element is read.
    /// </summary>
    private Rectangle windowField;
    
    /// <summary>
    /// The value and its flag are independent: a value stays stored when its flag is false, and
    /// WriteXmlContent simply skips it.
    /// </summary>
    private float minExposureTimeField;
    
    /// <summary>
    /// Each bool named ...FieldSpecified below plays the same role for the float just above it.
    /// </summary>
    private bool minExposureTimeFieldSpecified;
    
    private float maxExposureTimeField;
    
    private bool maxExposureTimeFieldSpecified;
    
    private float minGainField;
    
    private bool minGainFieldSpecified;
    
    private float maxGainField;
    
    private bool maxGainFieldSpecified;
    
    private float minIrisField;
    
    private bool minIrisFieldSpecified;
    
    private float maxIrisField;
    
    private bool maxIrisFieldSpecified;
    
    /// <summary>
    /// ExposureTime, Gain and Iris are single values, read and written the same way as the limit
    /// pairs above.
    /// </summary>
    private float exposureTimeField;
    
    private bool exposureTimeFieldSpecified;
    
    private float gainField;
    
    private bool gainFieldSpecified;
    
    private float irisField;
    
    private bool irisFieldSpecified;
    
    /// <summary>
    /// The Order values give the schema's element sequence for XmlSerializer; WriteXmlContent
    /// writes the elements in this same sequence by hand.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ExposureMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ExposurePriority Priority {
        get {
            return this.priorityField;
        }
        set {
            this.priorityField = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps the flag itself out of the XML; it only decides whether Priority appears.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PrioritySpecified {
        get {
            return this.priorityFieldSpecified;
        }
        set {
            this.priorityFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public Rectangle Window {
        get {
            return this.windowField;
        }
        set {
            this.windowField = value;
        }
    }
    
    /// <summary>
    /// Setting this property alone does not make it appear in output; MinExposureTimeSpecified must
    /// also be set to true.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public float MinExposureTime {
        get {
            return this.minExposureTimeField;
        }
        set {
            this.minExposureTimeField = value;
        }
    }
    
    /// <summary>
    /// Writing false here drops MinExposureTime from the next write while keeping the stored
    /// number.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinExposureTimeSpecified {
        get {
            return this.minExposureTimeFieldSpecified;
        }
        set {
            this.minExposureTimeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public float MaxExposureTime {
        get {
            return this.maxExposureTimeField;
        }
        set {
            this.maxExposureTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxExposureTimeSpecified {
        get {
            return this.maxExposureTimeFieldSpecified;
        }
        set {
            this.maxExposureTimeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public float MinGain {
        get {
            return this.minGainField;
        }
        set {
            this.minGainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinGainSpecified {
        get {
            return this.minGainFieldSpecified;
        }
        set {
            this.minGainFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public float MaxGain {
        get {
            return this.maxGainField;
        }
        set {
            this.maxGainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxGainSpecified {
        get {
            return this.maxGainFieldSpecified;
        }
        set {
            this.maxGainFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public float MinIris {
        get {
            return this.minIrisField;
        }
        set {
            this.minIrisField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MinIrisSpecified {
        get {
            return this.minIrisFieldSpecified;
        }
        set {
            this.minIrisFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public float MaxIris {
        get {
            return this.maxIrisField;
        }
        set {
            this.maxIrisField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaxIrisSpecified {
        get {
            return this.maxIrisFieldSpecified;
        }
        set {
            this.maxIrisFieldSpecified = value;
        }
    }
    
    /// <summary>
    /// As with the limits, ExposureTimeSpecified must be true for this value to be written.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public float ExposureTime {
        get {
            return this.exposureTimeField;
        }
        set {
            this.exposureTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ExposureTimeSpecified {
        get {
            return this.exposureTimeFieldSpecified;
        }
        set {
            this.exposureTimeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public float Gain {
        get {
            return this.gainField;
        }
        set {
            this.gainField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool GainSpecified {
        get {
            return this.gainFieldSpecified;
        }
        set {
            this.gainFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public float Iris {
        get {
            return this.irisField;
        }
        set {
            this.irisField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IrisSpecified {
        get {
            return this.irisFieldSpecified;
        }
        set {
            this.irisFieldSpecified = value;
        }
    }

    /// <summary>
    /// Null until the first GetXmlMembers call; after that every instance shares the same array.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Name and namespace that the base class uses to describe this type.
    /// </summary>
    protected override string XmlTypeName { get { return "Exposure20"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>
    /// Writes only the child elements, in schema order. Example: a new instance with Mode set and
    /// only MinGainSpecified made true writes Mode, then Window, then MinGain, and nothing else.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // Mode is written without any check because it has no Specified flag.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
        if (this.priorityFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", EnumXml.ToXml(this.priorityField));
        }
        // Window carries its own type name, Rectangle, and its content is written by that
        // contract.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Window", this.windowField, "http://www.onvif.org/ver10/schema", "Rectangle");
        if (this.minExposureTimeFieldSpecified) {
            // The writer's ToXml turns the float into text, so number formatting lives in the
            // writer and not in this class.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MinExposureTime", writer.ToXml(this.minExposureTimeField));
        }
        if (this.maxExposureTimeFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxExposureTime", writer.ToXml(this.maxExposureTimeField));
        }
        if (this.minGainFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MinGain", writer.ToXml(this.minGainField));
        }
        if (this.maxGainFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxGain", writer.ToXml(this.maxGainField));
        }
        if (this.minIrisFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MinIris", writer.ToXml(this.minIrisField));
        }
        if (this.maxIrisFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxIris", writer.ToXml(this.maxIrisField));
        }
        if (this.exposureTimeFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ExposureTime", writer.ToXml(this.exposureTimeField));
        }
        if (this.gainFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Gain", writer.ToXml(this.gainField));
        }
        if (this.irisFieldSpecified) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Iris", writer.ToXml(this.irisField));
        }
    }

    /// <summary>
    /// Called for each child element. It returns true when the element was consumed into a field
    /// and false when the caller must deal with it, so unknown names and names in a foreign
    /// namespace fall through to the caller.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Mode":
                // The local name alone is not enough: an element called Mode in any other
                // namespace is left unread and reported as not handled.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                // No flag is set for Mode, since writing never checks one.
                this.modeField = EnumXml.ParseExposureMode(reader.ReadElementText());
                return true;
            case "Priority":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.priorityField = EnumXml.ParseExposurePriority(reader.ReadElementText());
                // The flag is set only after parsing returns; if the parse throws, the flag keeps
                // its previous value.
                this.priorityFieldSpecified = true;
                return true;
            case "Window":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                // The factory supplies the empty Rectangle that the reader then fills from the
                // element's content.
                this.windowField = reader.ReadElementObject<Rectangle>(() => new Rectangle());
                return true;
            case "MinExposureTime":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                // The reader's ToSingle parses the text, so number parsing rules mirror the
                // writer's ToXml.
                this.minExposureTimeField = reader.ToSingle(reader.ReadElementText());
                // Marking the value as present here is what makes a later WriteXmlContent emit it
                // again.
                this.minExposureTimeFieldSpecified = true;
                return true;
            case "MaxExposureTime":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.maxExposureTimeField = reader.ToSingle(reader.ReadElementText());
                this.maxExposureTimeFieldSpecified = true;
                return true;
            case "MinGain":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.minGainField = reader.ToSingle(reader.ReadElementText());
                this.minGainFieldSpecified = true;
                return true;
            case "MaxGain":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.maxGainField = reader.ToSingle(reader.ReadElementText());
                this.maxGainFieldSpecified = true;
                return true;
            case "MinIris":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.minIrisField = reader.ToSingle(reader.ReadElementText());
                this.minIrisFieldSpecified = true;
                return true;
            case "MaxIris":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.maxIrisField = reader.ToSingle(reader.ReadElementText());
                this.maxIrisFieldSpecified = true;
                return true;
            case "ExposureTime":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.exposureTimeField = reader.ToSingle(reader.ReadElementText());
                this.exposureTimeFieldSpecified = true;
                return true;
            case "Gain":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.gainField = reader.ToSingle(reader.ReadElementText());
                this.gainFieldSpecified = true;
                return true;
            case "Iris":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                this.irisField = reader.ToSingle(reader.ReadElementText());
                this.irisFieldSpecified = true;
                return true;
            // Any other local name is not part of this type and is reported as not handled.
            default:
                return false;
        }
    }

    /// <summary>
    /// The ??= skips the call once the field is set. On a race, LazyInitializer.EnsureInitialized
    /// may run BuildXmlMembers more than once, but only one array is stored and returned to all
    /// callers.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    /// <summary>
    /// Instance access to the same static table, so it never builds a per-object copy.
    /// </summary>
    public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns an empty instance with every Specified flag false, ready for ReadXmlElement to fill.
    /// </summary>
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new Exposure20();
    }

    /// <summary>
    /// Describes the twelve serialized properties in the same order as their Order attributes.
    /// Entries for Priority and for each float pass lambdas that get and set the matching Specified
    /// flag, while Mode and Window pass null there, matching the fact that those two are always
    /// written. Defaults are AUTO for Mode, LowNoise for Priority, a new Rectangle for Window and 0
    /// for each float; the two enum entries also supply their list of allowed values from EnumXml.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        // Builds a new array on each call; only GetXmlMembers caches it, so direct callers would
        // each get their own copy.
        return new XmlMember[]{
            new XmlMember("Mode", XmlMemberKind.Element, typeof(Onvif.ExposureMode), typeof(Onvif.ExposureMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((Exposure20)o).Mode, (o, v) => ((Exposure20)o).Mode = (Onvif.ExposureMode)v, null, null, () => ExposureMode.AUTO, () => ExposureMode.AUTO, null, () => SharpOnvifCommon.Onvif.EnumXml.ValuesOfExposureMode(), null, null),
            new XmlMember("Priority", XmlMemberKind.Element, typeof(Onvif.ExposurePriority), typeof(Onvif.ExposurePriority), XmlValueKind.Enum, false, "Priority", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((Exposure20)o).Priority, (o, v) => ((Exposure20)o).Priority = (Onvif.ExposurePriority)v, (o) => ((Exposure20)o).PrioritySpecified, (o, v) => ((Exposure20)o).PrioritySpecified = v, () => ExposurePriority.LowNoise, () => ExposurePriority.LowNoise, null, () => SharpOnvifCommon.Onvif.EnumXml.ValuesOfExposurePriority(), null, null),
            new XmlMember("Window", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.Rectangle), typeof(SharpOnvifCommon.Onvif.Rectangle), XmlValueKind.Contract, false, "Window", "http://www.onvif.org/ver10/schema", 2, true, (o) => ((Exposure20)o).Window, (o, v) => ((Exposure20)o).Window = (SharpOnvifCommon.Onvif.Rectangle)v, null, null, () => new Rectangle(), () => new Rectangle(), null, null, null, null),
            new XmlMember("MinExposureTime", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MinExposureTime", "http://www.onvif.org/ver10/schema", 3, true, (o) => ((Exposure20)o).MinExposureTime, (o, v) => ((Exposure20)o).MinExposureTime = (float)v, (o) => ((Exposure20)o).MinExposureTimeSpecified, (o, v) => ((Exposure20)o).MinExposureTimeSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("MaxExposureTime", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MaxExposureTime", "http://www.onvif.org/ver10/schema", 4, true, (o) => ((Exposure20)o).MaxExposureTime, (o, v) => ((Exposure20)o).MaxExposureTime = (float)v, (o) => ((Exposure20)o).MaxExposureTimeSpecified, (o, v) => ((Exposure20)o).MaxExposureTimeSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("MinGain", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MinGain", "http://www.onvif.org/ver10/schema", 5, true, (o) => ((Exposure20)o).MinGain, (o, v) => ((Exposure20)o).MinGain = (float)v, (o) => ((Exposure20)o).MinGainSpecified, (o, v) => ((Exposure20)o).MinGainSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("MaxGain", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MaxGain", "http://www.onvif.org/ver10/schema", 6, true, (o) => ((Exposure20)o).MaxGain, (o, v) => ((Exposure20)o).MaxGain = (float)v, (o) => ((Exposure20)o).MaxGainSpecified, (o, v) => ((Exposure20)o).MaxGainSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("MinIris", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MinIris", "http://www.onvif.org/ver10/schema", 7, true, (o) => ((Exposure20)o).MinIris, (o, v) => ((Exposure20)o).MinIris = (float)v, (o) => ((Exposure20)o).MinIrisSpecified, (o, v) => ((Exposure20)o).MinIrisSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("MaxIris", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "MaxIris", "http://www.onvif.org/ver10/schema", 8, true, (o) => ((Exposure20)o).MaxIris, (o, v) => ((Exposure20)o).MaxIris = (float)v, (o) => ((Exposure20)o).MaxIrisSpecified, (o, v) => ((Exposure20)o).MaxIrisSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("ExposureTime", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "ExposureTime", "http://www.onvif.org/ver10/schema", 9, true, (o) => ((Exposure20)o).ExposureTime, (o, v) => ((Exposure20)o).ExposureTime = (float)v, (o) => ((Exposure20)o).ExposureTimeSpecified, (o, v) => ((Exposure20)o).ExposureTimeSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("Gain", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Gain", "http://www.onvif.org/ver10/schema", 10, true, (o) => ((Exposure20)o).Gain, (o, v) => ((Exposure20)o).Gain = (float)v, (o) => ((Exposure20)o).GainSpecified, (o, v) => ((Exposure20)o).GainSpecified = v, () => 0F, () => 0F, null, null, null, null),
            new XmlMember("Iris", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Iris", "http://www.onvif.org/ver10/schema", 11, true, (o) => ((Exposure20)o).Iris, (o, v) => ((Exposure20)o).Iris = (float)v, (o) => ((Exposure20)o).IrisSpecified, (o, v) => ((Exposure20)o).IrisSpecified = v, () => 0F, () => 0F, null, null, null, null)
        };
    }
}
