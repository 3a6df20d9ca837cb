/*
 * Holds extension content for recording job state information as an array of arbitrary XML
 * elements, with no named children. Every child element read is captured into that array, which is
 * finished when the element ends. Writing passes the stored elements back to the writer, and a
 * lazily built static table describes the single Any member for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class RecordingJobStateInformationExtension : XmlContract {
    
    /// <summary>
    /// Captured child elements; null when none were read or assigned.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    /// <summary>XML type name.</summary>
    protected override string XmlTypeName => "RecordingJobStateInformationExtension";
    /// <summary>XML type namespace.</summary>
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>Writes element content.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteAny(anyField);
    }

    /// <summary>Reads element content.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        // No child is ever rejected: each is read whole and added to anyField, so the result is
        // always true. Passing by ref lets the reader swap in a new array.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>Finalizes XML read.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
        // Called after all children are read, giving the reader one last by-ref pass over the
        // array it built.
        reader.Trim(ref anyField);
    }

    /// <summary>Gets generated XML member metadata.</summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
        ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    /// <summary>Gets generated XML member metadata.</summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>Creates an XML contract instance.</summary>
    public override XmlContract CreateXmlInstance() => new RecordingJobStateInformationExtension();

    /// <summary>
    /// The setter lambda casts its argument, so a value of the wrong type throws
    /// InvalidCastException instead of being stored.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => [
        new(
            nameof(Any),
            XmlMemberKind.AnyElement,
            typeof(System.Xml.XmlElement[]),
            typeof(System.Xml.XmlElement),
            XmlValueKind.XmlElement,
            true,
            "",
            null,
            0,
            false,
            o => ((RecordingJobStateInformationExtension)o).Any,
            (o, v) => ((RecordingJobStateInformationExtension)o).Any = (System.Xml.XmlElement[]?)v,
            factory: () => Array.Empty<System.Xml.XmlElement>(),
            arrayFactory: n => new System.Xml.XmlElement[n])
    ];

    /// <summary>
    /// Null before the first GetXmlMembers call; afterwards every instance reads the same table.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;
}
