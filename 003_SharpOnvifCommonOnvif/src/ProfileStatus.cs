/*
 * Maps the ONVIF ProfileStatus element: a repeated ActiveConnections child followed by an optional
 * Extension child. Writing walks the connection array and then writes Extension. Reading matches
 * children by local name plus the ONVIF schema namespace, appending connections and assigning the
 * extension. Unlike the extension types, it keeps no open content and declines any child it does
 * not recognise. Its member table is built lazily and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Onvif;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class ProfileStatus : XmlContract {
    
    /// <summary>
    /// Starts null and grows by one entry for each ActiveConnections element read.
    /// </summary>
    private ActiveConnection[] activeConnectionsField;
    
    private ProfileStatusExtension extensionField;

    private static XmlMember[] s_xmlMembers;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("ActiveConnections", Order=0)]
    public ActiveConnection[] ActiveConnections {
        get => this.activeConnectionsField;
        set => this.activeConnectionsField = value;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ProfileStatusExtension Extension {
        get => this.extensionField;
        set => this.extensionField = value;
    }

    protected override string XmlTypeName => "ProfileStatus";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer) {
        // A null array writes no ActiveConnections elements at all; otherwise each entry becomes
        // its own sibling element, so an array of three gives three elements.
        if ((this.activeConnectionsField != null)) {
            for (int i = 0; (i < this.activeConnectionsField.Length); i = (i + 1)) {
                writer.WriteElement(
                    "http://www.onvif.org/ver10/schema",
                    "ActiveConnections",
                    this.activeConnectionsField[i],
                    "http://www.onvif.org/ver10/schema",
                    "ActiveConnection");
            }
        }
        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "Extension",
            this.extensionField,
            "http://www.onvif.org/ver10/schema",
            "ProfileStatusExtension");
    }

    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "ActiveConnections" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                // Appended rather than assigned, so repeated ActiveConnections elements accumulate
                // in read order.
                reader.Append(ref this.activeConnectionsField, reader.ReadElementObject(() => new ActiveConnection()));
                return true;
            case "Extension" when (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"):
                // A second Extension element replaces the first.
                this.extensionField = reader.ReadElementObject(() => new ProfileStatusExtension());
                return true;
        }
        // Returning false reports the element as not taken here, and this includes a known name in
        // a foreign namespace; what happens to it next is up to the caller.
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        // Only the connection array is trimmed, because Extension holds a single object.
        reader.Trim(ref this.activeConnectionsField);
    }

    /// <summary>
    /// Built once while the static field is null; a lost race may build a spare table that is
    /// discarded.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance() => new ProfileStatus();

    /// <summary>
    /// Unlike the Extension entry, the ActiveConnections entry carries empty and sized array
    /// factories alongside its item factory, matching its array type.
    /// </summary>
    private static XmlMember[] BuildXmlMembers() => new[] {
        new XmlMember(
            "ActiveConnections",
            XmlMemberKind.Element,
            typeof(Onvif.ActiveConnection[]),
            typeof(Onvif.ActiveConnection),
            XmlValueKind.Contract,
            true,
            "ActiveConnections",
            "http://www.onvif.org/ver10/schema",
            0,
            true,
            o => (Onvif.ActiveConnection?[]?)((ProfileStatus)o).ActiveConnections,
            (o, v) => ((ProfileStatus)o).ActiveConnections = (Onvif.ActiveConnection[]?)v,
            null,
            null,
            () => new Onvif.ActiveConnection[0],
            () => new Onvif.ActiveConnection(),
            n => new Onvif.ActiveConnection[n],
            null,
            null,
            null),
        new XmlMember(
            "Extension",
            XmlMemberKind.Element,
            typeof(Onvif.ProfileStatusExtension),
            typeof(Onvif.ProfileStatusExtension),
            XmlValueKind.Contract,
            false,
            "Extension",
            "http://www.onvif.org/ver10/schema",
            1,
            true,
            o => (Onvif.ProfileStatusExtension?)((ProfileStatus)o).Extension,
            (o, v) => ((ProfileStatus)o).Extension = (Onvif.ProfileStatusExtension?)v,
            null,
            null,
            () => new Onvif.ProfileStatusExtension(),
            () => new Onvif.ProfileStatusExtension(),
            null,
            null,
            null,
            null),
    };
}
