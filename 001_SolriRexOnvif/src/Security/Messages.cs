namespace SolriRex.Onvif.Security
{
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    // Messages of the advanced security service (tas): keystore, TLS server and 802.1X.

    internal static class Ns
    {
        public const string Tas = "http://www.onvif.org/ver10/advancedsecurity/wsdl";
    }

    [MessageContract(WrapperName = "AddDot1XConfiguration", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class AddDot1XConfigurationRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public Dot1XConfiguration Dot1XConfiguration;
    }

    [MessageContract(WrapperName = "AddDot1XConfigurationResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class AddDot1XConfigurationResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string Dot1XID;
    }

    [MessageContract(WrapperName = "GetAllDot1XConfigurations", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllDot1XConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetAllDot1XConfigurationsResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllDot1XConfigurationsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("Configuration")] public Dot1XConfiguration[] Configuration;
    }

    [MessageContract(WrapperName = "GetDot1XConfiguration", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetDot1XConfigurationRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string Dot1XID;
    }

    [MessageContract(WrapperName = "GetDot1XConfigurationResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetDot1XConfigurationResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public Dot1XConfiguration Dot1XConfiguration;
    }

    [MessageContract(WrapperName = "DeleteDot1XConfiguration", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteDot1XConfigurationRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string Dot1XID;
    }

    [MessageContract(WrapperName = "DeleteDot1XConfigurationResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteDot1XConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetNetworkInterfaceDot1XConfiguration", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class SetNetworkInterfaceDot1XConfigurationRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string token;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string Dot1XID;
    }

    [MessageContract(WrapperName = "SetNetworkInterfaceDot1XConfigurationResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class SetNetworkInterfaceDot1XConfigurationResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public bool RebootNeeded;
    }

    [MessageContract(WrapperName = "GetNetworkInterfaceDot1XConfiguration", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetNetworkInterfaceDot1XConfigurationRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string token;
    }

    [MessageContract(WrapperName = "GetNetworkInterfaceDot1XConfigurationResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetNetworkInterfaceDot1XConfigurationResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string Dot1XID;
    }

    [MessageContract(WrapperName = "CreateRSAKeyPair", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateRSAKeyPairRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyLength;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string Alias;
    }

    [MessageContract(WrapperName = "CreateRSAKeyPairResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateRSAKeyPairResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string EstimatedCreationTime;
    }

    [MessageContract(WrapperName = "UploadKeyPairInPKCS8", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadKeyPairInPKCS8Request
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public byte[] KeyPair;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string Alias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 2)] public string EncryptionPassphraseID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 3)] public string EncryptionPassphrase;
    }

    [MessageContract(WrapperName = "UploadKeyPairInPKCS8Response", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadKeyPairInPKCS8Response
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyID;
    }

    [MessageContract(WrapperName = "UploadCertificateWithPrivateKeyInPKCS12", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadCertificateWithPrivateKeyInPKCS12Request
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public byte[] CertWithPrivateKey;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string CertificationPathAlias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 2)] public string KeyAlias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 3)] public bool IgnoreAdditionalCertificates;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 4)] public string IntegrityPassphraseID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 5)] public string EncryptionPassphraseID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 6)] public string Passphrase;
    }

    [MessageContract(WrapperName = "UploadCertificateWithPrivateKeyInPKCS12Response", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadCertificateWithPrivateKeyInPKCS12Response
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificationPathID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string KeyID;
    }

    [MessageContract(WrapperName = "GetKeyStatus", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetKeyStatusRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyID;
    }

    [MessageContract(WrapperName = "GetKeyStatusResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetKeyStatusResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyStatus;
    }

    [MessageContract(WrapperName = "GetPrivateKeyStatus", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetPrivateKeyStatusRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyID;
    }

    [MessageContract(WrapperName = "GetPrivateKeyStatusResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetPrivateKeyStatusResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public bool hasPrivateKey;
    }

    [MessageContract(WrapperName = "GetAllKeys", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllKeysRequest
    {
    }

    [MessageContract(WrapperName = "GetAllKeysResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllKeysResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("KeyAttribute")] public KeyAttribute[] KeyAttribute;
    }

    [MessageContract(WrapperName = "DeleteKey", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteKeyRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string KeyID;
    }

    [MessageContract(WrapperName = "DeleteKeyResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteKeyResponse
    {
    }

    [MessageContract(WrapperName = "CreatePKCS10CSR", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreatePKCS10CSRRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public DistinguishedName Subject;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string KeyID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 2)][XmlElement("CSRAttribute")] public CSRAttribute[] CSRAttribute;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 3)] public AlgorithmIdentifier SignatureAlgorithm;
    }

    [MessageContract(WrapperName = "CreatePKCS10CSRResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreatePKCS10CSRResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public byte[] PKCS10CSR;
    }

    [MessageContract(WrapperName = "CreateSelfSignedCertificate", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateSelfSignedCertificateRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string X509Version;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public DistinguishedName Subject;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 2)] public string KeyID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 3)] public string Alias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 4)] public string notValidBefore;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 5)] public string notValidAfter;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 6)] public AlgorithmIdentifier SignatureAlgorithm;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 7)][XmlElement("Extension")] public X509v3Extension[] Extension;
    }

    [MessageContract(WrapperName = "CreateSelfSignedCertificateResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateSelfSignedCertificateResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificateID;
    }

    [MessageContract(WrapperName = "UploadCertificate", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadCertificateRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public byte[] Certificate;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string Alias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 2)] public string KeyAlias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 3)] public bool PrivateKeyRequired;
    }

    [MessageContract(WrapperName = "UploadCertificateResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadCertificateResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificateID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string KeyID;
    }

    [MessageContract(WrapperName = "GetCertificate", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCertificateRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificateID;
    }

    [MessageContract(WrapperName = "GetCertificateResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCertificateResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public X509Certificate Certificate;
    }

    [MessageContract(WrapperName = "GetAllCertificates", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCertificatesRequest
    {
    }

    [MessageContract(WrapperName = "GetAllCertificatesResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCertificatesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("Certificate")] public X509Certificate[] Certificate;
    }

    [MessageContract(WrapperName = "DeleteCertificate", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCertificateRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificateID;
    }

    [MessageContract(WrapperName = "DeleteCertificateResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCertificateResponse
    {
    }

    [MessageContract(WrapperName = "CreateCertificationPath", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateCertificationPathRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public CertificateIDs CertificateIDs;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string Alias;
    }

    [MessageContract(WrapperName = "CreateCertificationPathResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateCertificationPathResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificationPathID;
    }

    [MessageContract(WrapperName = "GetCertificationPath", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCertificationPathRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificationPathID;
    }

    [MessageContract(WrapperName = "GetCertificationPathResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCertificationPathResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public CertificationPath CertificationPath;
    }

    [MessageContract(WrapperName = "GetAllCertificationPaths", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCertificationPathsRequest
    {
    }

    [MessageContract(WrapperName = "GetAllCertificationPathsResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCertificationPathsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("CertificationPathID")] public string[] CertificationPathID;
    }

    [MessageContract(WrapperName = "DeleteCertificationPath", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCertificationPathRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificationPathID;
    }

    [MessageContract(WrapperName = "DeleteCertificationPathResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCertificationPathResponse
    {
    }

    [MessageContract(WrapperName = "UploadPassphrase", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadPassphraseRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string Passphrase;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string PassphraseAlias;
    }

    [MessageContract(WrapperName = "UploadPassphraseResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadPassphraseResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string PassphraseID;
    }

    [MessageContract(WrapperName = "GetAllPassphrases", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllPassphrasesRequest
    {
    }

    [MessageContract(WrapperName = "GetAllPassphrasesResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllPassphrasesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("PassphraseAttribute")] public PassphraseAttribute[] PassphraseAttribute;
    }

    [MessageContract(WrapperName = "DeletePassphrase", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeletePassphraseRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string PassphraseID;
    }

    [MessageContract(WrapperName = "DeletePassphraseResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeletePassphraseResponse
    {
    }

    [MessageContract(WrapperName = "UploadCRL", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadCRLRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public byte[] Crl;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string Alias;
    }

    [MessageContract(WrapperName = "UploadCRLResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class UploadCRLResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CrlID;
    }

    [MessageContract(WrapperName = "GetCRL", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCRLRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CrlID;
    }

    [MessageContract(WrapperName = "GetCRLResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCRLResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public CRL Crl;
    }

    [MessageContract(WrapperName = "GetAllCRLs", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCRLsRequest
    {
    }

    [MessageContract(WrapperName = "GetAllCRLsResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCRLsResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("Crl")] public CRL[] Crl;
    }

    [MessageContract(WrapperName = "DeleteCRL", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCRLRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CrlID;
    }

    [MessageContract(WrapperName = "DeleteCRLResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCRLResponse
    {
    }

    [MessageContract(WrapperName = "CreateCertPathValidationPolicy", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateCertPathValidationPolicyRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string Alias;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public CertPathValidationParameters Parameters;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 2)][XmlElement("TrustAnchor")] public TrustAnchor[] TrustAnchor;
    }

    [MessageContract(WrapperName = "CreateCertPathValidationPolicyResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class CreateCertPathValidationPolicyResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertPathValidationPolicyID;
    }

    [MessageContract(WrapperName = "GetCertPathValidationPolicy", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCertPathValidationPolicyRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertPathValidationPolicyID;
    }

    [MessageContract(WrapperName = "GetCertPathValidationPolicyResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetCertPathValidationPolicyResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public CertPathValidationPolicy CertPathValidationPolicy;
    }

    [MessageContract(WrapperName = "GetAllCertPathValidationPolicies", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCertPathValidationPoliciesRequest
    {
    }

    [MessageContract(WrapperName = "GetAllCertPathValidationPoliciesResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAllCertPathValidationPoliciesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("CertPathValidationPolicy")] public CertPathValidationPolicy[] CertPathValidationPolicy;
    }

    [MessageContract(WrapperName = "DeleteCertPathValidationPolicy", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCertPathValidationPolicyRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertPathValidationPolicyID;
    }

    [MessageContract(WrapperName = "DeleteCertPathValidationPolicyResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class DeleteCertPathValidationPolicyResponse
    {
    }

    [MessageContract(WrapperName = "AddServerCertificateAssignment", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class AddServerCertificateAssignmentRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificationPathID;
    }

    [MessageContract(WrapperName = "AddServerCertificateAssignmentResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class AddServerCertificateAssignmentResponse
    {
    }

    [MessageContract(WrapperName = "RemoveServerCertificateAssignment", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class RemoveServerCertificateAssignmentRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertificationPathID;
    }

    [MessageContract(WrapperName = "RemoveServerCertificateAssignmentResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class RemoveServerCertificateAssignmentResponse
    {
    }

    [MessageContract(WrapperName = "ReplaceServerCertificateAssignment", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class ReplaceServerCertificateAssignmentRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string OldCertificationPathID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string NewCertificationPathID;
    }

    [MessageContract(WrapperName = "ReplaceServerCertificateAssignmentResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class ReplaceServerCertificateAssignmentResponse
    {
    }

    [MessageContract(WrapperName = "GetAssignedServerCertificates", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAssignedServerCertificatesRequest
    {
    }

    [MessageContract(WrapperName = "GetAssignedServerCertificatesResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAssignedServerCertificatesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("CertificationPathID")] public string[] CertificationPathID;
    }

    [MessageContract(WrapperName = "AddCertPathValidationPolicyAssignment", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class AddCertPathValidationPolicyAssignmentRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertPathValidationPolicyID;
    }

    [MessageContract(WrapperName = "AddCertPathValidationPolicyAssignmentResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class AddCertPathValidationPolicyAssignmentResponse
    {
    }

    [MessageContract(WrapperName = "RemoveCertPathValidationPolicyAssignment", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class RemoveCertPathValidationPolicyAssignmentRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string CertPathValidationPolicyID;
    }

    [MessageContract(WrapperName = "RemoveCertPathValidationPolicyAssignmentResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class RemoveCertPathValidationPolicyAssignmentResponse
    {
    }

    [MessageContract(WrapperName = "ReplaceCertPathValidationPolicyAssignment", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class ReplaceCertPathValidationPolicyAssignmentRequest
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)] public string OldCertPathValidationPolicyID;
        [MessageBodyMember(Namespace = Ns.Tas, Order = 1)] public string NewCertPathValidationPolicyID;
    }

    [MessageContract(WrapperName = "ReplaceCertPathValidationPolicyAssignmentResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class ReplaceCertPathValidationPolicyAssignmentResponse
    {
    }

    [MessageContract(WrapperName = "GetAssignedCertPathValidationPolicies", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAssignedCertPathValidationPoliciesRequest
    {
    }

    [MessageContract(WrapperName = "GetAssignedCertPathValidationPoliciesResponse", WrapperNamespace = Ns.Tas, IsWrapped = true)]
    public class GetAssignedCertPathValidationPoliciesResponse
    {
        [MessageBodyMember(Namespace = Ns.Tas, Order = 0)][XmlElement("CertPathValidationPolicyID")] public string[] CertPathValidationPolicyID;
    }
}
