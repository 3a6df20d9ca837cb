/*
 * Models the state of one source within a recording job: a source reference, a state string, track
 * states, extra elements, and extra attributes. Reading first matches SourceToken, State and
 * Tracks in the ONVIF schema namespace. Any other child, including a known name in a foreign
 * namespace, is kept whole in the Any array, so this type never rejects a child. Writing emits the
 * attributes, then the three named children in order, then the kept extra elements last.
 * EndXmlRead finishes both catch-all arrays once reading is complete. A shared, lazily built
 * member table describes the same five members.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateSource : XmlContract {
    
    /// <summary>
    /// Nested contract read through its own ReadElementObject call; null if the element was absent.
    /// </summary>
    private SourceReference sourceTokenField;
    
    private string stateField;
    
    private RecordingJobStateTracks tracksField;
    
    /// <summary>
    /// Catch-all for unrecognized child elements, written after the named ones so they keep their
    /// trailing position.
    /// </summary>
    private System.Xml.XmlElement[] anyField;
    
    /// <summary>
    /// Attributes with no named binding, written back by WriteXmlAttributes.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public SourceReference SourceToken {
        get {
            return this.sourceTokenField;
        }
        set {
            this.sourceTokenField = value;
        }
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public RecordingJobStateTracks Tracks {
        get {
            return this.tracksField;
        }
        set {
            this.tracksField = value;
        }
    }

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=3)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }
    /// <summary>XML type name.</summary>
    protected override string XmlTypeName => "RecordingJobStateSource";
    /// <summary>XML type namespace.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>Writes XML attributes.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>Writes element content.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        // Named children are written in Order 0, 1, 2; the last two arguments give the schema type
        // of the nested contract.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "SourceToken", sourceTokenField, "http://www.onvif.org/ver10/schema", "SourceReference");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", stateField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Tracks", tracksField, "http://www.onvif.org/ver10/schema", "RecordingJobStateTracks");
        // Extra elements follow the named children, matching the Any member's Order of 3.
        writer.WriteAny(anyField);
    }

    /// <summary>Reads an XML attribute.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Each attribute is kept, since this type has no named attributes; the result is always
        // true.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>Reads element content.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // A case whose namespace check fails breaks out of the switch rather than returning, so
        // the element falls into the Any capture below.
        switch (reader.LocalName) {
        case "SourceToken": {
            // For example, a State element in the ONVIF schema namespace sets stateField, while a
            // State element from any other namespace ends up in anyField.
            if (reader.NamespaceUri is "http://www.onvif.org/ver10/schema") {
                // Single-valued: a repeated SourceToken element replaces the earlier value.
                sourceTokenField = reader.ReadElementObject(() => new SourceReference());
                return true;
            }
            break;
        }
        case "State": {
            if (reader.NamespaceUri is "http://www.onvif.org/ver10/schema") {
                stateField = reader.ReadElementText();
                return true;
            }
            break;
        }
        case "Tracks": {
            if (reader.NamespaceUri is "http://www.onvif.org/ver10/schema") {
                tracksField = reader.ReadElementObject(() => new RecordingJobStateTracks());
                return true;
            }
            break;
        }
        }
        // Reached for unknown names and foreign namespaces alike. Because of this, ReadXmlElement
        // here returns true for every element, unlike RecordingJobStateInformation.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>Finalizes XML read.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
        // Both arrays grown through Append are finished together once the element has been fully
        // read.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>Gets generated XML member metadata.</summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
        ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>Gets generated XML member metadata.</summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>Creates an XML contract instance.</summary>
    public override XmlContract CreateXmlInstance() => new RecordingJobStateSource();

    /// <summary>
    /// The SourceToken and Tracks entries carry instance factories because they are single nested
    /// contracts. Any and AnyAttr instead get empty-array and sized-array factories. Their Order
    /// values, 3 and 0, match the property attributes.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new(
            nameof(SourceToken),
            XmlMemberKind.Element,
            typeof(SourceReference),
            typeof(SourceReference),
            XmlValueKind.Contract,
            false,
            "SourceToken",
            "http://www.onvif.org/ver10/schema",
            0,
            false,
            o => ((RecordingJobStateSource)o).SourceToken,
            (o, v) => ((RecordingJobStateSource)o).SourceToken = (SourceReference?)v,
            factory: () => new SourceReference(),
            instanceFactory: () => new SourceReference()),
        new(
            nameof(State),
            XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "State",
            "http://www.onvif.org/ver10/schema",
            1,
            false,
            o => ((RecordingJobStateSource)o).State,
            (o, v) => ((RecordingJobStateSource)o).State = (string?)v),
        new(
            nameof(Tracks),
            XmlMemberKind.Element,
            typeof(RecordingJobStateTracks),
            typeof(RecordingJobStateTracks),
            XmlValueKind.Contract,
            false,
            "Tracks",
            "http://www.onvif.org/ver10/schema",
            2,
            false,
            o => ((RecordingJobStateSource)o).Tracks,
            (o, v) => ((RecordingJobStateSource)o).Tracks = (RecordingJobStateTracks?)v,
            factory: () => new RecordingJobStateTracks(),
            instanceFactory: () => new RecordingJobStateTracks()),
        new(
            nameof(Any),
            XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            XmlValueKind.XmlElement,
            true,
            "",
            null,
            3,
            false,
            o => ((RecordingJobStateSource)o).Any,
            (o, v) => ((RecordingJobStateSource)o).Any = (System.Xml.XmlElement[]?)v,
            factory: () => Array.Empty<System.Xml.XmlElement>(),
            arrayFactory: n => new System.Xml.XmlElement[n]),
        new(
            nameof(AnyAttr),
            XmlMemberKind.AnyAttribute,
            typeof(System.Xml.XmlAttribute[]),
            typeof(System.Xml.XmlAttribute),
            XmlValueKind.XmlAttribute,
            true,
            "",
            null,
            0,
            true,
            o => ((RecordingJobStateSource)o).AnyAttr,
            (o, v) => ((RecordingJobStateSource)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
            factory: () => Array.Empty<System.Xml.XmlAttribute>(),
            arrayFactory: n => new System.Xml.XmlAttribute[n])
    ];

    /// <summary>
    /// Shared member table; null until GetXmlMembers first builds it through LazyInitializer.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
}
