/*
 * Holds the ONVIF schema type CertificateStatus, a certificate ID paired with a boolean status,
 * plus any extra elements and attributes, and reads and writes it through hand-written XML hooks.
 * CertificateID and Status are written first, then the captured extra elements. Unlike
 * CertificateInformation, reading never rejects a child: anything other than the two known
 * elements in the ONVIF schema namespace is kept in Any. EndXmlRead passes both collected arrays
 * to reader.Trim, and a lazily built, shared XmlMember table describes all four members.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class CertificateStatus : XmlContract
{
    private string certificateIDField;

    private bool statusField;

    private System.Xml.XmlElement[] anyField;

    private System.Xml.XmlAttribute[] anyAttrField;

    [XmlElement(Order=0, DataType="token")]
    public string CertificateID
    {
        get
        {
            return this.certificateIDField;
        }
        set
        {
            this.certificateIDField = value;
        }
    }

    /// <summary>
    /// A plain bool with no presence flag, so it defaults to false and is always written.
    /// </summary>
    [XmlElement(Order=1)]
    public bool Status
    {
        get
        {
            return this.statusField;
        }
        set
        {
            this.statusField = value;
        }
    }

    [XmlAnyElement(Order=2)]
    public System.Xml.XmlElement[] Any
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

    [XmlAnyAttribute]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "CertificateStatus";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
        // Status is converted to its XML text form by the writer and emitted on every write, even
        // when it was never read or set.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Status", writer.ToXml(this.statusField));
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Known names in the ONVIF schema namespace fill their fields; a known name in another
    /// namespace breaks out of the switch and, like any unknown element, is appended to Any. The
    /// method therefore always returns true.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "CertificateID":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    // Break rather than return false: for example, a Status element from a foreign
                    // namespace is kept as raw XML instead of being parsed as a boolean.
                    break;
                }

                this.certificateIDField = reader.ReadElementText();
                return true;
            case "Status":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    break;
                }

                this.statusField = reader.ToBoolean(reader.ReadElementText());
                return true;
        }

        // The catch-all for every element the switch did not handle, preserving its content for
        // WriteAny.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    /// <summary>
    /// Both arrays are complete here because all elements and attributes have already been
    /// appended.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// Returns the cached table when present; otherwise LazyInitializer.EnsureInitialized stores a
    /// single BuildXmlMembers result even if racing threads each build one.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
    }

    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    public override XmlContract CreateXmlInstance()
    {
        return new CertificateStatus();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        // Order numbers 0 to 2 follow the write sequence; AnyAttr carries kind AnyAttribute with
        // no element name, and both Any and AnyAttr supply an empty-array factory and an array
        // allocator sized by n.
        return new XmlMember[] {
                new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "CertificateID", "http://www.onvif.org/ver10/schema", 0, false, 
                    o => ((CertificateStatus)o).CertificateID, (o, v) => { ((CertificateStatus)o).CertificateID = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("Status", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Status", "http://www.onvif.org/ver10/schema", 1, false, 
                    o => ((CertificateStatus)o).Status, (o, v) => { ((CertificateStatus)o).Status = (bool)v!; }, null, null, () => {
                                return false;
                            }, () => {
                                return false;
                            }, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, 
                    o => ((CertificateStatus)o).Any, (o, v) => { ((CertificateStatus)o).Any = (XmlElement[]?)v; }, null, null, () => new XmlElement[] {}, null, n => new XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, 
                    o => ((CertificateStatus)o).AnyAttr, (o, v) => { ((CertificateStatus)o).AnyAttr = (XmlAttribute[]?)v; }, null, null, () => new XmlAttribute[] {}, null, n => new XmlAttribute[n], null, null, null),
        };
    }
}
