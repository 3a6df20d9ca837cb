/*
 * Models the reported state of a recording job: a recording token, a state string, any number of
 * per-source states, an optional extension, and any extra attributes. Reading dispatches each
 * child element by local name and accepts it only in the ONVIF schema namespace. Repeated Sources
 * elements are gathered into one array, and that array and the attribute array are finished in
 * EndXmlRead. Writing emits the children in the same order as their Order values, 0 to 3, after
 * the attributes. The lazily built static member table mirrors these members for code that works
 * from metadata instead of these overrides.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateInformation : XmlContract {
    
    private string recordingTokenField;
    
    private string stateField;
    
    /// <summary>
    /// One entry per Sources child element, kept in document order; null when none were read.
    /// </summary>
    private RecordingJobStateSource[] sourcesField;
    
    private RecordingJobStateInformationExtension extensionField;
    
    /// <summary>
    /// Attributes not bound to any named member are kept here so they can be written back.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;

    [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string RecordingToken {
        get {
            return this.recordingTokenField;
        }
        set {
            this.recordingTokenField = value;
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
    
    [global::System.Xml.Serialization.XmlElementAttribute("Sources", Order=2)]
    public RecordingJobStateSource[] Sources {
        get {
            return this.sourcesField;
        }
        set {
            this.sourcesField = value;
        }
    }
    
    [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public RecordingJobStateInformationExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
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
    protected override string XmlTypeName => "RecordingJobStateInformation";
    /// <summary>XML type namespace.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>Writes XML attributes.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
        // Attributes go out before the element content, since WriteXmlAttributes and
        // WriteXmlContent are separate steps.
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>Writes element content.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", recordingTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", stateField);
        // A null array writes no Sources elements at all. Otherwise each item becomes its own
        // sibling element; for example, three sources give three Sources elements in a row.
        if (sourcesField is not null) {
            for (int i = 0; i < sourcesField.Length; i++) {
                // The last two arguments name the item's schema type, RecordingJobStateSource.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Sources", sourcesField[i], "http://www.onvif.org/ver10/schema", "RecordingJobStateSource");
            }
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "RecordingJobStateInformationExtension");
    }

    /// <summary>Reads an XML attribute.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
        // Every attribute is accepted into anyAttrField, because this type declares no named
        // attributes.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>Reads element content.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // Only these four names are recognized, and reading does not enforce their order.
        switch (reader.LocalName) {
        case "RecordingToken": {
            // A State-like element with the same local name but another namespace falls through
            // the break and is reported as not handled.
            if (reader.NamespaceUri is "http://www.onvif.org/ver10/schema") {
                recordingTokenField = reader.ReadElementText();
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
        case "Sources": {
            if (reader.NamespaceUri is "http://www.onvif.org/ver10/schema") {
                // Sources repeats, so each occurrence is appended rather than assigned; reading
                // two Sources elements leaves two entries.
                reader.Append(ref sourcesField, reader.ReadElementObject(() => new RecordingJobStateSource()));
                return true;
            }
            break;
        }
        case "Extension": {
            if (reader.NamespaceUri is "http://www.onvif.org/ver10/schema") {
                // Extension is single-valued: a second Extension element replaces the first.
                extensionField = reader.ReadElementObject(() => new RecordingJobStateInformationExtension());
                return true;
            }
            break;
        }
        }
        // Reached for an unknown name or a known name in a foreign namespace. Unlike
        // RecordingJobStateSource, this type keeps no catch-all element array, so the element is
        // not stored here.
        return false;
    }

    /// <summary>Finalizes XML read.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
        // Both arrays filled through Append are finished here, after all children and attributes
        // have been seen.
        reader.Trim(ref sourcesField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>Gets generated XML member metadata.</summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
        ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>Gets generated XML member metadata.</summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>Creates an XML contract instance.</summary>
    public override XmlContract CreateXmlInstance() => new RecordingJobStateInformation();

    /// <summary>
    /// Entries list the members in declaration order. The Order values 0 to 3 match the
    /// XmlElementAttribute orders, and AnyAttr carries 0. Sources supplies an item factory and an
    /// array factory because it is a repeated contract. Extension instead has an instance factory
    /// because it is a single nested contract.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new(
            nameof(RecordingToken),
            XmlMemberKind.Element,
            typeof(string),
            typeof(string),
            XmlValueKind.Primitive,
            false,
            "RecordingToken",
            "http://www.onvif.org/ver10/schema",
            0,
            false,
            o => ((RecordingJobStateInformation)o).RecordingToken,
            (o, v) => ((RecordingJobStateInformation)o).RecordingToken = (string?)v),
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
            o => ((RecordingJobStateInformation)o).State,
            (o, v) => ((RecordingJobStateInformation)o).State = (string?)v),
        new(
            nameof(Sources),
            XmlMemberKind.Element,
            typeof(RecordingJobStateSource[]),
            typeof(RecordingJobStateSource),
            XmlValueKind.Contract,
            true,
            "Sources",
            "http://www.onvif.org/ver10/schema",
            2,
            true,
            o => ((RecordingJobStateInformation)o).Sources,
            (o, v) => ((RecordingJobStateInformation)o).Sources = (RecordingJobStateSource[]?)v,
            factory: () => Array.Empty<RecordingJobStateSource>(),
            itemFactory: () => new RecordingJobStateSource(),
            arrayFactory: n => new RecordingJobStateSource[n]),
        new(
            nameof(Extension),
            XmlMemberKind.Element,
            typeof(RecordingJobStateInformationExtension),
            typeof(RecordingJobStateInformationExtension),
            XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            3,
            true,
            o => ((RecordingJobStateInformation)o).Extension,
            (o, v) => ((RecordingJobStateInformation)o).Extension = (RecordingJobStateInformationExtension?)v,
            factory: () => new RecordingJobStateInformationExtension(),
            instanceFactory: () => new RecordingJobStateInformationExtension()),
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
            o => ((RecordingJobStateInformation)o).AnyAttr,
            (o, v) => ((RecordingJobStateInformation)o).AnyAttr = (System.Xml.XmlAttribute[]?)v,
            factory: () => Array.Empty<System.Xml.XmlAttribute>(),
            arrayFactory: n => new System.Xml.XmlAttribute[n])
    ];

    /// <summary>
    /// Cached member table, filled on first use by GetXmlMembers and then shared across instances.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
}
