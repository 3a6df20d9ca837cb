/*
 * Maps the ONVIF schema type SupportedRulesExtension to and from XML. It keeps every child element
 * as a raw XmlElement in one array. WriteXmlContent hands that array to WriteAny, while
 * ReadXmlElement adds each child element to the array and EndXmlRead passes it to Trim. A lazily
 * built, shared XmlMember table describes the single Any member to code that handles XmlContract
 * members generically.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class SupportedRulesExtension : XmlContract
{
    private XmlElement[]? anyField;

    [XmlAnyElement(Order = 0)] 
    public XmlElement[]? Any { get => anyField; set => anyField = value; }

    /// <inheritdoc />
    protected override string XmlTypeName => "SupportedRulesExtension";

    /// <inheritdoc />
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <inheritdoc />
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(anyField);
    }

    /// <inheritdoc />
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Every child element is read as a raw node, whatever its name or namespace. Passing
        // anyField by ref lets Append store a different array in it.
        reader.Append(ref anyField, reader.ReadAnyElement());
        // Always true, since no child element is turned away here.
        return true;
    }

    /// <inheritdoc />
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Passed by ref, so Trim may store a different array in anyField.
        reader.Trim(ref anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // The ??= skips the call once the table exists. Otherwise
        // LazyInitializer.EnsureInitialized publishes one array atomically, so concurrent first
        // callers all get the same instance.
        return s_xmlMembers ??= LazyInitializer.EnsureInitialized(
            ref s_xmlMembers, BuildXmlMembers);
    }

    /// <inheritdoc />
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <inheritdoc />
    public override XmlContract CreateXmlInstance()
    {
        return new SupportedRulesExtension();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        return new[]
        {
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                true,
                "",
                null,
                0,
                false,
                o => ((SupportedRulesExtension)o).Any,
                (o, v) => ((SupportedRulesExtension)o).Any = (System.Xml.XmlElement[]?)v,
                null,
                null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n],
                null,
                null,
                null),
        };
    }
}
