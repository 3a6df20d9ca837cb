/*
 * Serializes one color cluster, made of a Color, an optional Weight and a Covariance, plus any
 * unknown elements and attributes, through the XmlContract read and write hooks. WriteXmlContent
 * writes Color, then Weight only when WeightSpecified is set, then Covariance, then the stored
 * extra elements; this is the same order as the member table. ReadXmlElement fills the matching
 * field for each schema-namespace element, raising the Weight flag as it reads, and appends
 * anything else to Any. EndXmlRead then trims the two arrays. The member table is built once and
 * shared by all instances.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using global::System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

public class ColorDescriptorColorCluster : XmlContract {

    private Color colorField;

    /// <summary>
    /// Only meaningful together with weightFieldSpecified. It stays at 0 when Weight was never read
    /// or set.
    /// </summary>
    private float weightField;

    /// <summary>
    /// Controls whether Weight is written. Assigning Weight does not set this flag, so a caller
    /// must also set WeightSpecified to true or the value is left out on write. For example,
    /// setting Weight to 0.5f with the flag still false writes only Color and Covariance.
    /// </summary>
    private bool weightFieldSpecified;

    private ColorCovariance covarianceField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    private static XmlMember[] s_xmlMembers;

    [XmlElement(Order=0)]
    public Color Color {
        get {
            return this.colorField;
        }
        set {
            this.colorField = value;
        }
    }
    
    [XmlElement(Order=1)]
    public float Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }
    
    [XmlIgnore()]
    public bool WeightSpecified {
        get {
            return this.weightFieldSpecified;
        }
        set {
            this.weightFieldSpecified = value;
        }
    }
    
    [XmlElement(Order=2)]
    public ColorCovariance Covariance {
        get {
            return this.covarianceField;
        }
        set {
            this.covarianceField = value;
        }
    }
    
    [XmlAnyElement(Order=3)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }
    
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // Color and Covariance pass their schema namespace and type name as the last two
        // arguments. The ColorCluster loop in ColorDescriptor passes null for these instead.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "Color");
        if (this.weightFieldSpecified) {
            // writer.ToXml turns the float into text before it is written as the element's
            // content.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Weight", writer.ToXml(this.weightField));
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Covariance", this.covarianceField, "http://www.onvif.org/ver10/schema", "ColorCovariance");
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Returns true for every element. Known names in another namespace break out of the switch and
    /// go into Any along with all unmatched elements. A repeated Color or Covariance overwrites the
    /// earlier value.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Color":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.colorField = reader.ReadElementObject(() => new Color());
                    return true;
                }
                break;
            case "Weight":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The flag is raised only after ToSingle returns, so a Weight that was read
                    // here is also written back by WriteXmlContent.
                    this.weightField = reader.ToSingle(reader.ReadElementText());
                    this.weightFieldSpecified = true;
                    return true;
                }
                break;
            case "Covariance":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.covarianceField = reader.ReadElementObject(() => new ColorCovariance());
                    return true;
                }
                break;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Only the two arrays need trimming; Color, Weight and Covariance each hold a single value.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// EnsureInitialized keeps one shared table even if BuildXmlMembers runs more than once under a
    /// race.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() {
        return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ColorDescriptorColorCluster();

    /// <summary>
    /// Color and Covariance have factories that each create a fresh instance. The Weight entry is
    /// the only one with extra lambdas that read and write WeightSpecified, and both of its
    /// factories return 0f.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        return new[] {
            new XmlMember("Color", XmlMemberKind.Element, typeof(Color), typeof(Color), XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((ColorDescriptorColorCluster)o).Color,
                (o, v) => ((ColorDescriptorColorCluster)o).Color = (Color)v,
                null,
                null,
                () => new Color(),
                () => new Color(),
                null,
                null,
                null,
                null),
            new XmlMember("Weight", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Weight", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((ColorDescriptorColorCluster)o).Weight,
                (o, v) => ((ColorDescriptorColorCluster)o).Weight = (float)v,
                o => ((ColorDescriptorColorCluster)o).WeightSpecified,
                (o, v) => ((ColorDescriptorColorCluster)o).WeightSpecified = v,
                () => 0f,
                () => 0f,
                null,
                null,
                null,
                null),
            new XmlMember("Covariance", XmlMemberKind.Element, typeof(ColorCovariance), typeof(ColorCovariance), XmlValueKind.Contract, false, "Covariance", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((ColorDescriptorColorCluster)o).Covariance,
                (o, v) => ((ColorDescriptorColorCluster)o).Covariance = (ColorCovariance)v,
                null,
                null,
                () => new ColorCovariance(),
                () => new ColorCovariance(),
                null,
                null,
                null,
                null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false,
                o => ((ColorDescriptorColorCluster)o).Any,
                (o, v) => ((ColorDescriptorColorCluster)o).Any = (System.Xml.XmlElement[])v,
                null,
                null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null,
                null,
                null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((ColorDescriptorColorCluster)o).AnyAttr,
                (o, v) => ((ColorDescriptorColorCluster)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                null,
                null,
                () => new System.Xml.XmlAttribute[0],
                null,
                n => new System.Xml.XmlAttribute[n],
                null,
                null,
                null),
        };
    }
}
