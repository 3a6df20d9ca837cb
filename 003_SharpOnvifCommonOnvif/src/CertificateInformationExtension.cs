/*
 * Carries the ONVIF schema's CertificateInformationExtension element, which has no fixed children:
 * every child element, of any name or namespace, is kept as a raw XmlElement in Any and written
 * back through WriteAny in the order it was read.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class CertificateInformationExtension : XmlContract
{
    private XmlElement[] anyField;

    [XmlAnyElement(Order=0)]
    public XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName => "CertificateInformationExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Never rejects an element: whatever the local name or namespace, it is appended to
        // anyField and true is returned, so every child ends up in Any.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs after all children have been appended, so the element array is handed to
        // reader.Trim only once it is complete.
        reader.Trim(ref this.anyField);
    }

    private static XmlMember[]? s_xmlMembers;

    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
    }

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new CertificateInformationExtension();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, 
                    o => ((CertificateInformationExtension)o).Any, (o, v) => { ((CertificateInformationExtension)o).Any = (XmlElement[]?)v; }, null, null, () => new XmlElement[] {}, null, n => new XmlElement[n], null, null, null),
        };
    }
}
