/*
 * Carries a float Position and an optional float Speed, and reads and writes them as
 * schema-namespaced elements through the XmlContract base. Speed is paired with a SpeedSpecified
 * flag: the flag decides whether Speed is written, and it is set whenever Speed is read. Both
 * members are also described by a static XmlMember table that is built once.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AbsoluteFocus : XmlContract
{
    private float positionField;
    private float speedField;
    /// <summary>
    /// Presence flag for Speed; a float cannot be null, so this flag is what tells an absent Speed
    /// apart from a Speed of 0.
    /// </summary>
    private bool speedFieldSpecified;

    private static SharpOnvifCommon.Xml.XmlMember[]? s_xmlMembers;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public float Position
    {
        get => this.positionField;
        set => this.positionField = value;
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public float Speed
    {
        get => this.speedField;
        set => this.speedField = value;
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SpeedSpecified
    {
        get => this.speedFieldSpecified;
        set => this.speedFieldSpecified = value;
    }

    /// <inheritdoc />
    protected override string XmlTypeName => @"AbsoluteFocus";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // Position is always written, even when it is 0, because it has no presence flag.
        writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Position", writer.ToXml(this.positionField));
        // Setting Speed alone is not enough, because the element is left out unless SpeedSpecified
        // is true; for example, Speed = 0.5 with the flag false writes only Position.
        if (this.speedFieldSpecified)
        {
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Speed", writer.ToXml(this.speedField));
        }
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case @"Position":
                if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema")
                    break;
                // Parsing goes through reader.ToSingle, and a repeated Position element overwrites
                // the earlier value.
                this.positionField = reader.ToSingle(reader.ReadElementText());
                return true;
            case @"Speed":
                if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema")
                    break;
                this.speedField = reader.ToSingle(reader.ReadElementText());
                // Marks Speed as present, so writing this object back out includes it.
                this.speedFieldSpecified = true;
                return true;
        }

        // Unknown elements, and Position or Speed in another namespace, reach this point; there is
        // no field to keep them in, so false is returned.
        return false;
    }

    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new AbsoluteFocus();

    /// <summary>
    /// Only the Speed entry wires its specified accessors to SpeedSpecified, while Position passes
    /// null for them.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[]
    {
        new SharpOnvifCommon.Xml.XmlMember("Position", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, @"Position", @"http://www.onvif.org/ver10/schema", 0, false, o => (float)((AbsoluteFocus)o).Position, (o, v) => ((AbsoluteFocus)o).Position = (float)v, null, null, () => (float)0, () => (float)0, null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Speed", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, @"Speed", @"http://www.onvif.org/ver10/schema", 1, true, o => (float)((AbsoluteFocus)o).Speed, (o, v) => ((AbsoluteFocus)o).Speed = (float)v, o => ((AbsoluteFocus)o).SpeedSpecified, (o, v) => ((AbsoluteFocus)o).SpeedSpecified = v, () => (float)0, () => (float)0, null, null, null, null),
    };
}
