/*
 * Maps an ONVIF schema color descriptor to and from XML through the XmlContract hooks. Writing
 * emits the extra attributes first, then each ColorCluster element in array order, then Extension,
 * then the stored unknown elements. Reading sends each element, by local name and namespace, to
 * the cluster array or to Extension, and sends everything else to Any. The arrays are filled
 * through reader.Append while reading and are passed to reader.Trim in EndXmlRead. A static member
 * table, built once on first request, describes the same four members for code that works from
 * XmlMember metadata.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml;
using global::System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ColorDescriptor : XmlContract {

    /// <summary>
    /// Repeated ColorCluster children in document order. This stays null when none were read or
    /// set, and in that case WriteXmlContent writes no cluster elements.
    /// </summary>
    private ColorDescriptorColorCluster[] colorClusterField;

    /// <summary>
    /// Holds whatever ReadAnyTypeElement returned for Extension, so this class does not fix its
    /// runtime type.
    /// </summary>
    private object extensionField;

    /// <summary>
    /// Collects every child element that is not a schema-namespace ColorCluster or Extension.
    /// WriteAny writes these back after the known elements.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    private static XmlMember[] s_xmlMembers;

    [XmlElement("ColorCluster", Order=0)]
    public ColorDescriptorColorCluster[] ColorCluster {
        get {
            return this.colorClusterField;
        }
        set {
            this.colorClusterField = value;
        }
    }
    
    [XmlElement(Order=1)]
    public object Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [XmlAnyElement(Order=2)]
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
    
    protected override string XmlTypeName => "ColorDescriptor";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer) {
        // A null array writes nothing. Entries inside a non-null array are each passed to
        // WriteElement in index order.
        if ((this.colorClusterField != null)) {
            for (int i = 0; (i < this.colorClusterField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ColorCluster", this.colorClusterField[i], null, null);
            }
        }
        writer.WriteAnyTypeElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField);
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Always returns true. A ColorCluster or Extension element in another namespace leaves the
    /// switch through break and, like any unmatched element, is appended to Any. For example, an
    /// Extension element in a vendor namespace goes into Any, not into Extension.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "ColorCluster":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    reader.Append(ref this.colorClusterField, reader.ReadElementObject(() => new ColorDescriptorColorCluster()));
                    return true;
                }
                break;
            case "Extension":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                    break;
                }
                // A second Extension element replaces the first one rather than being collected.
                this.extensionField = reader.ReadAnyTypeElement();
                return true;
        }
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Every array filled by Append is passed to Trim here. Extension is a single value and needs
    /// no trimming.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.colorClusterField);
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// EnsureInitialized stores one array in s_xmlMembers. If threads race, BuildXmlMembers can run
    /// more than once, but every caller receives the single stored instance.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() {
        return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ColorDescriptor();

    /// <summary>
    /// Entries use Order values 0, 1 and 2, matching the XmlElement attributes. Each entry pairs
    /// the member's kind and types with lambdas that cast an object to ColorDescriptor to get or
    /// set the property, and the repeated members also get array factories.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() {
        return new[] {
            new XmlMember("ColorCluster", XmlMemberKind.Element, typeof(ColorDescriptorColorCluster[]), typeof(ColorDescriptorColorCluster), XmlValueKind.Contract, true, "ColorCluster", "http://www.onvif.org/ver10/schema", 0, true,
                o => ((ColorDescriptor)o).ColorCluster,
                (o, v) => ((ColorDescriptor)o).ColorCluster = (ColorDescriptorColorCluster[])v,
                null,
                null,
                () => new ColorDescriptorColorCluster[0],
                () => new ColorDescriptorColorCluster(),
                n => new ColorDescriptorColorCluster[n],
                null,
                null,
                null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(object), typeof(object), XmlValueKind.Object, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((ColorDescriptor)o).Extension,
                (o, v) => ((ColorDescriptor)o).Extension = v,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false,
                o => ((ColorDescriptor)o).Any,
                (o, v) => ((ColorDescriptor)o).Any = (System.Xml.XmlElement[])v,
                null,
                null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null,
                null,
                null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((ColorDescriptor)o).AnyAttr,
                (o, v) => ((ColorDescriptor)o).AnyAttr = (System.Xml.XmlAttribute[])v,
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
