namespace SolriRex.Onvif.Security
{
    using System.Xml;
    using System.Xml.Serialization;

    // Data types of the advanced security service (tas).

    [XmlType(Namespace = Ns.Tas)]
    public class KeyAttribute
    {
        public string KeyID;
        public string Alias;
        public bool hasPrivateKey;
        [XmlIgnore] public bool hasPrivateKeySpecified;
        public string KeyStatus;
        public bool externallyGenerated;
        [XmlIgnore] public bool externallyGeneratedSpecified;
        public bool securelyStored;
        [XmlIgnore] public bool securelyStoredSpecified;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class DistinguishedName
    {
        [XmlElement("Country")] public string[] Country;
        [XmlElement("Organization")] public string[] Organization;
        [XmlElement("OrganizationalUnit")] public string[] OrganizationalUnit;
        [XmlElement("DistinguishedNameQualifier")] public string[] DistinguishedNameQualifier;
        [XmlElement("StateOrProvinceName")] public string[] StateOrProvinceName;
        [XmlElement("CommonName")] public string[] CommonName;
        [XmlElement("SerialNumber")] public string[] SerialNumber;
        [XmlElement("Locality")] public string[] Locality;
        [XmlElement("Title")] public string[] Title;
        [XmlElement("Surname")] public string[] Surname;
        [XmlElement("GivenName")] public string[] GivenName;
        [XmlElement("Initials")] public string[] Initials;
        [XmlElement("Pseudonym")] public string[] Pseudonym;
        [XmlElement("GenerationQualifier")] public string[] GenerationQualifier;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class AlgorithmIdentifier
    {
        public string algorithm;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class X509v3Extension
    {
        public string extnOID;
        public bool critical;
        public byte[] extnValue;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class CSRAttribute
    {
        public X509v3Extension X509v3Extension;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class X509Certificate
    {
        public string CertificateID;
        public string KeyID;
        public string Alias;
        public byte[] CertificateContent;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class CertificateIDs
    {
        [XmlElement("CertificateID")] public string[] CertificateID;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class CertificationPath
    {
        [XmlElement("CertificateID")] public string[] CertificateID;
        public string Alias;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class PassphraseAttribute
    {
        public string PassphraseID;
        public string Alias;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class CRL
    {
        public string CRLID;
        public string Alias;
        public byte[] CRLContent;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class CertPathValidationParameters
    {
        public bool RequireTLSWWWClientAuthExtendedKeyUsage;
        [XmlIgnore] public bool RequireTLSWWWClientAuthExtendedKeyUsageSpecified;
        public bool UseDeltaCRLs;
        [XmlIgnore] public bool UseDeltaCRLsSpecified;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class TrustAnchor
    {
        public string CertificateID;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class CertPathValidationPolicy
    {
        public string CertPathValidationPolicyID;
        public string Alias;
        public CertPathValidationParameters Parameters;
        [XmlElement("TrustAnchor")] public TrustAnchor[] TrustAnchor;
        [XmlAnyElement] public XmlElement[] Any;
    }

    [XmlType(Namespace = Ns.Tas)]
    public class Dot1XConfiguration
    {
        public string Dot1XID;
        public string Alias;
        public Dot1XStage Outer;
        [XmlAnyElement] public XmlElement[] Any;
    }

    /// <summary>One EAP stage: its identity and credentials, and an inner stage for tunnelled methods.</summary>
    [XmlType(Namespace = Ns.Tas)]
    public class Dot1XStage
    {
        public string Identity;
        public string CertificationPathID;
        public string PassphraseID;
        public Dot1XStage Inner;
        [XmlAnyElement] public XmlElement[] Any;
        [XmlAttribute] public string Method;
    }
}
