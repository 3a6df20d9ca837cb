/*
 * Holds one certificate's details as the ONVIF schema type CertificateInformation and moves them
 * to and from XML through hand-written read and write hooks. On write, extra attributes come from
 * AnyAttr, and up to eleven child elements follow in the fixed schema order; KeyLength is emitted
 * only when KeyLengthSpecified is true. On read, ReadXmlElement matches each child by local name
 * and the ONVIF schema namespace and returns false for anything else, ReadXmlAttribute gathers
 * every attribute into AnyAttr, and EndXmlRead then passes that array to reader.Trim. A lazily
 * built XmlMember table, shared by all instances, describes the same members with typed getters,
 * setters and factories.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class CertificateInformation : XmlContract
{
    private string certificateIDField;

    private string issuerDNField;

    private string subjectDNField;

    private CertificateUsage keyUsageField;

    private CertificateUsage extendedKeyUsageField;

    private int keyLengthField;

    /// <summary>
    /// Presence flag for keyLengthField: an int cannot be null, so this flag alone decides whether
    /// KeyLength is written, and reading a KeyLength element sets it.
    /// </summary>
    private bool keyLengthFieldSpecified;

    private string versionField;

    private string serialNumField;

    private string signatureAlgorithmField;

    private DateTimeRange validityField;

    private CertificateInformationExtension extensionField;

    /// <summary>
    /// Collects every attribute met while reading, one Append per attribute, and is written back
    /// unchanged; it stays null if the element had no attributes and none were assigned.
    /// </summary>
    private XmlAttribute[] anyAttrField;

    /// <summary>
    /// DataType="token" is only read by XmlSerializer; WriteXmlContent writes this value as a plain
    /// string without consulting the attribute.
    /// </summary>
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

    [XmlElement(Order=1)]
    public string IssuerDN
    {
        get
        {
            return this.issuerDNField;
        }
        set
        {
            this.issuerDNField = value;
        }
    }

    [XmlElement(Order=2)]
    public string SubjectDN
    {
        get
        {
            return this.subjectDNField;
        }
        set
        {
            this.subjectDNField = value;
        }
    }

    [XmlElement(Order=3)]
    public CertificateUsage KeyUsage
    {
        get
        {
            return this.keyUsageField;
        }
        set
        {
            this.keyUsageField = value;
        }
    }

    [XmlElement(Order=4)]
    public CertificateUsage ExtendedKeyUsage
    {
        get
        {
            return this.extendedKeyUsageField;
        }
        set
        {
            this.extendedKeyUsageField = value;
        }
    }

    [XmlElement(Order=5)]
    public int KeyLength
    {
        get
        {
            return this.keyLengthField;
        }
        set
        {
            this.keyLengthField = value;
        }
    }

    /// <summary>
    /// Must be set to true together with KeyLength for the value to be serialized; for example,
    /// KeyLength = 2048 with this left false writes no KeyLength element at all. XmlIgnore keeps
    /// XmlSerializer from treating the flag as an element of its own.
    /// </summary>
    [XmlIgnore]
    public bool KeyLengthSpecified
    {
        get
        {
            return this.keyLengthFieldSpecified;
        }
        set
        {
            this.keyLengthFieldSpecified = value;
        }
    }

    [XmlElement(Order=6)]
    public string Version
    {
        get
        {
            return this.versionField;
        }
        set
        {
            this.versionField = value;
        }
    }

    [XmlElement(Order=7)]
    public string SerialNum
    {
        get
        {
            return this.serialNumField;
        }
        set
        {
            this.serialNumField = value;
        }
    }

    [XmlElement(Order=8)]
    public string SignatureAlgorithm
    {
        get
        {
            return this.signatureAlgorithmField;
        }
        set
        {
            this.signatureAlgorithmField = value;
        }
    }

    [XmlElement(Order=9)]
    public DateTimeRange Validity
    {
        get
        {
            return this.validityField;
        }
        set
        {
            this.validityField = value;
        }
    }

    [XmlElement(Order=10)]
    public CertificateInformationExtension Extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
        }
    }

    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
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

    /// <summary>
    /// Name and namespace that identify this contract as the ONVIF schema type; they must match the
    /// namespace used for every child element below.
    /// </summary>
    protected override string XmlTypeName => "CertificateInformation";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    /// <summary>
    /// Re-emits whatever foreign attributes were captured on read or assigned through AnyAttr.
    /// </summary>
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Elements are written in the same order as the Order values on the properties, so the output
    /// follows the schema sequence no matter in which order the fields were set or read.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "IssuerDN", this.issuerDNField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SubjectDN", this.subjectDNField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "KeyUsage", this.keyUsageField, "http://www.onvif.org/ver10/schema", "CertificateUsage");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "ExtendedKeyUsage", this.extendedKeyUsageField, "http://www.onvif.org/ver10/schema", "CertificateUsage");
        // Skipping the element when the flag is false is the only way to leave KeyLength out; its
        // value is otherwise 0 and would be indistinguishable from a real length.
        if (this.keyLengthFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "KeyLength", writer.ToXml(this.keyLengthField));
        }

        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Version", this.versionField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SerialNum", this.serialNumField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "SignatureAlgorithm", this.signatureAlgorithmField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Validity", this.validityField, "http://www.onvif.org/ver10/schema", "DateTimeRange");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "CertificateInformationExtension");
    }

    /// <summary>
    /// Accepts every attribute, whatever its name or namespace, so no attribute is ever reported as
    /// unhandled; each one is appended to anyAttrField.
    /// </summary>
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Returns true only when the element's local name is one of the eleven known children and its
    /// namespace is the ONVIF schema namespace; any other element, including a known name in a
    /// different namespace, yields false and is left to the caller. A repeated child simply
    /// overwrites the earlier value.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "CertificateID":
                // A matching local name alone is not enough; an element such as CertificateID from
                // a foreign namespace is rejected here rather than read into the field.
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.certificateIDField = reader.ReadElementText();
                return true;
            case "IssuerDN":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.issuerDNField = reader.ReadElementText();
                return true;
            case "SubjectDN":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.subjectDNField = reader.ReadElementText();
                return true;
            case "KeyUsage":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                // The factory gives the reader a fresh CertificateUsage for the nested element, so
                // the result replaces any earlier KeyUsage object instead of merging into it.
                this.keyUsageField = reader.ReadElementObject(() => {
                        return new CertificateUsage();
                    });
                return true;
            case "ExtendedKeyUsage":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.extendedKeyUsageField = reader.ReadElementObject(() => {
                        return new CertificateUsage();
                    });
                return true;
            case "KeyLength":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                // The element text is converted to int by the reader, and the presence flag is
                // raised so that a value read as 0 is still written back on the next
                // serialization.
                this.keyLengthField = reader.ToInt32(reader.ReadElementText());
                this.keyLengthFieldSpecified = true;
                return true;
            case "Version":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.versionField = reader.ReadElementText();
                return true;
            case "SerialNum":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.serialNumField = reader.ReadElementText();
                return true;
            case "SignatureAlgorithm":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.signatureAlgorithmField = reader.ReadElementText();
                return true;
            case "Validity":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.validityField = reader.ReadElementObject(() => {
                        return new DateTimeRange();
                    });
                return true;
            case "Extension":
                if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                {
                    return false;
                }

                this.extensionField = reader.ReadElementObject(() => {
                        return new CertificateInformationExtension();
                    });
                return true;
        }

        // Reached for any local name not listed above.
        return false;
    }

    /// <summary>
    /// Runs after all attributes have been appended, so the attribute array is handed to
    /// reader.Trim only once it is complete.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }

    /// <summary>
    /// Cache of the member table; null until the first call to GetXmlMembers.
    /// </summary>
    private static XmlMember[]? s_xmlMembers;

    /// <summary>
    /// The ?? returns the cached table without any synchronization once it exists; otherwise
    /// LazyInitializer.EnsureInitialized builds it, and if threads race, BuildXmlMembers may run
    /// more than once but only one array is stored and returned to all of them.
    /// </summary>
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
    }

    /// <summary>
    /// Every instance returns the same static table, so the metadata costs one array per type
    /// rather than one per object.
    /// </summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

    /// <summary>
    /// Returns a new, empty instance of this exact type, with every field at its default and
    /// KeyLengthSpecified false.
    /// </summary>
    public override XmlContract CreateXmlInstance()
    {
        return new CertificateInformation();
    }

    private static XmlMember[] BuildXmlMembers()
    {
        // One entry per serialized property, with the element order numbers 0 to 10 matching the
        // Order values and the write sequence above; AnyAttr comes last with kind AnyAttribute, no
        // element name and no namespace.
        return new XmlMember[] {
                new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "CertificateID", "http://www.onvif.org/ver10/schema", 0, false, 
                    o => ((CertificateInformation)o).CertificateID, (o, v) => { ((CertificateInformation)o).CertificateID = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("IssuerDN", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "IssuerDN", "http://www.onvif.org/ver10/schema", 1, true, 
                    o => ((CertificateInformation)o).IssuerDN, (o, v) => { ((CertificateInformation)o).IssuerDN = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("SubjectDN", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SubjectDN", "http://www.onvif.org/ver10/schema", 2, true, 
                    o => ((CertificateInformation)o).SubjectDN, (o, v) => { ((CertificateInformation)o).SubjectDN = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("KeyUsage", XmlMemberKind.Element, typeof(CertificateUsage), typeof(CertificateUsage), XmlValueKind.Contract, false, "KeyUsage", "http://www.onvif.org/ver10/schema", 3, true, 
                    o => ((CertificateInformation)o).KeyUsage, (o, v) => { ((CertificateInformation)o).KeyUsage = (CertificateUsage?)v; }, null, null, () => {
                                return new CertificateUsage();
                            }, () => {
                                return new CertificateUsage();
                            }, null, null, null, null),
                new XmlMember("ExtendedKeyUsage", XmlMemberKind.Element, typeof(CertificateUsage), typeof(CertificateUsage), XmlValueKind.Contract, false, "ExtendedKeyUsage", "http://www.onvif.org/ver10/schema", 4, true, 
                    o => ((CertificateInformation)o).ExtendedKeyUsage, (o, v) => { ((CertificateInformation)o).ExtendedKeyUsage = (CertificateUsage?)v; }, null, null, () => {
                                return new CertificateUsage();
                            }, () => {
                                return new CertificateUsage();
                            }, null, null, null, null),
                new XmlMember("KeyLength", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "KeyLength", "http://www.onvif.org/ver10/schema", 5, true, 
                    o => ((CertificateInformation)o).KeyLength, (o, v) => { ((CertificateInformation)o).KeyLength = (int)v!; }, o => ((CertificateInformation)o).KeyLengthSpecified, (o, v) => { ((CertificateInformation)o).KeyLengthSpecified = (bool)v!; }, () => {
                                // Only the KeyLength entry also carries a getter and setter for
                                // KeyLengthSpecified, so code that works from this table can read
                                // and set the presence flag alongside the value.
                                return 0;
                            }, () => {
                                return 0;
                            }, null, null, null, null),
                new XmlMember("Version", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Version", "http://www.onvif.org/ver10/schema", 6, true, 
                    o => ((CertificateInformation)o).Version, (o, v) => { ((CertificateInformation)o).Version = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("SerialNum", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SerialNum", "http://www.onvif.org/ver10/schema", 7, true, 
                    o => ((CertificateInformation)o).SerialNum, (o, v) => { ((CertificateInformation)o).SerialNum = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("SignatureAlgorithm", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SignatureAlgorithm", "http://www.onvif.org/ver10/schema", 8, true, 
                    o => ((CertificateInformation)o).SignatureAlgorithm, (o, v) => { ((CertificateInformation)o).SignatureAlgorithm = (string?)v; }, null, null, null, null, null, null, null, null),
                new XmlMember("Validity", XmlMemberKind.Element, typeof(DateTimeRange), typeof(DateTimeRange), XmlValueKind.Contract, false, "Validity", "http://www.onvif.org/ver10/schema", 9, true, 
                    o => ((CertificateInformation)o).Validity, (o, v) => { ((CertificateInformation)o).Validity = (DateTimeRange?)v; }, null, null, () => {
                                return new DateTimeRange();
                            }, () => {
                                return new DateTimeRange();
                            }, null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(CertificateInformationExtension), typeof(CertificateInformationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 10, true, 
                    o => ((CertificateInformation)o).Extension, (o, v) => { ((CertificateInformation)o).Extension = (CertificateInformationExtension?)v; }, null, null, () => {
                                return new CertificateInformationExtension();
                            }, () => {
                                return new CertificateInformationExtension();
                            }, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, 
                    o => ((CertificateInformation)o).AnyAttr, (o, v) => { ((CertificateInformation)o).AnyAttr = (XmlAttribute[]?)v; }, null, null, () => new XmlAttribute[] {}, null, n => new XmlAttribute[n], null, null, null),
        };
    }
}
