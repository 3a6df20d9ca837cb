/*
 * Holds the encrypted configuration envelope: fixed format and algorithm labels, plus Base64 text
 * fields that the serializer checks before any decryption is attempted.
 */
namespace EvvaZa.Core;

public sealed class ConfigurationEncrypted
{
    public const string CurrentFileFormat = "EvvaZa.ConfigurationEncrypted";
    public const string CurrentKeyDerivationAlgorithm = "PBKDF2-SHA256";
    /// <summary>
    /// The serializer rejects any envelope whose iteration count differs from this value, so
    /// changing it makes existing encrypted files classify as invalid.
    /// </summary>
    public const int CurrentKeyDerivationIterations = 100000;
    public const string CurrentEncryptionAlgorithm = "AES-256-GCM";

    public string FileFormat { get; set; } = CurrentFileFormat;
    public string Version { get; set; } = CoreHelper.Version;
    public string KeyDerivationAlgorithm { get; set; } = CurrentKeyDerivationAlgorithm;
    public int KeyDerivationIterations { get; set; } = CurrentKeyDerivationIterations;
    public string EncryptionAlgorithm { get; set; } = CurrentEncryptionAlgorithm;
    public string Salt { get; set; } = string.Empty;
    public string InitializationVector { get; set; } = string.Empty;
    public string AuthenticationTag { get; set; } = string.Empty;
    public string Ciphertext { get; set; } = string.Empty;
}
